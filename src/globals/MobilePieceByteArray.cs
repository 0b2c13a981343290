/*
 * Shared static byte array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 12

    internal static class MobilePieceByteArray
    {
        public static byte[] Value;
    }
}
