namespace ValidAIRandomSetupPiecePosition
{
    public static class __Global
    {
        // Note: A rank 11 piece may not be set up on these squares of rows 7 and 8

        public static bool ValidAIRandomSetupPiecePosition(byte X, byte Y, byte PieceRank)
        {
            bool ReturnValidAIRandomSetupPiecePosition;

            // Rejects only rank 11 on columns 1-2, 5-6 or 9-10 of rows 7 and 8. Columns 3-4 and
            // 7-8 stay open.
            if (PieceRank == 11 &&
                ((X >= 1 && X <= 2) || (X >= 5 && X <= 6) || (X >= 9 && X <= 10)) && (Y >= 7 && Y <= 8))
            {
                ReturnValidAIRandomSetupPiecePosition = false;
            }
            else
            {
                ReturnValidAIRandomSetupPiecePosition = true;
            }

            return ReturnValidAIRandomSetupPiecePosition;
        }
    }
}
