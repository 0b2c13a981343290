/*
 * Shared static holder for a two-dimensional ReadWriteListRecord array.
 */
namespace globals
{
    internal static class ReadWriteListArray
    {
        public static ReadWriteListRecord[,] Value;
    }
}
