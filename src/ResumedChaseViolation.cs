/*
 * Decides whether moving to an empty square picks up a chase the mover broke off earlier. It finds
 * the mover's previous move, requires that move to be a chase by ChaseEvadePair, requires at least
 * one other move of this side in between, and requires the target to lie next to the piece chased
 * back then. That piece must still be on its square, with at least 2 paired chase moves counted by
 * ChaseEvadePairedMoveCount. The move is then exempt if any threat or target near the evader or
 * the target square applies, and a violation only if every check passes.
 */
namespace ResumedChaseViolation {
    public static class __Global {
        public static bool ResumedChaseViolation(byte FromX, byte FromY, byte ToX, byte ToY, bool AtRiskPiece) {
            bool MoverFound;
            byte MoverPieceID;
            byte Direction;
            byte EvaderY = 0;
            byte EvaderPieceID = 0;
            byte EvaderX = 0;
            byte MoverRank;
            byte ChaseCount;
            byte NextY;
            byte NextX;
            byte ChasedPerceivedRank;
            int ChaseMove;
            bool ResumedChaseViolationReturnValue = false;
            if (globals.__Global.GameSettings.ResumedChaseState == globals.ResumedChaseSet.ResumedChaseDisabled) {
                return ResumedChaseViolationReturnValue;
            }
            // Only moves onto empty squares, SquareID 3 as set by OffSquare, are judged here.
            if (globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].SquareID != 3) {
                return ResumedChaseViolationReturnValue;
            }
            if (AtRiskPiece) {
                return ResumedChaseViolationReturnValue;
            }
            // A piece that has never moved cannot have chased anything, so it is exempt.
            if (globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].MoveCount == 0) {
                return ResumedChaseViolationReturnValue;
            }
            MoverPieceID = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].PieceID;
            MoverRank = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].ActualRank;
            MoverFound = false;
            ChaseMove = globals.__Global.InprogressGame.CurrentMove;
            // Steps back 2 at a time through this side's moves to the most recent one made by the
            // same piece. Example: at CurrentMove 25 it checks 23, 21 and so on down to 1.
            while (!MoverFound && (ChaseMove - 2 >= 1)) {
                ChaseMove -= 2;
                MoverFound = (globals.__Global.InprogressGame.MoveHistory[ChaseMove - 1].MHFromPieceID == MoverPieceID);
            }
            if (!MoverFound) {
                return ResumedChaseViolationReturnValue;
            }
            // This fills EvaderX, EvaderY and EvaderPieceID from that earlier move; if that move
            // was not a chase the move is exempt.
            if (!ChaseEvadePair.__Global.ChaseEvadePair(ChaseMove, ref EvaderX, ref EvaderY, ref EvaderPieceID)) {
                return ResumedChaseViolationReturnValue;
            }
            // If the mover's last move was this side's previous move, there was no break to resume
            // from. Example: CurrentMove 30 with ChaseMove 28 is exempt.
            if (globals.__Global.InprogressGame.CurrentMove == ChaseMove + 2) {
                return ResumedChaseViolationReturnValue;
            }
            // Distance takes its coordinates as (Y, X, Y, X); a target more than one square from
            // the evader is not a resumed chase.
            if (Distance.__Global.Distance(ToY, ToX, EvaderY, EvaderX) > 1) {
                return ResumedChaseViolationReturnValue;
            }
            // Paired moves are counted from the move after the earlier chase onward; fewer than 2
            // exempts the move.
            ChaseCount = (byte)ChaseEvadePairedMoveCount.__Global.ChaseEvadePairedMoveCount(MoverPieceID, EvaderPieceID, ChaseMove + 2, true);
            if (ChaseCount < 2) {
                return ResumedChaseViolationReturnValue;
            }
            // The evader must still be on the square recorded for it.
            if (globals.__Global.InprogressGame.GameSquareInfo[EvaderY, EvaderX].PieceID != EvaderPieceID) {
                return ResumedChaseViolationReturnValue;
            }
            ChasedPerceivedRank = globals.__Global.InprogressGame.GameSquareInfo[EvaderY, EvaderX].PerceivedRank;
            // For each of the 8 neighbours of the evader that was moved onto after ChaseMove, a
            // side-1 piece that would beat the evader's perceived rank, or a side-2 piece the
            // mover would beat, exempts the move.
            for (Direction = 1; Direction <= 8; Direction++) {
                NextX = (byte)(EvaderX + globals.__Global.GameBoard.SurroundingBoxOrder[Direction - 1].DimensionX);
                NextY = (byte)(EvaderY + globals.__Global.GameBoard.SurroundingBoxOrder[Direction - 1].DimensionY);
                if (globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].LastMove > ChaseMove) {
                    switch (globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].SquareID) {
                    case 1:
                        if (AttackerWins.__Global.AttackerWins(globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].ActualRank, ChasedPerceivedRank)) {
                            return ResumedChaseViolationReturnValue;
                        }
                        break;
                    case 2:
                        if (AttackerWins.__Global.AttackerWins(MoverRank, globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].PerceivedRank)) {
                            return ResumedChaseViolationReturnValue;
                        }
                        break;
                    }
                }
            }
            // Only the first four SurroundingBoxOrder offsets are checked around the target. Apart
            // from the evader's own square, any side-2 piece there that the mover would beat
            // exempts the move.
            for (Direction = 1; Direction <= 4; Direction++) {
                NextX = (byte)(ToX + globals.__Global.GameBoard.SurroundingBoxOrder[Direction - 1].DimensionX);
                NextY = (byte)(ToY + globals.__Global.GameBoard.SurroundingBoxOrder[Direction - 1].DimensionY);
                if ((NextX == EvaderX) && (NextY == EvaderY)) {
                } else {
                    if ((globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].SquareID == 2) && AttackerWins.__Global.AttackerWins(MoverRank, globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].PerceivedRank)) {
                        return ResumedChaseViolationReturnValue;
                    }
                }
            }
            // This walks right from the target over empty squares to the first occupied one; a
            // side-2 piece perceived as rank 9 there exempts the move. The next three blocks do
            // the same to the left, down and up.
            if (ToX < 10) {
                NextX = ToX;
                NextY = ToY;
                do {
                    NextX += 1;
                } while (globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].SquareID == 3);
                if ((globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].SquareID == 2) && (globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].PerceivedRank == 9)) {
                    return ResumedChaseViolationReturnValue;
                }
            }
            if (ToX > 1) {
                NextX = ToX;
                NextY = ToY;
                do {
                    NextX -= 1;
                } while (globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].SquareID == 3);
                if ((globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].SquareID == 2) && (globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].PerceivedRank == 9)) {
                    return ResumedChaseViolationReturnValue;
                }
            }
            if (ToY < 10) {
                NextX = ToX;
                NextY = ToY;
                do {
                    NextY += 1;
                } while (globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].SquareID == 3);
                if ((globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].SquareID == 2) && (globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].PerceivedRank == 9)) {
                    return ResumedChaseViolationReturnValue;
                }
            }
            if (ToY > 1) {
                NextX = ToX;
                NextY = ToY;
                do {
                    NextY -= 1;
                } while (globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].SquareID == 3);
                if ((globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].SquareID == 2) && (globals.__Global.InprogressGame.GameSquareInfo[NextY, NextX].PerceivedRank == 9)) {
                    return ResumedChaseViolationReturnValue;
                }
            }
            // Every check passed, so the move counts as a resumed chase.
            ResumedChaseViolationReturnValue = true;
            return ResumedChaseViolationReturnValue;
        }
    }
}
