/*
 * Shared static bool array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 2

    internal static class PieceIDBooleanArray
    {
        public static bool[] Value;
    }
}
