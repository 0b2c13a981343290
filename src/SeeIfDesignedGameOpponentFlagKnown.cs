using globals;
using static globals.__Global;

namespace SeeIfDesignedGameOpponentFlagKnown
{
    public static class __Global
    {
        /// <summary>
        /// Random setups are skipped. For any other setup, a lone unknown unmoved piece in rows
        /// 1..4 is taken as the flag (rank 11).
        /// </summary>
        public static void SeeIfDesignedGameOpponentFlagKnown()
        {
            if (GameSettings.OpponentSetupState == SetupSet.SetupRandom)
            {
                return;
            }

            byte SetupCount = 0, SetupRank = 0, SetupX = 0, SetupY = 0;

            // Note: See if exactly one unknown unmoved piece is within rows 1 to 4
            for (byte Y = 1; Y <= 4; Y++)
            {
                for (byte X = 1; X <= 10; X++)
                {
                    if (IsAUU.__Global.IsAUU(X, Y))
                    {
                        SetupCount++;
                        SetupRank = 11;
                        SetupX = X;
                        SetupY = Y; // Note: Will be overwritten by next entry in loop if a second is found
                    }
                }
            }

            if (SetupCount == 1) // Note: flag is known through set up pattern
            {
                OpponentFlagKnownProcessing(SetupX, SetupY, SetupRank);
                InprogressMove.OpponentFlagIsKnown = true;
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Each call decrements the unknown count for the rank, so calling it twice for one square
        /// counts that square twice. The body matches the copy in
        /// SeeIfRandomGameOpponentFlagAndOrBombsKnown; change both together.
        /// </summary>
        private static void OpponentFlagKnownProcessing(byte UUX, byte UUY, byte PieceRank)
        {
            // Note: Actual rank
            InprogressGame.GameSquareInfo[UUY, UUX].ActualRank = PieceRank;

            // Note: Perceived rank         Is also actual rank now
            InprogressGame.GameSquareInfo[UUY, UUX].PerceivedRank = PieceRank;

            // Note: No longer known to be unknown
            InprogressGame.GameSquareInfo[UUY, UUX].PerceivedState = PerceivedSet.PerceivedKnown;

            // Note: Remove one unknown piece of this rank
            ScannerResults.UnknownPieces[PieceRank - 1, 1]--;
        }
    }
}
