/*
 * Shared static bool array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 5

    internal static class SidesBooleanArray
    {
        public static bool[] Value;
    }
}
