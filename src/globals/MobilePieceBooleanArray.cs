/*
 * Shared static bool array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 12

    internal static class MobilePieceBooleanArray
    {
        public static bool[] Value;
    }
}
