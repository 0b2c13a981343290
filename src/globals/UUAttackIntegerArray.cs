namespace globals
{
    // Note: Brackets:
    // UnmovedUnknownMobilePieceRank
    // 10      by XSquareCoord
    // by YSquareCoord

    internal static class UUAttackIntegerArray
    {
        /// <summary>
        /// The first index is the rank, then X and Y, in the order the note gives.
        /// </summary>
        public static int[,,] Value;
    }
}
