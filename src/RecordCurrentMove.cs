/*
 * Writes the mover and defender piece IDs and the from and to coordinates into slot CurrentMove -
 * 1 of MoveHistory, the 1-based current move. Other fields of that slot are left unchanged.
 * ResumedChaseViolation matches MHFromPieceID, and the repetition checks read MHFromX and MHFromY
 * two moves back, so this must run for every move.
 */
namespace RecordCurrentMove {
    public static class __Global {
        public static void RecordCurrentMove(byte FromX, byte FromY, byte MoverPieceID, byte ToX, byte ToY, byte DefenderPieceID) {
            globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromPieceID = MoverPieceID;
            globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX = FromX;
            globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY = FromY;
            globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToPieceID = DefenderPieceID;
            globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX = ToX;
            globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY = ToY;
        }
    }
}
