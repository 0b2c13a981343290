/*
 * Reports whether the proposed move would recreate the exact board, by piece ID, from any of the
 * last 20 moves of either side. It returns false when the setting is off, before move 22, when the
 * piece returns to the square the same side left two moves earlier, when AtRiskPiece is set, or
 * when ScannerResults.TotalMobiles[0] is below 5. Otherwise it builds the board after the move and
 * compares it with the PositionHistory snapshots.
 */
namespace PositionRepetitionViolation {
    public static class __Global {
        public static bool PositionRepetitionViolation(byte FromX, byte FromY, byte ToX, byte ToY, bool AtRiskPiece) {
            bool PositionsMatch;
            byte Y;
            byte X;
            int PastMove;
            byte[,] TestPosition = new byte[10, 10];
            bool PositionRepetitionViolationReturnValue = false;
            if (globals.__Global.GameSettings.PositionRepetitionState == globals.PositionRepetitionSet.PositionRepetitionDisabled) {
                return PositionRepetitionViolationReturnValue;
            }
            // The loop below reaches back to move CurrentMove - 20, so from move 22 on the oldest
            // snapshot read is the board after move 2.
            if (globals.__Global.InprogressGame.CurrentMove < 22) {
                return PositionRepetitionViolationReturnValue;
            }
            if (((ToX == globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 2 - 1].MHFromX) && (ToY == globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 2 - 1].MHFromY))) {
                return PositionRepetitionViolationReturnValue;
            }
            if (AtRiskPiece) {
                return PositionRepetitionViolationReturnValue;
            }
            // TotalMobiles[0] is filled elsewhere by the scanner; a count under 5 exempts the
            // move.
            if (globals.__Global.ScannerResults.TotalMobiles[0] < 5) {
                return PositionRepetitionViolationReturnValue;
            }
            for (Y = 1; Y <= 10; Y++) {
                for (X = 1; X <= 10; X++) {
                    TestPosition[Y - 1, X - 1] = globals.__Global.InprogressGame.GameSquareInfo[Y, X].PieceID;
                }
            }
            // This applies the proposed move to the copy; the copy runs before the clear so the
            // piece ID is kept.
            TestPosition[ToY - 1, ToX - 1] = TestPosition[FromY - 1, FromX - 1];
            TestPosition[FromY - 1, FromX - 1] = 0;
            // Unlike MoreSquaresViolation, this step is 1, so both sides' moves are checked,
            // newest first. Example: at CurrentMove 30 the boards after moves 29 down to 10 are
            // compared.
            for (PastMove = globals.__Global.InprogressGame.CurrentMove - 1; PastMove >= globals.__Global.InprogressGame.CurrentMove - 20; PastMove--) {
                PositionsMatch = true;
                for (Y = 1; (Y <= 10) && PositionsMatch; Y++) {
                    for (X = 1; (X <= 10) && PositionsMatch; X++) {
                        if (TestPosition[Y - 1, X - 1] != globals.__Global.InprogressGame.PositionHistory[PastMove - 1, Y - 1, X - 1]) {
                            PositionsMatch = false;
                        }
                    }
                }
                if (PositionsMatch) {
                    PositionRepetitionViolationReturnValue = true;
                    return PositionRepetitionViolationReturnValue;
                }
            }
            return PositionRepetitionViolationReturnValue;
        }
    }
}
