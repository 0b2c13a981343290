/*
 * Shared static double array; the field is null until allocated.
 */
namespace globals
{
    // Note: Brackets 2

    internal static class RouteRealArray
    {
        public static double[] Value;
    }
}
