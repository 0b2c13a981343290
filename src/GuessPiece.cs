/*
 * Records a guess about the piece on one square by storing the perceived state, the guessed rank
 * and the current move number on that square.
 */
using globals;

namespace GuessPiece
{
    public static class __Global
    {

        public static void GuessPiece(byte GuessRank, byte WeakerRank, byte GuessX, byte GuessY, globals.PerceivedSet NewPerceivedState)
        {
            globals.__Global.InprogressGame.GameSquareInfo[GuessY, GuessX].PerceivedState = NewPerceivedState;
            globals.__Global.InprogressGame.GameSquareInfo[GuessY, GuessX].PerceivedRank = GuessRank;
            // Indexing is [row GuessY, column GuessX], the reverse of the parameter order.
            globals.__Global.InprogressGame.GameSquareInfo[GuessY, GuessX].GuessMove = globals.__Global.InprogressGame.CurrentMove;
        }
    }
}
