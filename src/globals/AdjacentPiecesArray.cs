/*
 * Shared static holder for a three-dimensional AdjacentPiecesRecord array.
 */
namespace globals
{
    internal static class AdjacentPiecesArray
    {
        public static AdjacentPiecesRecord[,,] Value;
    }
}
