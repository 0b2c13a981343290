using globals;
using System;

namespace GetBufferedRandomSetup
{
    public static class __Global
    {
        /// <summary>
        /// Fills the 4x10 BufferedSetup with PieceSet's pieces in random order. It repeats whole
        /// layouts until the flag (rank 11) is not on columns 1, 2, 5, 6, 9 or 10 of rows 3-4.
        /// </summary>
        public static void GetBufferedRandomSetup()
        {
            var FlagRow = default(byte);
            var FlagCol = default(byte);  // for checking where the flag has moved, BufferedSetup(FlagRow, FlagCol)
            Random RNG = new Random();

            // put pieces back on board randomly
            // Ensure the flag is not on a front row square that it may not be set up on.

            do
            {
                // put the pieces back

                int PieceIndex = 1;
                // Each retry starts again from PieceSet order, so an attempt never builds on a
                // rejected layout.
                for (var Row = 1; Row <= 4; Row++)
                {
                    for (var Col = 1; Col <= 10; Col++)
                    {
                        globals.__Global.GameBoard.BufferedSetup[Row - 1, Col - 1] = globals.__Global.GameBoard.PieceSet[PieceIndex - 1, 0];
                        PieceIndex += 1;
                        // if this is the flag get the position
                        if (globals.__Global.GameBoard.BufferedSetup[Row - 1, Col - 1] == 11)
                        {
                            FlagCol = (byte)Col; FlagRow = (byte)Row;
                        }
                    }
                }

                // swap them around randomly. This way the same layout is pukka

                byte SwapRank; int SwapRow, SwapCol;
                for (var Row = 1; Row <= 4; Row++)
                {
                    for (var Col = 1; Col <= 10; Col++)
                    {
                        // get a random position

                        SwapCol = RNG.Next(10) + 1;
                        // Rows 1-4 and columns 1-10. A square may be picked to swap with itself,
                        // which leaves it unchanged.
                        SwapRow = RNG.Next(4) + 1;
                        // swap

                        SwapRank = globals.__Global.GameBoard.BufferedSetup[Row - 1, Col - 1];
                        globals.__Global.GameBoard.BufferedSetup[Row - 1, Col - 1] = globals.__Global.GameBoard.BufferedSetup[SwapRow - 1, SwapCol - 1];
                        globals.__Global.GameBoard.BufferedSetup[SwapRow - 1, SwapCol - 1] = SwapRank;
                        // adjust FlagCol and FlagRow, shouldn't both of these fall foul at the same time

                        if (globals.__Global.GameBoard.BufferedSetup[Row - 1, Col - 1] == 11)
                        {
                            FlagCol = (byte)Col; FlagRow = (byte)Row;
                        }
                        else if (globals.__Global.GameBoard.BufferedSetup[SwapRow - 1, SwapCol - 1] == 11)
                        {
                            FlagCol = (byte)SwapCol; FlagRow = (byte)SwapRow;
                        }
                    }
                }

                // we want random arrangements of pieces, so random swaps moves stuff about, we can't allow the flag on those front row squares

            } while ((FlagCol == 1 | FlagCol == 2 | FlagCol == 5 | FlagCol == 6 | FlagCol == 9 | FlagCol == 10) && (FlagRow == 3 | FlagRow == 4));
        }
    }
}
