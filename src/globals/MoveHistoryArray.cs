/*
 * Shared static holder for a one-dimensional MoveHistoryRecord array.
 */
namespace globals
{
    internal static class MoveHistoryArray
    {
        public static MoveHistoryRecord[] Value;
    }
}
