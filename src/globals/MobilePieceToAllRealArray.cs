namespace globals
{
    // Note: Brackets 12       by 5

    internal static class MobilePieceToAllRealArray
    {
        /// <summary>
        /// Same 12 by 5 shape as MobilePieceRealAdjArray, but a separate array.
        /// </summary>
        public static double[,] Value;
    }
}
