namespace globals
{
    // Note: Brackets SetupParameterCount + 1 to avoid indexing offset by 1
    // 0  by 0        for UnusedZero[0, 0]
    // 0        by 1             for PerceivedBoardScoreTotal[0, 1]
    // 0  by 2              for ActualBoardScore[0, 2]
    // 0  by 3        for HistoryPieceType[0, 3]
    // 0  by 4        for HistoryPieceRank[0, 4]
    // 0  by 5              for DefendedByUUValue[0, 5]

    internal static class SetupRealArray
    {
        /// <summary>
        /// This layout reaches column 5, one past the last column SetupIntegerArray lists.
        /// </summary>
        public static double[,] Value;
    }
}
