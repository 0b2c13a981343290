/*
 * Shared static holder for a one-dimensional RouteSquareRecord array.
 */
namespace globals
{
    internal static class ConnectSquareArray
    {
        public static RouteSquareRecord[] Value;
    }
}
