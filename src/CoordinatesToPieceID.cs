/*
 * Encodes a 1-based square as a piece ID, ten per row: X 3 and Y 2 give 13.
 */
namespace CoordinatesToPieceID
{
    public static class __Global
    {
        private const byte MIN_Y_COORDINATE = 1;
        private const byte MAX_X_COORDINATE = 10;

        static public byte CoordinatesToPieceID (byte X,byte Y)
        {
            byte Result = ((byte)(((Y - MIN_Y_COORDINATE) * MAX_X_COORDINATE) + X));
            return Result;
        }
    }
}
