/*
 * Shared static int array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 5

    internal static class MobilesIntegerArray
    {
        public static int[] Value;
    }
}
