/*
 * Shared static holder for a two-dimensional RoutesInfoRecord array.
 */
namespace globals
{
    internal static class RoutesInfoArray
    {
        public static RoutesInfoRecord[,] Value;
    }
}
