/*
 * Checks whether a piece can be hit from a straight line by an opposing piece perceived as rank 9.
 * It scans the four directions of GameBoard.StandardOrder outward from the piece's square on the
 * InprogressNode entry for the current ply. Only RiskStrongerMobileAttacked can be set; every
 * other field of the returned record keeps its initial value.
 */
using globals;
using static globals.__Global;

namespace RiskToLoseToScout {
  public static class __Global {
    public static AdjacentRiskRecord RiskToLoseToScout(
      byte PieceX,
      byte PieceY,
      byte PieceRank,
      byte PieceSide
    ) {
      bool mHalt;
      byte mConsiderationIndex;
      byte mDimensionX, mDimensionY;
      byte mToSquare;
      byte mOtherSide;

      AdjacentRiskRecord RiskToLoseToScout = new AdjacentRiskRecord();

      RiskToLoseToScout.RiskDrawAttacked = false;
      RiskToLoseToScout.RiskStrongerMobileAttacked = false;
      RiskToLoseToScout.ProtectedFromStrongerAttack = false;
      RiskToLoseToScout.ProtectorFromStrongerIsKnown = false;
      RiskToLoseToScout.ProtectorSpy = false;
      RiskToLoseToScout.ProtectorSpyIsKnown = false;
      RiskToLoseToScout.StrongerIsKnown = false;
      RiskToLoseToScout.GPAttackRisks = 0;
      RiskToLoseToScout.UUAttackRisks = 0;

      // With range attacks disabled, the all-clear record is returned without scanning.
      if (GameSettings.ScoutRangeAttacksState == ScoutRangeAttacksSet.ScoutRangeAttacksDisabled) {
        return RiskToLoseToScout;
      }

      mOtherSide = otherside.__Global.OtherSide(PieceSide);

      for (mConsiderationIndex = 1; mConsiderationIndex <= 4; ++mConsiderationIndex) {
        mHalt = false;
        mDimensionX = PieceX;
        mDimensionY = PieceY;
        // The walk steps over squares until it meets one whose SquareID is 0, the piece's own side
        // or the other side. Any other SquareID continues the walk, so only the first piece met in
        // each direction matters.
        while (!mHalt) {
          mDimensionX = (byte)(mDimensionX + GameBoard.StandardOrder[mConsiderationIndex - 1].DimensionX);
          mDimensionY = (byte)(mDimensionY + GameBoard.StandardOrder[mConsiderationIndex - 1].DimensionY);
          mToSquare = InprogressNode[InprogressMove.CurrentPly - 1].NodeSquareInfo[mDimensionY, mDimensionX].SquareID;
          if (mToSquare == 0) {
            mHalt = true;
            continue;
          } else if (mToSquare == PieceSide) {
            mHalt = true;
            continue;
          } else if (mToSquare == mOtherSide) {
            // Only a perceived rank of 9 counts. A rank 10 piece is then always at risk, a rank 9
            // piece only when equal-rank attacks win, and other ranks never.
            if (InprogressNode[InprogressMove.CurrentPly - 1].NodeSquareInfo[mDimensionY, mDimensionX].PerceivedRank == 9) {
              switch (PieceRank) {
                case 9:
                  if (GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinEnabled) RiskToLoseToScout.RiskStrongerMobileAttacked = true;
                  break;
                case 10:
                  RiskToLoseToScout.RiskStrongerMobileAttacked = true;
                  break;
              }
            }
            mHalt = true;
            continue;
          } else continue;
        }

      }

      return RiskToLoseToScout;
    }
  }
}
