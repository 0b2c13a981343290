/*
 * Checks whether moving a piece from (FromX, FromY) to (ToX, ToY) would recreate a board seen
 * during an ongoing chase. It returns false when the setting is off, before move 12, or when the
 * piece goes back to the square the same side left two moves earlier. Otherwise it walks back over
 * the same side's moves that ChaseEvadePair reports as chase moves to find where the unbroken run
 * starts. It then builds the board as it would look after the proposed move and compares it with
 * the PositionHistory snapshots written by MoveSquareInfo from that start onward. It only reads
 * shared game state.
 */
namespace MoreSquaresViolation {
    public static class __Global {
        public static bool MoreSquaresViolation(byte FromX, byte FromY, byte ToX, byte ToY) {
            byte Y;
            byte X;
            byte EvaderX = 0;
            byte EvaderY = 0;
            byte EvaderPieceID = 0;
            bool ChaseContinues = false;
            bool PositionsMatch;
            int ChaseStartMove;
            int PastMove;
            byte[,] TestPosition = new byte[10, 10];
            bool MoreSquaresViolationReturnValue = false;
            if (globals.__Global.GameSettings.MoreSquaresState == globals.MoreSquaresSet.MoreSquaresDisabled) {
                return MoreSquaresViolationReturnValue;
            }
            if (globals.__Global.InprogressGame.CurrentMove < 12) {
                return MoreSquaresViolationReturnValue;
            }
            // MoveHistory[CurrentMove - 2 - 1] is the 1-based move CurrentMove - 2, the same
            // side's previous move; landing on the square it started from is exempt.
            if (((ToX == globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 2 - 1].MHFromX) && (ToY == globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 2 - 1].MHFromY))) {
                return MoreSquaresViolationReturnValue;
            }
            // 5000 is a sentinel meaning no chase move was found; it is tested again below.
            ChaseStartMove = 5000;
            ChaseContinues = true;
            PastMove = globals.__Global.InprogressGame.CurrentMove - 2;
            // Stepping by 2 visits only this side's moves and stops at the first non-chase move,
            // so ChaseStartMove ends up at the oldest move of the unbroken run. Example:
            // CurrentMove 20, with moves 18 and 16 chases and 14 not, gives ChaseStartMove 16.
            while ((ChaseContinues && (1 <= PastMove))) {
                if (ChaseEvadePair.__Global.ChaseEvadePair(PastMove, ref EvaderX, ref EvaderY, ref EvaderPieceID)) {
                    ChaseStartMove = PastMove;
                }
                else {
                    ChaseContinues = false;
                }
                PastMove -= 2;
            }
            if (ChaseStartMove == 5000) {
                return MoreSquaresViolationReturnValue;
            }
            for (Y = 1; Y <= 10; Y++) {
                for (X = 1; X <= 10; X++) {
                    // GameSquareInfo is indexed 1..10 while TestPosition is 0-based, hence the -1
                    // on both axes.
                    TestPosition[Y - 1, X - 1] = globals.__Global.InprogressGame.GameSquareInfo[Y, X].PieceID;
                }
            }
            // The piece ID is copied to the target before the source is cleared; reversing these
            // two lines would lose the ID.
            TestPosition[ToY - 1, ToX - 1] = TestPosition[FromY - 1, FromX - 1];
            TestPosition[FromY - 1, FromX - 1] = 0;
            // PositionHistory[PastMove - 1] is the board after move PastMove. Only this side's
            // moves are compared, from ChaseStartMove up to but not including CurrentMove.
            for (PastMove = ChaseStartMove; PastMove < globals.__Global.InprogressGame.CurrentMove; PastMove += 2) {
                PositionsMatch = true;
                // The PositionsMatch conditions end both loops at the first differing square.
                for (Y = 1; (Y <= 10) && PositionsMatch; Y++) {
                    for (X = 1; (X <= 10) && PositionsMatch; X++) {
                        if (globals.__Global.InprogressGame.PositionHistory[PastMove - 1, Y - 1, X - 1] != TestPosition[Y - 1, X - 1]) {
                            PositionsMatch = false;
                        }
                    }
                }
                if (PositionsMatch) {
                    MoreSquaresViolationReturnValue = true;
                    return MoreSquaresViolationReturnValue;
                }
            }
            return MoreSquaresViolationReturnValue;
        }
    }
}
