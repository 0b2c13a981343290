namespace MoreSquaresViolation {
    public static class __Global {
        public static bool MoreSquaresViolation(byte FromX, byte FromY, byte ToX, byte ToY) {
            byte PieceIDOne = 0;
            byte PieceIDTwo = 0;
            byte PieceIDThree = 0;
            bool SquareFlagFour = false;
            bool SquareFlagFive;
            int MoveCountSix;
            int MoveCountSeven;
            byte[,] TestPosition = new byte[10, 10];
            bool MoreSquaresViolationReturnValue = default;
            MoreSquaresViolationReturnValue = false;
            if ((int)(globals.__Global.GameSettings.MoreSquaresState) == (int)(globals.MoreSquaresSet.MoreSquaresDisabled)) {
                return MoreSquaresViolationReturnValue;
            }
            if (globals.__Global.InprogressGame.CurrentMove < 12) {
                return MoreSquaresViolationReturnValue;
            }
            if (((ToX == globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 2 - 1].MHFromX) && (ToY == globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 2 - 1].MHFromY))) {
                return MoreSquaresViolationReturnValue;
            }
            MoveCountSix = 5000;
            SquareFlagFour = true;
            MoveCountSeven = globals.__Global.InprogressGame.CurrentMove - 2;
            while ((SquareFlagFour && (1 <= MoveCountSeven))) {
                if (ChaseEvadePair.__Global.ChaseEvadePair(MoveCountSeven, ref PieceIDThree, ref PieceIDOne, ref PieceIDTwo)) {
                    MoveCountSix = MoveCountSeven;
                }
                else {
                    SquareFlagFour = false;
                }
                MoveCountSeven -= 2;
            }
            if (MoveCountSix == 5000) {
                return MoreSquaresViolationReturnValue;
            }
            for (PieceIDOne = 1; PieceIDOne <= 10; PieceIDOne++) {
                for (PieceIDTwo = 1; PieceIDTwo <= 10; PieceIDTwo++) {
                    TestPosition[PieceIDOne - 1, PieceIDTwo - 1] = globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].PieceID;
                }
            }
            TestPosition[ToY - 1, ToX - 1] = TestPosition[FromY - 1, FromX - 1];
            TestPosition[FromY - 1, FromX - 1] = 0;
            for (MoveCountSeven = MoveCountSix; MoveCountSeven < globals.__Global.InprogressGame.CurrentMove; MoveCountSeven += 2) {
                SquareFlagFive = true;
                for (PieceIDOne = 1; (PieceIDOne <= 10) && SquareFlagFive; PieceIDOne++) {
                    for (PieceIDTwo = 1; (PieceIDTwo <= 10) && SquareFlagFive; PieceIDTwo++) {
                        if (globals.__Global.InprogressGame.PositionHistory[MoveCountSeven - 1, PieceIDOne - 1, PieceIDTwo - 1] != TestPosition[PieceIDOne - 1, PieceIDTwo - 1]) {
                            SquareFlagFive = false;
                        }
                    }
                }
                if (SquareFlagFive) {
                    MoreSquaresViolationReturnValue = true;
                    return MoreSquaresViolationReturnValue;
                }
            }
            return MoreSquaresViolationReturnValue;
        }
    }
}
