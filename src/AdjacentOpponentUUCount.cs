/*
 * Counts the neighbours listed in GameBoard.StandardOrder whose SquareID is above zero and which
 * IsAUU accepts, giving 0 to 4 from the live game board.
 */
using globals;
using static globals.__Global;

namespace AdjacentOpponentUUCount
{
    public static class __Global
    {
        public static byte AdjacentOpponentUUCount(byte X, byte Y)
        {
            byte direction;
            byte adjacentX;
            byte adjacentY;
            byte adjacentUUCount = 0;

            for (direction = 1; direction <= 4; direction++)
            {
                // For X and Y in 1 to 10, each neighbour index stays within 0 to 11, inside the 12
                // by 12 grid.
                adjacentX = (byte)(X + GameBoard.StandardOrder[direction - 1].DimensionX);
                adjacentY = (byte)(Y + GameBoard.StandardOrder[direction - 1].DimensionY);
                if ((InprogressGame.GameSquareInfo[adjacentY, adjacentX].SquareID > 0)
                    && (IsAUU.__Global.IsAUU(adjacentX, adjacentY)))
                {
                    adjacentUUCount++;
                }
            }

            return adjacentUUCount;
        }
    }
}
