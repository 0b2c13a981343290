/*
 * Blocks ranks 10 and 11 only on columns 1–2, 5–6 and 9–10 of rows 3 and 4; every other rank or
 * square is valid. Rank 11 at (2, 4) is invalid, but rank 11 at (3, 4) is valid.
 */
namespace ValidOpponentRandomSetupPiecePosition
{
    public static class __Global
    {
        // Note: Ranks 10 and 11 may not be set up on these squares of rows 3 and 4

        public static bool ValidOpponentRandomSetupPiecePosition(byte X, byte Y, byte PieceRank)
        {
            bool ReturnValidOpponentRandomSetupPiecePosition;

            if ((PieceRank == 10 || PieceRank == 11) &&
                ((X >= 1 && X <= 2) || (X >= 5 && X <= 6) || (X >= 9 && X <= 10)) && (Y >= 3 && Y <= 4))
            {
                ReturnValidOpponentRandomSetupPiecePosition = false;
            }
            else
            {
                ReturnValidOpponentRandomSetupPiecePosition = true;
            }

            return ReturnValidOpponentRandomSetupPiecePosition;
        }
    }
}
