/*
 * Shared static int array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 12

    internal static class MobilePieceIntegerArray
    {
        public static int[] Value;
    }
}
