namespace ResumedChaseViolation {
    public static class __Global {
        public static bool ResumedChaseViolation(byte FromX, byte FromY, byte ToX, byte ToY, bool AtRiskPiece) {
            bool BoolOne;
            byte PieceIDTwo;
            byte PieceIDThree = 0;
            byte PieceIDFour = 0;
            byte PieceIDFive = 0;
            byte PieceIDSix;
            byte PieceIDSeven;
            byte PieceIDEight;
            byte PieceIDNine;
            byte ChasedPerceivedRank;
            int MoveCountTen;
            bool ResumedChaseViolationReturnValue = default;
            ResumedChaseViolationReturnValue = false;
            if ((int)(globals.__Global.GameSettings.ResumedChaseState) == (int)(globals.ResumedChaseSet.ResumedChaseDisabled)) {
                return ResumedChaseViolationReturnValue;
            }
            if (globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].SquareID != 3) {
                return ResumedChaseViolationReturnValue;
            }
            if (AtRiskPiece) {
                return ResumedChaseViolationReturnValue;
            }
            if (globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].MoveCount == 0) {
                return ResumedChaseViolationReturnValue;
            }
            PieceIDTwo = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].PieceID;
            PieceIDSix = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].ActualRank;
            BoolOne = false;
            MoveCountTen = globals.__Global.InprogressGame.CurrentMove;
            while ((BoolOne == false) && (MoveCountTen - 2 >= 1)) {
                MoveCountTen -= 2;
                BoolOne = (globals.__Global.InprogressGame.MoveHistory[MoveCountTen - 1].MHFromPieceID == PieceIDTwo);
            }
            if (!BoolOne) {
                return ResumedChaseViolationReturnValue;
            }
            if (!ChaseEvadePair.__Global.ChaseEvadePair(MoveCountTen, ref PieceIDFive, ref PieceIDThree, ref PieceIDFour)) {
                return ResumedChaseViolationReturnValue;
            }
            if (globals.__Global.InprogressGame.CurrentMove == MoveCountTen + 2) {
                return ResumedChaseViolationReturnValue;
            }
            if (Distance.__Global.Distance(ToY, ToX, PieceIDThree, PieceIDFive) > 1) {
                return ResumedChaseViolationReturnValue;
            }
            PieceIDSeven = (byte)ChaseEvadePairedMoveCount.__Global.ChaseEvadePairedMoveCount(PieceIDTwo, PieceIDFour, MoveCountTen + 2, true);
            if (PieceIDSeven < 2) {
                return ResumedChaseViolationReturnValue;
            }
            if (globals.__Global.InprogressGame.GameSquareInfo[PieceIDThree, PieceIDFive].PieceID != PieceIDFour) {
                return ResumedChaseViolationReturnValue;
            }
            ChasedPerceivedRank = globals.__Global.InprogressGame.GameSquareInfo[PieceIDThree, PieceIDFive].PerceivedRank;
            for (PieceIDTwo = 1; PieceIDTwo <= 8; PieceIDTwo++) {
                PieceIDNine = (byte)(PieceIDFive + (short)globals.__Global.GameBoard.SurroundingBoxOrder[PieceIDTwo - 1].DimensionX);
                PieceIDEight = (byte)(PieceIDThree + (short)globals.__Global.GameBoard.SurroundingBoxOrder[PieceIDTwo - 1].DimensionY);
                if (globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].LastMove > MoveCountTen) {
                    switch ((int)(globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].SquareID)) {
                    case 1:
                        if (AttackerWins.__Global.AttackerWins(globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].ActualRank, ChasedPerceivedRank)) {
                            return ResumedChaseViolationReturnValue;
                        }
                        break;
                    case 2:
                        if (AttackerWins.__Global.AttackerWins(PieceIDSix, globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].PerceivedRank)) {
                            return ResumedChaseViolationReturnValue;
                        }
                        break;
                    }
                }
            }
            for (PieceIDTwo = 1; PieceIDTwo <= 4; PieceIDTwo++) {
                PieceIDNine = (byte)(ToX + (short)globals.__Global.GameBoard.SurroundingBoxOrder[PieceIDTwo - 1].DimensionX);
                PieceIDEight = (byte)(ToY + (short)globals.__Global.GameBoard.SurroundingBoxOrder[PieceIDTwo - 1].DimensionY);
                if ((PieceIDNine == PieceIDFive) && (PieceIDEight == PieceIDThree)) {
                } else {
                    if ((globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].SquareID == 2) && AttackerWins.__Global.AttackerWins(PieceIDSix, globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].PerceivedRank)) {
                        return ResumedChaseViolationReturnValue;
                    }
                }
            }
            if (ToX < 10) {
                PieceIDNine = ToX;
                PieceIDEight = ToY;
                do {
                    PieceIDNine += 1;
                } while (globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].SquareID == 3);
                if ((globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].SquareID == 2) && (globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].PerceivedRank == 9)) {
                    return ResumedChaseViolationReturnValue;
                }
            }
            if (ToX > 1) {
                PieceIDNine = ToX;
                PieceIDEight = ToY;
                do {
                    PieceIDNine -= 1;
                } while (globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].SquareID == 3);
                if ((globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].SquareID == 2) && (globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].PerceivedRank == 9)) {
                    return ResumedChaseViolationReturnValue;
                }
            }
            if (ToY < 10) {
                PieceIDNine = ToX;
                PieceIDEight = ToY;
                do {
                    PieceIDEight += 1;
                } while (globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].SquareID == 3);
                if ((globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].SquareID == 2) && (globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].PerceivedRank == 9)) {
                    return ResumedChaseViolationReturnValue;
                }
            }
            if (ToY > 1) {
                PieceIDNine = ToX;
                PieceIDEight = ToY;
                do {
                    PieceIDEight -= 1;
                } while (globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].SquareID == 3);
                if ((globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].SquareID == 2) && (globals.__Global.InprogressGame.GameSquareInfo[PieceIDEight, PieceIDNine].PerceivedRank == 9)) {
                    return ResumedChaseViolationReturnValue;
                }
            }
            ResumedChaseViolationReturnValue = true;
            return ResumedChaseViolationReturnValue;
        }
    }
}
