/*
 * Drops stale guesses about side-2 pieces. Each side-2 square whose perceived rank is an
 * unconfirmed guess from 1 to 10, made more than 30 moves before the current move, loses that
 * guess.
 */
using globals;
namespace DiscardGuessesAfterMoveLimit
{
    public static class __Global
    {
        public static void DiscardGuessesAfterMoveLimit()
        {
            byte Y;
            byte X;
            for (Y = 1; Y <= 10; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    // The gap must exceed 30: a guess made at move 40 is kept at move 70 and
                    // dropped at move 71.
                    if (globals.__Global.InprogressGame.GameSquareInfo[Y, X].SquareID == 2 && globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank >= 1 && globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank <= 10 && globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedState != PerceivedSet.PerceivedKnown && globals.__Global.InprogressGame.CurrentMove - globals.__Global.InprogressGame.GameSquareInfo[Y, X].GuessMove > 30)
                    {
                        // The replacement rank depends on movement: 13 if the piece has never
                        // moved, 14 otherwise. The state and GuessMove are then cleared as well.
                        if (globals.__Global.InprogressGame.GameSquareInfo[Y, X].MoveCount == 0)
                        {
                            globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank = 13;
                        }
                        else
                        {
                            globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank = 14;
                        }

                        globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedState = PerceivedSet.PerceivedNone;
                        globals.__Global.InprogressGame.GameSquareInfo[Y, X].GuessMove = 0;
                    }
                }
            }
        }
    }
}
