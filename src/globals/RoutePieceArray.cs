/*
 * Shared static holder for a one-dimensional RoutePieceRecord array.
 */
namespace globals
{
    internal static class RoutePieceArray
    {
        public static RoutePieceRecord[] Value;
    }
}
