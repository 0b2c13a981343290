/*
 * Does the same copy as the generated setup, but GetBufferedRandomSetup fills the buffer. Each
 * square in rows 7 to 10 gets its rank from the buffer, a PieceID from its coordinates, and fixed
 * SquareID and PerceivedRank values.
 */
using GetBufferedRandomSetup;

namespace GetAIRandomSetup
{
    public static class __Global{
        public static void GetAIRandomSetup()
        {
            GetBufferedRandomSetup.__Global.GetBufferedRandomSetup();

            for (byte Row = 7; Row <= 10; Row++)
                for (byte Col = 1; Col <= 10; Col++)
                {
                    globals.__Global.InprogressGame.GameSquareInfo[Row, Col].SquareID = 1;
                    globals.__Global.InprogressGame.GameSquareInfo[Row, Col].ActualRank = globals.__Global.GameBoard.BufferedSetup[10 - Row, Col - 1];
                    globals.__Global.InprogressGame.GameSquareInfo[Row, Col].PerceivedRank = 13;
                    // PieceID is worked out from the column and row, which are passed in that
                    // order.
                    globals.__Global.InprogressGame.GameSquareInfo[Row, Col].PieceID = CoordinatesToPieceID.__Global.CoordinatesToPieceID(Col, Row);
                }

            // Runs only after all forty ActualRank values are copied.
            FindAIFlag.__Global.FindAIFlag();
        }
    }
}
