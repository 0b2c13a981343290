/*
 * Shared static byte array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 5

    internal static class SidesByteArray
    {
        public static byte[] Value;
    }
}
