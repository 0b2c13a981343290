/*
 * Shared static holder for a four-dimensional ToSquaresRecord array.
 */
namespace globals
{
    internal static class ToSquaresDArray
    {
        public static ToSquaresRecord[,,,] Value;
    }
}
