namespace PositionRepetitionViolation {
    public static class __Global {
        public static bool PositionRepetitionViolation(byte FromX, byte FromY, byte ToX, byte ToY, bool AtRiskPiece) {
            bool SquareFlagOne;
            byte PieceIDTwo;
            byte PieceIDThree;
            int MoveCountFour;
            byte[,] TestPosition = new byte[10, 10];
            bool PositionRepetitionViolationReturnValue = default;
            PositionRepetitionViolationReturnValue = false;
            if ((int)(globals.__Global.GameSettings.PositionRepetitionState) == (int)(globals.PositionRepetitionSet.PositionRepetitionDisabled)) {
                return PositionRepetitionViolationReturnValue;
            }
            if (globals.__Global.InprogressGame.CurrentMove < 22) {
                return PositionRepetitionViolationReturnValue;
            }
            if (((ToX == globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 2 - 1].MHFromX) && (ToY == globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 2 - 1].MHFromY))) {
                return PositionRepetitionViolationReturnValue;
            }
            if (AtRiskPiece) {
                return PositionRepetitionViolationReturnValue;
            }
            if (globals.__Global.ScannerResults.TotalMobiles[0] < 5) {
                return PositionRepetitionViolationReturnValue;
            }
            for (PieceIDTwo = 1; PieceIDTwo <= 10; PieceIDTwo++) {
                for (PieceIDThree = 1; PieceIDThree <= 10; PieceIDThree++) {
                    TestPosition[PieceIDTwo - 1, PieceIDThree - 1] = globals.__Global.InprogressGame.GameSquareInfo[PieceIDTwo, PieceIDThree].PieceID;
                }
            }
            TestPosition[ToY - 1, ToX - 1] = TestPosition[FromY - 1, FromX - 1];
            TestPosition[FromY - 1, FromX - 1] = 0;
            for (MoveCountFour = globals.__Global.InprogressGame.CurrentMove - 1; MoveCountFour >= globals.__Global.InprogressGame.CurrentMove - 20; MoveCountFour--) {
                SquareFlagOne = true;
                for (PieceIDTwo = 1; (PieceIDTwo <= 10) && SquareFlagOne; PieceIDTwo++) {
                    for (PieceIDThree = 1; (PieceIDThree <= 10) && SquareFlagOne; PieceIDThree++) {
                        if (TestPosition[PieceIDTwo - 1, PieceIDThree - 1] != globals.__Global.InprogressGame.PositionHistory[MoveCountFour - 1, PieceIDTwo - 1, PieceIDThree - 1]) {
                            SquareFlagOne = false;
                        }
                    }
                }
                if (SquareFlagOne) {
                    PositionRepetitionViolationReturnValue = true;
                    return PositionRepetitionViolationReturnValue;
                }
            }
            return PositionRepetitionViolationReturnValue;
        }
    }
}
