/*
 * Re-guesses every SquareID 2 piece whose perceived state is speculative. For each one it passes a
 * fresh SpeculativeOpponentPieceRank value, 255, the square and the speculative state to
 * GuessPiece. Squares are visited row by row from Y = 1, which fixes the order in which rank
 * values are drawn.
 */
namespace ReassignGuessesToSpeculativeGuessedOpponentPieces {
    public static class __Global {
        public static void ReassignGuessesToSpeculativeGuessedOpponentPieces() {
            byte Y;
            byte X;
            for (Y = 1; Y <= 10; Y++) {
                for (X = 1; X <= 10; X++) {
                    if ((globals.__Global.InprogressGame.GameSquareInfo[Y, X].SquareID == 2) && (globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedState == globals.PerceivedSet.PerceivedSpeculative)) {
                        GuessPiece.__Global.GuessPiece(SpeculativeOpponentPieceRank.__Global.SpeculativeOpponentPieceRank(), 255, X, Y, globals.PerceivedSet.PerceivedSpeculative);
                    }
                }
            }
        }
    }
}
