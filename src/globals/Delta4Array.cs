/*
 * Shared static holder for a one-dimensional DimensionRecord array.
 */
namespace globals
{
    internal static class Delta4Array
    {
        public static DimensionRecord[] Value;
    }
}
