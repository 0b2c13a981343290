namespace globals
{
    // Note: Brackets 12       by 5

    internal static class PieceRanksSideByteArray
    {
        /// <summary>
        /// Twelve by five bytes makes 60 cells, and the second index has five slots.
        /// </summary>
        public static byte[,] Value;
    }
}
