/*
 * Shared static double array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 5

    internal static class SidesRealArray
    {
        public static double[] Value;
    }
}
