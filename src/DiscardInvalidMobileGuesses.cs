/*
 * For every square on the 10-by-10 grid that has SquareID 2 and a perceived state other than
 * PerceivedKnown, the method checks the guessed rank. If that rank is 1 to 10 and column 1 of
 * ScannerResults.UnknownPieces holds zero for it, the guess is replaced. The replacement rank is
 * 13 if the square's MoveCount is zero and 14 otherwise. In the same step the perceived state is
 * cleared and GuessMove is reset. The method has no return value and works only by changing
 * InprogressGame.GameSquareInfo in place.
 */
namespace DiscardInvalidMobileGuesses {
    public static class __Global {
        public static void DiscardInvalidMobileGuesses() {
            byte X,Y;
            {
                var endVar0 = (byte)10;
                Y = (byte)1;
                if(Y <= endVar0)
                {
                // The bound is raised to 11 so that the do-while, which tests with != after
                // incrementing, still visits row 10.
                endVar0++;
                do {
                    {
                        var endVar1 = (byte)10;
                        X = (byte)1;
                        if(X <= endVar1)
                        {
                        // The same bump lets the inner loop visit column 10 and then stop at 11.
                        endVar1++;
                        do {
                            if(globals.__Global.InprogressGame.GameSquareInfo[Y, X].SquareID == 2 && globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedState != globals.PerceivedSet.PerceivedKnown) {
                                var PerceivedRank = globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank;
                                // The 1 to 10 check keeps PerceivedRank - 1 inside rows 0 to 9 of
                                // UnknownPieces. Ranks outside that range, such as values already
                                // set to 13 or 14, are left as they are.
                                if(PerceivedRank >= 1 && PerceivedRank <= 10 && globals.__Global.ScannerResults.UnknownPieces[PerceivedRank - 1, 1] == 0) {
                                    if(globals.__Global.InprogressGame.GameSquareInfo[Y, X].MoveCount == 0)
                                        globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank = 13;
                                    else
                                        globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank = 14;
                                    // Clearing the state along with GuessMove means a later pass
                                    // no longer treats the old guess as active.
                                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedState = globals.PerceivedSet.PerceivedNone;
                                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].GuessMove = 0;
                                }
                            }
                            X++;
                        } while(X != endVar1);
                        }
                    }
                    Y++;
                } while(Y != endVar0);
                }
            }
        }
    }
}
