using globals;
using System;

namespace GetBufferedRandomSetup
{
    public static class __Global
    {
        public static void GetBufferedRandomSetup()
        {
            var AceRow = default(byte);
            var AceCol = default(byte);  // for checking the ace has moved, BufferedSetup(A, Z)
            Random RNG = new Random();

            // put pieces back on board randomly
            // Ensure ace is not on a back row.

            do
            {
                // put the pieces back

                int row = 1;
                byte n = 4;
                for (var i = 1; i <= n; i++)
                {
                    int col = 1;
                    byte m = 10;
                    for (var j = 1; j <= m; j++)
                    {
                        col = j;
                        globals.__Global.GameBoard.BufferedSetup[i - 1, j - 1] = globals.__Global.GameBoard.PieceSet[row - 1, 0];
                        row += 1;
                        // if this is the ace get the position
                        if (globals.__Global.GameBoard.BufferedSetup[i - 1, j - 1] == 11)
                        {
                            AceCol = (byte)col; AceRow = (byte)i;
                        }
                    }
                }

                // swap them around randomly. This way the same layout is pukka

                byte _tmp = default; int tmpRow = default, tmpCol = default;
                byte _a = 4, _b = 10;
                for (var i = 1; i <= _a; i++)
                {
                    row = i;
                    for (var j = 1; j <= _b; j++)
                    {
                        int col = j;
                        // get a random position

                        tmpCol = (byte)(RNG.Next(_b) + 1);
                        tmpRow = (byte)(RNG.Next(_a) + 1);
                        // swap

                        _tmp = globals.__Global.GameBoard.BufferedSetup[row - 1, col - 1];
                        globals.__Global.GameBoard.BufferedSetup[row - 1, col - 1] = globals.__Global.GameBoard.BufferedSetup[tmpRow - 1, tmpCol - 1];
                        globals.__Global.GameBoard.BufferedSetup[tmpRow - 1, tmpCol - 1] = _tmp;
                        // adjust the AceCol and AceRow, shouldn't both of these fall foul at the same time

                        if (globals.__Global.GameBoard.BufferedSetup[row - 1, col - 1] == 11)
                        {
                            AceCol = (byte)col; AceRow = (byte)row;
                        }
                        else if (globals.__Global.GameBoard.BufferedSetup[tmpRow - 1, tmpCol - 1] == 11)
                        {
                            AceCol = (byte)tmpCol; AceRow = (byte)tmpRow;
                        }
                    }
                }

                // we want random arrangements of pieces, so random swaps moves stuff about, we can't allow the ace on the back row

            } while ((AceCol == 1 | AceCol == 2 | AceCol == 5 | AceCol == 6 | AceCol == 9 | AceCol == 10) && (AceRow == 3 | AceRow == 4));
        }
    }
}
