/*
 * Shared static holder for a two-dimensional UUScoreRecord array.
 */
namespace globals
{
    internal static class UUScoreArray
    {
        public static UUScoreRecord[,] Value;
    }
}
