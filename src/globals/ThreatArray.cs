/*
 * Shared static holder for a one-dimensional ThreatRecord array.
 */
namespace globals
{
    internal static class ThreatArray
    {
        public static ThreatRecord[] Value;
    }
}
