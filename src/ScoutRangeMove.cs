/*
 * Decides whether a move runs straight along a clear line on the InprogressNode entry for the
 * current ply. The helper walks the squares between the two points and requires each to have
 * SquareID 3. The public method then rejects pairs that are the same square or touching squares.
 */
using System;
using globals;
using static globals.__Global;

namespace ScoutRangeMove {
  public static class __Global {

    static bool emSquaresInScoutRange(byte X, byte Y, byte X1, byte Y1) {
      byte mgEndColumn;
      byte mgEndRow;

      // The result starts true, so a move to the same square comes back true here and is rejected
      // only by ScoutRangeMove.
      bool mScoutRange = true;
      if (X == X1) {
        if (Y != Y1) {
          int mgVerticalIncrement;
          if (Y < Y1) {
            mgVerticalIncrement = 1;
          } else
            mgVerticalIncrement = -1;
          // Example: from Y 5 to Y 8 the increment is 1 and the end row is 7, so rows 6 and 7 are
          // checked.
          mgEndRow = (byte)(Y1 - mgVerticalIncrement);
          do {
            Y = (byte)(Y + mgVerticalIncrement);
            if (InprogressNode[InprogressMove.CurrentPly - 1].NodeSquareInfo[Y, X].SquareID != 3) {
              mScoutRange = false;
              return mScoutRange;
            }
          }
          while (Y != mgEndRow);


        }
      } else if (Y == Y1) {
        int mgHorizontalIncrement;
        if (X < X1) {
          mgHorizontalIncrement = 1;
        } else
          mgHorizontalIncrement = -1;
        mgEndColumn = (byte)(X1 - mgHorizontalIncrement);
        do {
          X = (byte)(X + mgHorizontalIncrement);
          if (InprogressNode[InprogressMove.CurrentPly - 1].NodeSquareInfo[Y, X].SquareID != 3) {
            mScoutRange = false;
            return mScoutRange;
          }
        }
        while (X != mgEndColumn);
      } else {
        mScoutRange = false;
      }
      return mScoutRange;
    }

    public static bool ScoutRangeMove(
      byte FromX,
      byte FromY,
      byte ToX,
      byte ToY) {
      bool mScoutRangeMove;

      mScoutRangeMove = emSquaresInScoutRange(FromX, FromY, ToX, ToY) && !(Math.Abs(FromX - ToX) <= 1 && Math.Abs(FromY - ToY) <= 1);

      return mScoutRangeMove;
    }


  }
}
