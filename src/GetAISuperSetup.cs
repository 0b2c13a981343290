/*
 * Loads a buffered setup from the debug path at the debug index, copies it into rows 7 to 10, and
 * then calls FindAIFlag on the result.
 */
using GetBufferedSuperSetup;

namespace GetAISuperSetup
{
    public static class __Global{
        public static void GetAISuperSetup()
        {
            GetBufferedSuperSetup.__Global.GetBufferedSuperSetup(globals.__Global.DebugSuperSetupsPath, globals.__Global.DebugSuperSetupsIndex);

            for (byte row = 7; row <= 10; row++)
                for (byte col = 1; col <= 10; col++)
                {
                    globals.__Global.InprogressGame.GameSquareInfo[row, col].SquareID = 1;
                    // For example, row 8, column 3 reads BufferedSetup[2, 2], because 10 - 8 = 2
                    // and 3 - 1 = 2.
                    globals.__Global.InprogressGame.GameSquareInfo[row, col].ActualRank = globals.__Global.GameBoard.BufferedSetup[10 - row, col - 1];
                    globals.__Global.InprogressGame.GameSquareInfo[row, col].PerceivedRank = 13;
                    globals.__Global.InprogressGame.GameSquareInfo[row, col].PieceID = CoordinatesToPieceID.__Global.CoordinatesToPieceID(col, row);
                }
            // Called last, so it sees every rank copied in the loop above.
            FindAIFlag.__Global.FindAIFlag();
        }
    }
}
