/*
 * Shared static double array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 12

    internal static class MobilePieceRealArray
    {
        public static double[] Value;
    }
}
