/*
 * Decides whether the AI flag is sealed in. A depth-first flood from the flag square spreads
 * through squares with nonzero SquareID, stops at ActualRank 12 pieces and records them in a
 * ShieldBomb grid, and succeeds on reaching any square in row 6 or below. If no such square is
 * reached, the ShieldBomb marks for rows 7 to 10 are copied into GameSquareInfo and AIFlagIsBombed
 * is set; otherwise it stays false.
 */
namespace SeeIfAIFlagIsBombed
{
    using globals;

    public static class __Global
    {
        public static void SeeIfAIFlagIsBombed()
        {
            BombedSearchState state;
            byte Y;
            byte X;
            // AIFlagIsBombed is cleared first, so a search that finds a path leaves it false. The
            // 10x10 work grids are zero-based, while GameSquareInfo is indexed with raw
            // coordinates.
            state = new BombedSearchState(); state.ShieldBomb = new bool[10, 10]; state.SquareIndex = new byte[10, 10]; globals.__Global.InprogressGame.AIFlagIsBombed = false; state.PathFound = false; byte rowEnd = 10;
            Y = 1;
            if (Y < rowEnd)            {
                rowEnd += 1;
                do                {
                    byte colEnd = 10;
                    X = 1;
                    if (X < colEnd)                    {
                        colEnd += 1;
                        do                        {
                            state.SquareIndex[Y- 1, X- 1] = 0;
                            state.ShieldBomb[Y- 1, X- 1] = false;
                            X += 1;
                        }                        while(!(X == colEnd));
                    }

                    Y += 1;
                }                while(!(Y == rowEnd));
            }

            // Index 1 marks the flag square as visited so the search never re-enters it, and its
            // neighbours are entered with index 2.
            state.SquareIndex[globals.__Global.InprogressGame.AIFlagY- 1, globals.__Global.InprogressGame.AIFlagX- 1] = 1;
            SearchEscapeRoute(ref state, globals.__Global.InprogressGame.AIFlagX, globals.__Global.InprogressGame.AIFlagY, 2);
            if (!state.PathFound)            {
                // Copies rows 10 down to 7, with the end lowered to 6 as the exclusive stop.
                // GameSquareInfo's ShieldBomb is touched only when no path exists.
                byte rowStop = 7;
                Y = 10;
                if (Y >= rowStop)                {
                    rowStop -= 1;
                    do                    {
                        byte colEnd = 10;
                        X = 1;
                        if (X < colEnd)                        {
                            colEnd += 1;
                            do                            {
                                globals.__Global.InprogressGame.GameSquareInfo[Y, X].ShieldBomb = state.ShieldBomb[Y- 1, X- 1];
                                X += 1;
                            }                            while(!(X == colEnd));
                        }

                        Y -= 1;
                    }                    while(!(Y == rowStop));
                }

                globals.__Global.InprogressGame.AIFlagIsBombed = true;
            }
        }

        /// <summary>
        /// Tries the first four StandardOrder directions from (ThisX, ThisY). A nonzero SquareIndex
        /// means a square is already visited, so each square is entered at most once. The stored
        /// index is the depth along the current recursion chain, not the shortest distance from the
        /// flag.
        /// </summary>
        static void SearchEscapeRoute(ref BombedSearchState state, byte ThisX, byte ThisY, byte ThisIndex)
        {
            // This return ends only the current call. Sibling branches keep searching afterwards,
            // and PathFound stays true.
            if ((ThisY <= 6) && (globals.__Global.InprogressGame.GameSquareInfo[ThisY, ThisX].SquareID != 0))            {
                state.PathFound = true;
                return;
            }

            byte Direction;
            byte NextX;
            byte NextY;
            byte directionEnd = 4;
            Direction = 1;
            if (Direction < directionEnd)            {
                directionEnd += 1;
                do                {
                    NextX = (byte)(ThisX + globals.__Global.GameBoard.StandardOrder[Direction- 1].DimensionX);
                    NextY = (byte)(ThisY + globals.__Global.GameBoard.StandardOrder[Direction- 1].DimensionY);
                    // The SquareID test comes first, so SquareIndex is read only for squares with
                    // nonzero SquareID. Rank 12 squares are marked in ShieldBomb but never
                    // entered, so the flood cannot pass through them.
                    if ((globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].SquareID != 0) && (state.SquareIndex[NextY- 1, NextX- 1] == 0))                    {
                        if (globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].ActualRank == 12)                        {
                            state.ShieldBomb[NextY- 1, NextX- 1] = true;
                        } else                        {
                            state.SquareIndex[NextY- 1, NextX- 1] = ThisIndex;
                            SearchEscapeRoute(ref state, NextX, NextY, (byte)(ThisIndex + 1));
                        }
                    }

                    Direction += 1;
                }                while(!(Direction == directionEnd));
            }
        }

        /// <summary>
        /// Search state shared by ref across the recursion, allocated fresh on every
        /// SeeIfAIFlagIsBombed call.
        /// </summary>
        private struct BombedSearchState
        {
            public bool PathFound;
            public byte[,] SquareIndex;
            public bool[,] ShieldBomb;
        }

    }

}
