/*
 * Shared static two-dimensional SquareInfoRecord array, the element type of attack-check boards.
 */
namespace globals
{
    internal static class SquareInfoArray
    {
        public static SquareInfoRecord[,] Value;
    }
}
