/*
 * Scans rows 10 down to 7 and columns 1 to 10 for a square whose ActualRank is 11, and stores its
 * X and Y in AIFlagX and AIFlagY. If several squares match, the last one visited wins, which is
 * the lowest row and, within that row, the highest column. If none match, both fields keep their
 * earlier values.
 */
namespace FindAIFlag {
    public static class __Global {
        public static void FindAIFlag() {
            byte X,Y;
            {
                var endVar2 = (byte)7;
                Y = (byte)10;
                if(Y >= endVar2)
                {
                // Lowering the bound to 6 lets the descending do-while still visit row 7.
                endVar2--;
                do {
                    {
                        var endVar3 = (byte)10;
                        X = (byte)1;
                        if(X <= endVar3)
                        {
                        endVar3++;
                        do {
                            if(globals.__Global.InprogressGame.GameSquareInfo[Y, X].ActualRank == 11) {
                                globals.__Global.InprogressGame.AIFlagX = X;
                                globals.__Global.InprogressGame.AIFlagY = Y;
                            }
                            X++;
                        } while(X != endVar3);
                        }
                    }
                    Y--;
                } while(Y != endVar2);
                }
            }
        }
    }
}
