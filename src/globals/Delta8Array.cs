/*
 * Shared static holder for a second one-dimensional DimensionRecord array.
 */
namespace globals
{
    internal static class Delta8Array
    {
        public static DimensionRecord[] Value;
    }
}
