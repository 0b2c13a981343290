/*
 * Resets one square to empty: SquareID 3, PieceID 0, zeroed ranks, guess and counters, and no
 * perceived state. FirstMove and CapturedBomb are left unchanged. The arguments come as X then Y,
 * but the board is indexed [Y, X].
 */
namespace OffSquare {
    public static class __Global {
        public static void OffSquare(int X, int Y) {
            globals.__Global.InprogressGame.GameSquareInfo[Y, X].SquareID = 3;
            globals.__Global.InprogressGame.GameSquareInfo[Y, X].PieceID = 0;
            globals.__Global.InprogressGame.GameSquareInfo[Y, X].ActualRank = 0;
            globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank = 0;
            globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedState = globals.PerceivedSet.PerceivedNone;
            globals.__Global.InprogressGame.GameSquareInfo[Y, X].GuessMove = 0;
            globals.__Global.InprogressGame.GameSquareInfo[Y, X].MoveCount = 0;
            globals.__Global.InprogressGame.GameSquareInfo[Y, X].LastMove = 0;
        }
    }
}
