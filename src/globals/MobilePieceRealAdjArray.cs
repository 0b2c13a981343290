namespace globals
{
    // Note: Two adjacent brackets 12 by 5

    internal static class MobilePieceRealAdjArray
    {
        /// <summary>
        /// Rectangular array: GetLength(0) gives 12 and GetLength(1) gives 5.
        /// </summary>
        public static double[,] Value;
    }
}
