using globals;
namespace DiscardGuessesAfterMoveLimit
{
    public static class __Global
    {
        public static void DiscardGuessesAfterMoveLimit()
        {
            byte X;
            byte Y;
            for (ushort XLooper = 1, loopTo = 10; XLooper <= loopTo; XLooper++)
            {
                X = (byte)XLooper;
                for (ushort YLooper = 1, loopTo1 = 10; YLooper <= loopTo1; YLooper++)
                {
                    Y = (byte)YLooper;
                    if (globals.__Global.InprogressGame.GameSquareInfo[X, Y].SquareID == 2 && globals.__Global.InprogressGame.GameSquareInfo[X, Y].PerceivedRank >= 1 && globals.__Global.InprogressGame.GameSquareInfo[X, Y].PerceivedRank <= 10 && globals.__Global.InprogressGame.GameSquareInfo[X, Y].PerceivedState != PerceivedSet.PerceivedKnown && globals.__Global.InprogressGame.CurrentMove - globals.__Global.InprogressGame.GameSquareInfo[X, Y].GuessMove > 30)
                    {
                        if (globals.__Global.InprogressGame.GameSquareInfo[X, Y].MoveCount == 0)
                        {
                            globals.__Global.InprogressGame.GameSquareInfo[X, Y].PerceivedRank = 13;
                        }
                        else
                        {
                            globals.__Global.InprogressGame.GameSquareInfo[X, Y].PerceivedRank = 14;
                        }

                        globals.__Global.InprogressGame.GameSquareInfo[X, Y].PerceivedState = PerceivedSet.PerceivedNone;
                        globals.__Global.InprogressGame.GameSquareInfo[X, Y].GuessMove = 0;
                    }
                }
            }
        }
    }
}
