namespace globals
{
    // Note: 2 Adjacent brackets 12 by 12

    internal static class MobilePieceToMobileRealArray
    {
        /// <summary>
        /// Both dimensions have 12 entries, for 144 cells in all.
        /// </summary>
        public static double[,] Value;
    }
}
