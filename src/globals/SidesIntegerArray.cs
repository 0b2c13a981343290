/*
 * Shared static int array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 5

    internal static class SidesIntegerArray
    {
        public static int[] Value;
    }
}
