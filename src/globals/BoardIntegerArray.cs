namespace globals
{
    // Note: Brackets 10 by 10

    internal static class BoardIntegerArray
    {
        /// <summary>
        /// Integer counterpart of the byte board. No size is fixed until allocation.
        /// </summary>
        public static int[,] Value;
    }
}
