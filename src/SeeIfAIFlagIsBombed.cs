namespace SeeIfAIFlagIsBombed
{
    using globals;

    public static class __Global
    {
        public static void SeeIfAIFlagIsBombed()
        {
            BombedSearchState state;
            byte iA;
            byte iB;
            state = new BombedSearchState(); state.Scratch = new bool[10, 10]; state.SquareIndex = new byte[10, 10]; globals.__Global.InprogressGame.AIFlagIsBombed = false; state.PathFound = false; byte rowEnd = 10;
            iA = 1;
            if (iA < rowEnd)            {
                rowEnd += 1;
                do                {
                    byte colEnd = 10;
                    iB = 1;
                    if (iB < colEnd)                    {
                        colEnd += 1;
                        do                        {
                            state.SquareIndex[iA- 1, iB- 1] = 0;
                            state.Scratch[iA- 1, iB- 1] = false;
                            iB += 1;
                        }                        while(!(iB == colEnd));
                    }

                    iA += 1;
                }                while(!(iA == rowEnd));
            }

            state.SquareIndex[globals.__Global.InprogressGame.AIFlagY- 1, globals.__Global.InprogressGame.AIFlagX- 1] = 1;
            SearchEscapeRoute(ref state, globals.__Global.InprogressGame.AIFlagX, globals.__Global.InprogressGame.AIFlagY, 2);
            if (state.PathFound == false)            {
                byte rowStop = 7;
                iA = 10;
                if (iA >= rowStop)                {
                    rowStop -= 1;
                    do                    {
                        byte colEnd = 10;
                        iB = 1;
                        if (iB < colEnd)                        {
                            colEnd += 1;
                            do                            {
                                globals.__Global.InprogressGame.GameSquareInfo[(int)iA, (int)iB].ShieldBomb = state.Scratch[iA- 1, iB- 1];
                                iB += 1;
                            }                            while(!(iB == colEnd));
                        }

                        iA -= 1;
                    }                    while(!(iA == rowStop));
                }

                globals.__Global.InprogressGame.AIFlagIsBombed = true;
            }
        }

        static void SearchEscapeRoute(ref BombedSearchState state, byte ThisX, byte ThisY, byte ThisIndex)
        {
            if ((ThisY <= 6) && (globals.__Global.InprogressGame.GameSquareInfo[(int)ThisY, (int)ThisX].SquareID != 0))            {
                state.PathFound = true;
                return;
            }

            byte iA;
            byte iC;
            byte iD;
            byte directionEnd = 4;
            iA = 1;
            if (iA < directionEnd)            {
                directionEnd += 1;
                do                {
                    iC = (byte)(ThisX + globals.__Global.GameBoard.StandardOrder[iA- 1].DimensionX);
                    iD = (byte)(ThisY + globals.__Global.GameBoard.StandardOrder[iA- 1].DimensionY);
                    if ((globals.__Global.InprogressGame.GameSquareInfo[(int)iD, (int)iC].SquareID != 0) && (state.SquareIndex[iD- 1, iC- 1] == 0))                    {
                        if (globals.__Global.InprogressGame.GameSquareInfo[(int)iD, (int)iC].ActualRank == 12)                        {
                            state.Scratch[iD- 1, iC- 1] = true;
                        } else                        {
                            state.SquareIndex[iD- 1, iC- 1] = ThisIndex;
                            SearchEscapeRoute(ref state, iC, iD, (byte)(ThisIndex + 1));
                        }
                    }

                    iA += 1;
                }                while(!(iA == directionEnd));
            }
        }

        private struct BombedSearchState
        {
            public bool PathFound;
            public byte[,] SquareIndex;
            public bool[,] Scratch;
        }

    }

}
