/*
 * Shared static holder for a two-dimensional ShieldingSquareRecord array.
 */
namespace globals
{
    internal static class ShieldingSquareArray
    {
        public static ShieldingSquareRecord[,] Value;
    }
}
