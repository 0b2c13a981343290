/*
 * Shared static holder for a two-dimensional ShieldedSquareRecord array.
 */
namespace globals
{
    internal static class ShieldedSquareArray
    {
        public static ShieldedSquareRecord[,] Value;
    }
}
