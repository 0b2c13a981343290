namespace globals
{
    // Note: Brackets 10       by 10

    internal static class WeightsOnePieceRealArray
    {
        /// <summary>
        /// One 10 by 10 weight plane, 100 doubles once allocated.
        /// </summary>
        public static double[,] Value;
    }
}
