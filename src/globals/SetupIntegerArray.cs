namespace globals
{
    // Note: Brackets SetupParameterCount + 1 to avoid indexing offset by 1
    // 0        by 1        for PerceivedBoardScoreTotal[0, 1]
    // 0        by 2        for ActualBoardScore[0, 2]
    // 0        by 3        for HistoryPieceType[0, 3]
    // 0        by 4        for HistoryPieceRank[0, 4]

    internal static class SetupIntegerArray
    {
        /// <summary>
        /// Column 0 stays unused so that parameter n sits at column n.
        /// </summary>
        public static int[,] Value;
    }
}
