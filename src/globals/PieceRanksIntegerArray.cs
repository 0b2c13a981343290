/*
 * Shared static int array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 12

    internal static class PieceRanksIntegerArray
    {
        public static int[] Value;
    }
}
