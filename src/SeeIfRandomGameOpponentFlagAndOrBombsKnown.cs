using globals;
using static globals.__Global;

namespace SeeIfRandomGameOpponentFlagAndOrBombsKnown
{
    public static class __Global
    {
        /// <summary>
        /// Runs for random setups too; only generated and super setup states return early.
        /// </summary>
        public static void SeeIfRandomGameOpponentFlagAndOrBombsKnown()
        {
            // Note: Not done for a generated or super set up opponent setup

            if ((GameSettings.OpponentSetupState == SetupSet.SetupGenerated) || (GameSettings.OpponentSetupState == SetupSet.SetupSuperSetup))
            {
                return;
            }

            byte BoardSpots = 0;
            byte LastX = 0, LastY = 0, PieceCount = 0;

            // Note: Count unknown unmoved pieces within rows 1 to 4

            for (byte Y = 1; Y <= 4; Y++)
            {
                for (byte X = 1; X <= 10; X++)
                {
                    if (IsAUU.__Global.IsAUU(X, Y))
                    {
                        BoardSpots++;

                        // Note: Only count pieces outside the squares where ranks 10 and 11 cannot be set up
                        if (!(((X >= 1 && X <= 2) || (X >= 5 && X <= 6) || (X >= 9 && X <= 10)) && (Y >= 3 && Y <= 4)))
                        {
                            // Reached only outside columns 1-2, 5-6 and 9-10 of rows 3-4.
                            // BoardSpots counts every UU, including those in the excluded squares.
                            PieceCount++;
                            LastX = X;
                            LastY = Y;
                        }
                    }
                }
            }

            if (PieceCount == 1) // Note: flag known through exhaustive search
            {
                OpponentFlagKnownProcessing(LastX, LastY, 11);
                // Removes the flag from BoardSpots so the remainder can be compared with the
                // unknown rank 12 count. Example: 5 UUs with the flag found leaves 4; with 4
                // unknown bombs, all four become rank 12 and UnknownPieces[11, 1] falls to 0.
                BoardSpots--;

                if (BoardSpots == ScannerResults.UnknownPieces[11, 1])
                {
                    // Note: All remaining unknown unmoved pieces must be bombs
                    for (byte Y = 1; Y <= 4; Y++)
                    {
                        for (byte X = 1; X <= 10; X++)
                        {
                            if (IsAUU.__Global.IsAUU(X, Y))
                            {
                                OpponentFlagKnownProcessing(X, Y, 12);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The body matches the copy in SeeIfDesignedGameOpponentFlagKnown; change both together.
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
