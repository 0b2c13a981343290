/*
 * Shared static byte array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 2

    internal static class RouteByteArray
    {
        public static byte[] Value;
    }
}
