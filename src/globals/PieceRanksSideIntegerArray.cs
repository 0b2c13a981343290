namespace globals
{
    // Note: Brackets 12       by 5

    internal static class PieceRanksSideIntegerArray
    {
        /// <summary>
        /// Integer version of the 12 by 5 layout. Starts null.
        /// </summary>
        public static int[,] Value;
    }
}
