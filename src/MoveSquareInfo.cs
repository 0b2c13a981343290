/*
 * Carries one piece's square record from the From square to the To square on the shared board,
 * updates its move counters and how it is perceived, empties the From square through OffSquare,
 * and then stores the whole board's piece IDs as the snapshot for CurrentMove. All fields are
 * copied before OffSquare runs, because OffSquare overwrites the source. MoreSquaresViolation and
 * PositionRepetitionViolation read these snapshots at index move - 1, so CurrentMove must already
 * hold the move being applied.
 */
using System;

namespace MoveSquareInfo {
    public static class __Global {
        public static void MoveSquareInfo(byte FromX, byte FromY, byte ToX, byte ToY) {
            byte Y;
            byte X;
            globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].SquareID = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].SquareID;
            globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].PieceID = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].PieceID;
            globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].ActualRank = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].ActualRank;
            // MoveCount is the source count plus one; a result of 1 marks the piece's first move,
            // so FirstMove becomes the current move number, otherwise it keeps the earlier value.
            globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].MoveCount = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].MoveCount + 1;
            if (globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].MoveCount == 1) {
                globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].FirstMove = globals.__Global.InprogressGame.CurrentMove;
            }
            else {
                globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].FirstMove = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].FirstMove;
            }
            globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].LastMove = globals.__Global.InprogressGame.CurrentMove;
            // A move of more than one square on either axis fixes the piece as rank 9, known, in
            // both actual and perceived rank. Example: (3,4) to (3,7) gives |4 - 7| = 3 > 1.
            if (Math.Abs(FromX - ToX) > 1 || Math.Abs(FromY - ToY) > 1) {
                globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].ActualRank = 9;
                globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].PerceivedRank = 9;
                globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].PerceivedState = globals.PerceivedSet.PerceivedKnown;
            }
            else {
                // A perceived rank of 13, the value set for every piece at setup in
                // ProcessGameLog, becomes 14 after a one-square move; any other perceived rank is
                // carried over unchanged.
                if (globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].PerceivedRank == 13) {
                    globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].PerceivedRank = 14;
                }
                else {
                    globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].PerceivedRank = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].PerceivedRank;
                }
                globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].PerceivedState = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].PerceivedState;
                globals.__Global.InprogressGame.GameSquareInfo[ToY, ToX].GuessMove = globals.__Global.InprogressGame.GameSquareInfo[FromY, FromX].GuessMove;
            }
            // This must follow the copies above, since it resets the From square.
            OffSquare.__Global.OffSquare(FromX, FromY);
            // The snapshot is written to index CurrentMove - 1, replacing any earlier snapshot for
            // this move number.
            for (Y = 1; Y <= 10; Y++) {
                for (X = 1; X <= 10; X++) {
                    globals.__Global.InprogressGame.PositionHistory[globals.__Global.InprogressGame.CurrentMove - 1, Y - 1, X - 1] = globals.__Global.InprogressGame.GameSquareInfo[Y, X].PieceID;
                }
            }
        }
    }
}
