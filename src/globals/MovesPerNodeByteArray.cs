/*
 * Shared static holder for a one-dimensional byte array, null until allocated.
 */
namespace globals
{
    internal static class MovesPerNodeByteArray
    {
        public static byte[] Value;
    }
}
