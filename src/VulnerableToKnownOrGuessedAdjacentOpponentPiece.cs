/*
 * Walks the first four StandardOrder offsets around (PieceX, PieceY) and returns true at the first
 * neighbour that holds a piece (SquareID 2), has a perceived state other than none, and whose
 * perceived rank beats PieceRank under AttackerWins. If no neighbour qualifies, it returns false.
 */
using globals;
using static globals.__Global;

namespace VulnerableToKnownOrGuessedAdjacentOpponentPiece
{
    public static class __Global
    {
        public static bool VulnerableToKnownOrGuessedAdjacentOpponentPiece(SquareInfoRecord[,] Board, byte PieceX, byte PieceY, byte PieceRank)
        {
            // Note: Determines if an adjacent piece with a perceived rank can win an attack on this piece

            bool ReturnVulnerable = false;

            for (byte A = 1; A <= 4; A++)
            {
                byte TX = (byte)(PieceX + GameBoard.StandardOrder[A - 1].DimensionX);
                byte TY = (byte)(PieceY + GameBoard.StandardOrder[A - 1].DimensionY);
                if ((Board[TY, TX].SquareID == 2 && Board[TY, TX].PerceivedState != PerceivedSet.PerceivedNone && (AttackerWins.__Global.AttackerWins(Board[TY, TX].PerceivedRank, PieceRank))))
                {
                    ReturnVulnerable = true;
                    return ReturnVulnerable;
                }
            }

            return ReturnVulnerable;
        }
    }
}
