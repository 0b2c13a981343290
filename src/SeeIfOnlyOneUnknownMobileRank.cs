using globals;
using static globals.__Global;

namespace SeeIfOnlyOneUnknownMobileRank
{
    public static class __Global
    {
        /// <summary>
        /// Only ranks 1..10 are checked, so unknown flags or bombs never block the conversion.
        /// </summary>
        public static void SeeIfOnlyOneUnknownMobileRank()
        {
            // Note: If they have only one mobile piece perceived OR actual unknown
            // Then that unknown piece can now become a known rank

            byte RankOfOnly = 0;

            for (byte RankCount = 1; RankCount <= 10; RankCount++)
            {
                if (ScannerResults.UnknownPieces[RankCount - 1, 1] != 0)
                {
                    if (RankOfOnly == 0)
                    {
                        RankOfOnly = RankCount;
                    }
                    else
                    {
                        return; // Note: Found more than one mobile unknown
                    }
                }
            }

            if (RankOfOnly == 0)
            {
                return; // Note: No unknowns left at all
            }

            // Now switch all moved pieces that are neither guessed nor known to that rank

            for (byte X = 1; X <= 10; X++)
            {
                for (byte Y = 1; Y <= 10; Y++)
                {
                    // Only moved SquareID 2 pieces change, and speculative or known pieces keep
                    // their rank. Every match gets the same rank however many unknowns of it
                    // remain. UnknownPieces is not updated here.
                    if ((InprogressGame.GameSquareInfo[Y, X].SquareID == 2 && InprogressGame.GameSquareInfo[Y, X].MoveCount > 0) && InprogressGame.GameSquareInfo[Y, X].PerceivedState != PerceivedSet.PerceivedSpeculative && InprogressGame.GameSquareInfo[Y, X].PerceivedState != PerceivedSet.PerceivedKnown)
                    {
                        // Note: Set piece to last mobile rank
                        InprogressGame.GameSquareInfo[Y, X].ActualRank = RankOfOnly;
                        InprogressGame.GameSquareInfo[Y, X].PerceivedRank = RankOfOnly;
                        InprogressGame.GameSquareInfo[Y, X].PerceivedState = PerceivedSet.PerceivedKnown;
                    }
                }
            }
        }
    }
}
