using globals;
using static globals.__Global;

namespace SpeculativeOpponentPieceRank
{
    public static class __Global
    {
        /// <summary>
        /// Counts only SquareID 2 pieces of actual rank 1..10 that are not speculative, so slots 11
        /// and 12 of the array stay 0.
        /// </summary>
        public static byte SpeculativeOpponentPieceRank()
        {
            // Note: Returns just an arbitrary piece rank to use in determining
            // information about the direct opponent prior to actual opponent piece assignments

            // Note: Zero all ranks
            byte[] OpponentRankArray = new byte[12];
            for (byte BCount = 1; BCount <= 12; BCount++)
            {
                OpponentRankArray[BCount - 1] = 0;
            }

            // Note: Count how many pieces are at each rank onboard
            for (byte TY = 1; TY <= 10; TY++)  // Note: Do all of 10 x 10
            {
                for (byte TX = 1; TX <= 10; TX++)
                {
                    if (InprogressGame.GameSquareInfo[TY, TX].SquareID == 2)
                    {
                        byte Rank = InprogressGame.GameSquareInfo[TY, TX].ActualRank;
                        if ((Rank >= 1) && (Rank <= 10) && (InprogressGame.GameSquareInfo[TY, TX].PerceivedState != PerceivedSet.PerceivedSpeculative))
                        {
                            OpponentRankArray[InprogressGame.GameSquareInfo[TY, TX].ActualRank - 1] += 1;
                        }
                    }
                }
            }

            byte SpeculativeRank;

            // The preference order is 7, 6, 5, 8, 4, 3, 2, 1, 9, 10. The first rank with any
            // counted piece wins, whatever its count. Example: pieces only of ranks 2 and 9 give
            // 2.
            if (OpponentRankArray[6] != 0)
            {
                SpeculativeRank = 7;
            }
            else if (OpponentRankArray[5] != 0)
            {
                SpeculativeRank = 6;
            }
            else if (OpponentRankArray[4] != 0)
            {
                SpeculativeRank = 5;
            }
            else if (OpponentRankArray[7] != 0)
            {
                SpeculativeRank = 8;
            }
            else if (OpponentRankArray[3] != 0)
            {
                SpeculativeRank = 4;
            }
            else if (OpponentRankArray[2] != 0)
            {
                SpeculativeRank = 3;
            }
            else if (OpponentRankArray[1] != 0)
            {
                SpeculativeRank = 2;
            }
            else if (OpponentRankArray[0] != 0)
            {
                SpeculativeRank = 1;
            }
            else if (OpponentRankArray[8] != 0)
            {
                SpeculativeRank = 9;
            }
            else if (OpponentRankArray[9] != 0)
            {
                SpeculativeRank = 10;
            }
            else
            {
                SpeculativeRank = 7; // Note: No ranks counted, fall back to rank 7
            }

            return SpeculativeRank;
        }
    }
}
