/*
 * Shared static holder for a two-dimensional WeightedOddsRecord array.
 */
namespace globals
{
    internal static class WeightedOddsArray
    {
        public static WeightedOddsRecord[,] Value;
    }
}
