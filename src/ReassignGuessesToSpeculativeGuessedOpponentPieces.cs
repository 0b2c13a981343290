namespace ReassignGuessesToSpeculativeGuessedOpponentPieces {
    public static class __Global {
        public static void ReassignGuessesToSpeculativeGuessedOpponentPieces() {
            byte PieceIDOne;
            byte PieceIDTwo;
            for (PieceIDOne = 1; PieceIDOne <= 10; PieceIDOne++) {
                for (PieceIDTwo = 1; PieceIDTwo <= 10; PieceIDTwo++) {
                    if ((globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].SquareID == (byte)2) && ((int)(globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].PerceivedState) == (int)(globals.PerceivedSet.PerceivedSpeculative))) {
                        GuessPiece.__Global.GuessPiece(SpeculativeOpponentPieceRank.__Global.SpeculativeOpponentPieceRank(), (byte)255, PieceIDTwo, PieceIDOne, globals.PerceivedSet.PerceivedSpeculative);
                    }
                }
            }
        }
    }
}
