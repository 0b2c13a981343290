/*
 * Shared static byte array; it is null until something allocates it.
 */
namespace globals
{
    // Note: Brackets 4

    internal static class FlagShieldByteArray
    {
        public static byte[] Value;
    }
}
