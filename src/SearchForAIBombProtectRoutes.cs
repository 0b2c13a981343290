/*
 * Works out which AI route pieces can reach a threatener's route toward its bomb target in time,
 * on the InprogressNode entry for the current ply. Each threat is paired with each route piece
 * whose rank wins or draws against the threatener. For every pair, a depth-first search follows
 * the threatener's route links outward from its square. At the first square on a branch the
 * protector reaches soon enough, the threat is marked intercepted, the protector's square receives
 * the threat's values, and links are written back along the protector's path.
 */
using globals;
using static globals.__Global;

namespace SearchForAIBombProtectRoutes {
  public static class __Global {

    public static void SearchForAIBombProtectRoutes() {
      byte mBombThreatIndex;
      byte mProtectY, mProtectX;
      bool[,] mProtectEvaluated;
      byte mBombTargetX, mBombTargetY;
      byte mThisThreatenerX, mThisThreatenerY;
      byte mDistancePenalty;

      // One visited grid serves each threat and protector search, indexed [Y-1, X-1] from 1-based
      // coordinates.
      mProtectEvaluated = new bool[10, 10];

      // The protector carries one extra step of distance on even plies and none on odd ones; see
      // the comparison in SearchRecursion.
      if (InprogressMove.CurrentPly % 2 != 0) {
        mDistancePenalty = 0;
      } else {
        mDistancePenalty = 1;
      }

      // Threats are counted by AIBombThreatCount and route pieces by RoutePieceCount[0].
      for (mBombThreatIndex = 1; mBombThreatIndex <= InprogressNode[InprogressMove.CurrentPly - 1].AIBombThreatCount; ++mBombThreatIndex) {
        for (byte mRoutePieceIndex = 1; mRoutePieceIndex <= InprogressNode[InprogressMove.CurrentPly - 1].RoutePieceCount[0]; ++mRoutePieceIndex) {
          if (AttackerWinsOrDraws.__Global.AttackerWinsOrDraws(InprogressNode[InprogressMove.CurrentPly - 1].AIRoutePiece[mRoutePieceIndex - 1].RoutePieceRank, InprogressNode[InprogressMove.CurrentPly - 1].AIBombThreat[mBombThreatIndex - 1].ThreatenerPieceRank)) {
            mThisThreatenerX = InprogressNode[InprogressMove.CurrentPly - 1].AIBombThreat[mBombThreatIndex - 1].ThreatenerX;
            mThisThreatenerY = InprogressNode[InprogressMove.CurrentPly - 1].AIBombThreat[mBombThreatIndex - 1].ThreatenerY;
            mBombTargetX = InprogressNode[InprogressMove.CurrentPly - 1].AIBombThreat[mBombThreatIndex - 1].ThreatTargetX;
            mBombTargetY = InprogressNode[InprogressMove.CurrentPly - 1].AIBombThreat[mBombThreatIndex - 1].ThreatTargetY;
            mProtectX = InprogressNode[InprogressMove.CurrentPly - 1].AIRoutePiece[mRoutePieceIndex - 1].RoutePieceX;
            mProtectY = InprogressNode[InprogressMove.CurrentPly - 1].AIRoutePiece[mRoutePieceIndex - 1].RoutePieceY;
            // The grid is cleared for every pair, so squares visited for one protector do not
            // block the search for another.
            for (byte mProtectEvaluatedIndex = 1; mProtectEvaluatedIndex <= 10; ++mProtectEvaluatedIndex) {
              for (byte mProtectEvaluatedIndex1 = 1; mProtectEvaluatedIndex1 <= 10; ++mProtectEvaluatedIndex1) {
                mProtectEvaluated[mProtectEvaluatedIndex - 1, mProtectEvaluatedIndex1 - 1] = false;
              }
            }
            // The search starts on the threatener's own square, which is also passed as the
            // previous square.
            SearchRecursion(ref mBombThreatIndex, ref mProtectY, ref mProtectX, ref mProtectEvaluated, ref mBombTargetX, ref mBombTargetY, ref mThisThreatenerX, ref mThisThreatenerY, mThisThreatenerX, mThisThreatenerY, mThisThreatenerX, mThisThreatenerY, ref mDistancePenalty);
          }
        }
      }
    }

    /// <summary>
    /// Depth-first walk over the threatener's route, visiting each square at most once per search.
    /// The ref parameters are only read, apart from writes into the visited grid.
    /// </summary>
    static void SearchRecursion(
      ref byte mBombThreatIndex,
      ref byte mProtectY,
      ref byte mProtectX,
      ref bool[,] mProtectEvaluated,
      ref byte mBombTargetX,
      ref byte mBombTargetY,
      ref byte mThisThreatenerX,
      ref byte mThisThreatenerY,
      byte ThisX,
      byte ThisY,
      byte LastX, byte LastY,
      ref byte mDistancePenalty) {
      byte mThisX, mThisY;
      byte mProtectDistance, mThreatenerDistance;

      mThisX = ThisX;
      mThisY = ThisY;
      if (mProtectEvaluated[mThisY - 1, mThisX - 1]) {
        return;
      }
      mProtectEvaluated[mThisY - 1, mThisX - 1] = true;

      // The square must be reachable by the protector and be neither the bomb target nor the
      // threatener's own square.
      if (InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[mProtectY - 1, mProtectX - 1, mThisY - 1, mThisX - 1].Access == AccessSet.AccessContinue && !(mThisX == mBombTargetX && mThisY == mBombTargetY) && !(mThisX == mThisThreatenerX && mThisY == mThisThreatenerY)) {
        mProtectDistance = InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[mProtectY - 1, mProtectX - 1, mThisY - 1, mThisX - 1].ToSquareDistance;
        mThreatenerDistance = InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[mThisThreatenerY - 1, mThisThreatenerX - 1, mThisY - 1, mThisX - 1].ToSquareDistance;
        // Example: on an odd ply the penalty is 0, so protector distance 3 and threatener distance
        // 2 give 3 <= 3, an interception. On an even ply 4 <= 3 fails, and the search continues
        // past this square.
        if (mProtectDistance + mDistancePenalty <= mThreatenerDistance + 1) {
          // This branch stops after an interception, but sibling branches still run and may
          // intercept at other squares, adding more route links.
          CaptureBombThreat(ref mBombThreatIndex, ref mProtectY, ref mProtectX, ref mThisX, ref mThisY);
          return;
        }
      }
      // Next squares come from the threatener's route entry for this square; a square with none
      // ends the branch.
      for (byte ThreatIndex = 1; ThreatIndex <= InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[mThisThreatenerY - 1, mThisThreatenerX - 1, mThisY - 1, mThisX - 1].BombThreatNextSquares; ++ThreatIndex) {
        SearchRecursion(ref mBombThreatIndex, ref mProtectY, ref mProtectX, ref mProtectEvaluated, ref mBombTargetX, ref mBombTargetY, ref mThisThreatenerX, ref mThisThreatenerY, InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[mThisThreatenerY - 1, mThisThreatenerX - 1, mThisY - 1, mThisX - 1].BombThreatNextSquare[ThreatIndex - 1].RouteSquareX, InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[mThisThreatenerY - 1, mThisThreatenerX - 1, mThisY - 1, mThisX - 1].BombThreatNextSquare[ThreatIndex - 1].RouteSquareY, mThisX, mThisY, ref mDistancePenalty);
      }
    }

    /// <summary>
    /// Marks the current threat as intercepted on the node, copies the threat's piece ID and
    /// intercept values onto the protector's square, then builds the route links.
    /// </summary>
    static void CaptureBombThreat(
      ref byte mBombThreatIndex,
      ref byte mProtectY,
      ref byte mProtectX,
      ref byte mThisX,
      ref byte mThisY) {
      InprogressNode[InprogressMove.CurrentPly - 1].AIBombThreat[mBombThreatIndex - 1].ThreatIntercepted = true;
      InprogressNode[InprogressMove.CurrentPly - 1].SquareRoutesInfo[mProtectY - 1, mProtectX - 1].BombProtectRoute = true;
      InprogressNode[InprogressMove.CurrentPly - 1].SquareRoutesInfo[mProtectY - 1, mProtectX - 1].BombProtectThreatenerPieceID = InprogressNode[InprogressMove.CurrentPly - 1].AIBombThreat[mBombThreatIndex - 1].ThreatenerPieceID;
      InprogressNode[InprogressMove.CurrentPly - 1].SquareRoutesInfo[mProtectY - 1, mProtectX - 1].BombProtectValue = InprogressNode[InprogressMove.CurrentPly - 1].AIBombThreat[mBombThreatIndex - 1].ThreatInterceptValue;
      InprogressNode[InprogressMove.CurrentPly - 1].SquareRoutesInfo[mProtectY - 1, mProtectX - 1].BombProtectValueNeg = InprogressNode[InprogressMove.CurrentPly - 1].AIBombThreat[mBombThreatIndex - 1].ThreatInterceptValueNeg;
      // The interception square is passed as both the current and the next square, so its first
      // link points to itself.
      SetNextBombProtectRoute(ref mBombThreatIndex, ref mProtectY, ref mProtectX, mProtectX, mProtectY, mThisX, mThisY, mThisX, mThisY);
    }

    /// <summary>
    /// Appends NextX, NextY as a next-square link on the protector's route entry for ThisX, ThisY,
    /// keeping at most three links, then walks back through that entry's prior squares.
    /// </summary>
    private static void SetNextBombProtectRoute(
      ref byte mBombThreatIndex,
      ref byte mProtectY,
      ref byte mProtectX,
      byte PieceX,
      byte PieceY,
      byte ThisX,
      byte ThisY,
      byte NextX,
      byte NextY) {
      byte SpecificIndex;
      if (InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].BombProtectNextSquares == 3) {
        return;
      }
      InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].BombProtectNextSquares += 1;
      InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].BombProtectNextSquare[InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].BombProtectNextSquares - 1].RouteSquareX = NextX;
      InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].BombProtectNextSquare[InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].BombProtectNextSquares - 1].RouteSquareY = NextY;
      // Only the first link on a square recurses into its prior squares, so each square's
      // predecessors are walked once and the recursion ends; later links are only appended.
      // Example: interception square S with prior square P gets the link S to S, then P gets P to
      // S, then P's priors get links to P.
      if (InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].BombProtectNextSquares == 1) {
        for (SpecificIndex = 1; SpecificIndex <= InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].PriorSquares; ++SpecificIndex) {
          SetNextBombProtectRoute(ref mBombThreatIndex, ref mProtectY, ref mProtectX, PieceX, PieceY, InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].PriorSquare[SpecificIndex - 1].RouteSquareX, InprogressNode[InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].PriorSquare[SpecificIndex - 1].RouteSquareY, ThisX, ThisY);
        }
      }
    }
  }
}
