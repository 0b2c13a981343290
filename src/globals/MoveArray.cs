/*
 * Shared static holder for a one-dimensional MoveRecord array.
 */
namespace globals
{
    internal static class MoveArray
    {
        public static MoveRecord[] Value;
    }
}
