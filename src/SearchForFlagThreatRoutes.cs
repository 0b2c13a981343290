/*
 * Finds, for one piece, the best flag-threat target square and records it in the InprogressNode
 * entry for CurrentPly - 1. For side 1, SearchForFlagThreatRoutes scans rows 1 to 4 for reachable
 * SquareID 2 squares that CanThreatenFlag accepts and keeps the highest distance-scaled score. For
 * side 2 it checks only the square at InprogressGame.AIFlagX/AIFlagY. GetFlagTargetValue supplies
 * each base value. The winner is stored in SquareRoutesInfo at the piece's origin and appended to
 * the AIFlagThreat list for side 2, then MarkFlagThreatRoute tags the predecessor chains from that
 * square back toward the piece.
 */
namespace SearchForFlagThreatRoutes
{
    using globals;
    using Distance;
    using otherside;

    public static class __Global
    {
        /// <summary>
        /// Any rank is evaluated. Reads Access, ToSquareDistance and PriorSquare links from the
        /// SquareToSquares table indexed by the piece's origin, using 1-based coordinates.
        /// </summary>
        public static void SearchForFlagThreatRoutes(byte PieceRank, byte PieceID, byte PieceX, byte PieceY, byte MoverSide, int PieceValue, PerceivedSet PiecePerceivedState)
        {
            FlagRouteState state;
            bool routeExists;
            byte bestTargetPieceID;
            byte bestTargetX;
            byte bestTargetY;
            byte bestTargetDistance;
            byte targetID;
            byte targetX;
            byte targetY;
            byte destinationX;
            byte destinationY;
            byte targetDistance;
            int squareValue;
            int thisThreatValue;
            int thisThreatValueNeg;
            int intValue;
            int intValueNeg;
            // Side 2 stops here unless the flag square's SquareID is 1. NodeSquareInfo takes the
            // raw flag coordinates, while the SquareToSquares lookups below subtract 1 from them.
            state = new FlagRouteState(); state.MoverSide = MoverSide; state.PieceRank = PieceRank; state.PieceY = PieceY; state.PieceX = PieceX; state.OSide = otherside.__Global.OtherSide(state.MoverSide); if ((state.MoverSide == 2) && !(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].NodeSquareInfo[globals.__Global.InprogressGame.AIFlagY, globals.__Global.InprogressGame.AIFlagX].SquareID == 1))            {
                return;
            }

            routeExists = false;
            bestTargetX = 0;
            bestTargetY = 0;
            bestTargetPieceID = 0;
            bestTargetDistance = 0;
            // Best values start at -5000, so the first side 1 candidate scoring above that
            // replaces them. routeExists alone records whether a target was found.
            int bestThreatValue = -5000;
            int bestThreatValueNeg = -5000;
            int bestIntValue = -5000;
            int bestIntValueNeg = -5000;
            switch(state.MoverSide)            {
                case 1:
                    // Side 1 scans rows 1 to 4 and columns 1 to 10. Each end is bumped by one to
                    // become the exclusive stop, so yEnd 4 becomes 5.
                    byte yEnd = 4;
                    targetY = 1;
                    if (targetY < yEnd)                    {
                        yEnd += 1;
                        do                        {
                            byte xEnd = 10;
                            targetX = 1;
                            if (targetX < xEnd)                            {
                                xEnd += 1;
                                do                                {
                                    // A candidate must be a SquareID 2 square with nonzero Access
                                    // from the origin and must pass CanThreatenFlag. The && chain
                                    // skips CanThreatenFlag when an earlier test fails.
                                    if ((globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].NodeSquareInfo[targetY, targetX].SquareID == 2) && (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, targetY- 1, targetX- 1].Access != 0) && CanThreatenFlag(ref state, targetX, targetY, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, targetY- 1, targetX- 1].ToSquareDistance))                                    {
                                        targetID = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].NodeSquareInfo[targetY, targetX].PieceID;
                                        destinationX = targetX;
                                        destinationY = targetY;
                                        targetDistance = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, targetY- 1, targetX- 1].ToSquareDistance;
                                        squareValue = GetFlagTargetValue(ref state, targetX, targetY);
                                        // The score uses FlagThreatRouteFactor at index distance -
                                        // 1, and the Neg score negates the product with the factor
                                        // at index distance. For example, a known-flag value of
                                        // 900 at distance 2 reads factor[1] for the score and
                                        // factor[2] for the Neg value.
                                        thisThreatValue = (int)(squareValue * globals.__Global.FlagThreatRouteFactor[targetDistance - 1]);
                                        thisThreatValueNeg = -(int)(squareValue * globals.__Global.FlagThreatRouteFactor[(targetDistance + 1) - 1]);
                                        // Side 1 candidates carry zero intercept values; nonzero
                                        // intercept values are computed only in the side 2 branch.
                                        intValue = 0;
                                        intValueNeg = 0;
                                        // Strict > keeps the first square in row-then-column order
                                        // when scores tie, and all of the winner's values are
                                        // captured together.
                                        if (thisThreatValue > bestThreatValue)                                        {
                                            routeExists = true;
                                            bestTargetPieceID = targetID;
                                            bestTargetX = destinationX;
                                            bestTargetY = destinationY;
                                            bestTargetDistance = targetDistance;
                                            bestThreatValue = thisThreatValue;
                                            bestThreatValueNeg = thisThreatValueNeg;
                                            bestIntValue = intValue;
                                            bestIntValueNeg = intValueNeg;
                                        }
                                    }

                                    targetX += 1;
                                }                                while(!(targetX == xEnd));
                            }

                            targetY += 1;
                        }                        while(!(targetY == yEnd));
                    }

                    break;
                case 2:
                    // Side 2 has a single candidate, the AI flag square. When it is reachable and
                    // accepted it becomes the best directly, with no comparison against -5000.
                    if ((globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, globals.__Global.InprogressGame.AIFlagY- 1, globals.__Global.InprogressGame.AIFlagX- 1].Access != 0) && CanThreatenFlag(ref state, globals.__Global.InprogressGame.AIFlagX, globals.__Global.InprogressGame.AIFlagY, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, globals.__Global.InprogressGame.AIFlagY- 1, globals.__Global.InprogressGame.AIFlagX- 1].ToSquareDistance))                    {
                        routeExists = true;
                        bestTargetPieceID = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].NodeSquareInfo[globals.__Global.InprogressGame.AIFlagY, globals.__Global.InprogressGame.AIFlagX].PieceID;
                        bestTargetX = globals.__Global.InprogressGame.AIFlagX;
                        bestTargetY = globals.__Global.InprogressGame.AIFlagY;
                        bestTargetDistance = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, globals.__Global.InprogressGame.AIFlagY- 1, globals.__Global.InprogressGame.AIFlagX- 1].ToSquareDistance;
                        squareValue = GetFlagTargetValue(ref state, globals.__Global.InprogressGame.AIFlagX, globals.__Global.InprogressGame.AIFlagY);
                        bestThreatValue = (int)(squareValue * globals.__Global.FlagThreatRouteFactor[bestTargetDistance - 1]);
                        bestThreatValueNeg = -(int)(squareValue * globals.__Global.FlagThreatRouteFactor[(bestTargetDistance + 1) - 1]);
                        // Intercept values shrink with distance d: 450 / d and -(450 / (d + 1)),
                        // each truncated by the cast. For example, distance 3 gives 150 and -112.
                        bestIntValue = (int)(450d / bestTargetDistance);
                        bestIntValueNeg = -(int)(450d / (bestTargetDistance + 1));
                    }

                    break;
            }

            // Writes to the piece's origin square only when a target was found; otherwise this
            // node's SquareRoutesInfo is left as it was.
            if (routeExists)            {
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareRoutesInfo[state.PieceY- 1, state.PieceX- 1].FlagThreatRoute = true;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareRoutesInfo[state.PieceY- 1, state.PieceX- 1].FlagThreatTargetPieceID = bestTargetPieceID;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareRoutesInfo[state.PieceY- 1, state.PieceX- 1].FlagThreatValue = bestThreatValue;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareRoutesInfo[state.PieceY- 1, state.PieceX- 1].FlagThreatValueNeg = bestThreatValueNeg;
                // Side 2 appends an entry by raising AIFlagThreatCount first and writing at count
                // - 1. ThreatIntercepted starts false, which is the state
                // SearchForIndefensibleAIFlagRoutes looks for.
                if (state.MoverSide == 2)                {
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount = (byte)(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount + 1);
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount - 1].ThreatenerX = state.PieceX;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount - 1].ThreatenerY = state.PieceY;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount - 1].ThreatTargetX = bestTargetX;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount - 1].ThreatTargetY = bestTargetY;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount - 1].ThreatenerPieceRank = state.PieceRank;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount - 1].ThreatenerPieceID = PieceID;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount - 1].ThreatInterceptValue = bestIntValue;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount - 1].ThreatInterceptValueNeg = bestIntValueNeg;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIFlagThreatCount - 1].ThreatIntercepted = false;
                }

                // Begins the back-walk at the chosen square, passing it as its own successor so
                // that its predecessors get visited.
                MarkFlagThreatRoute(ref state, bestTargetX, bestTargetY, bestTargetX, bestTargetY);
            }
        }

        /// <summary>
        /// Side 1 with OpponentFlagIsKnown accepts only a square whose PerceivedRank is 11. Side 1
        /// without it accepts any square whose DefenderUUAttackedValue for this rank and OSide is
        /// positive. Side 2 accepts only the AI flag square itself, and any other side gives false.
        /// </summary>
        static bool CanThreatenFlag(ref FlagRouteState state, byte TargetX, byte TargetY, byte ThreatenerDistance)
        {
            bool returnBool = false;
            switch(state.MoverSide)            {
                case 1:
                    if (globals.__Global.InprogressMove.OpponentFlagIsKnown)                    {
                        returnBool = (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].NodeSquareInfo[TargetY, TargetX].PerceivedRank == 11);
                    } else                    {
                        returnBool = (globals.__Global.ScannerResults.DefenderUUAttackedValue[state.PieceRank- 1, TargetY- 1, TargetX- 1, state.OSide- 1] > 0);
                    }

                    break;
                case 2:
                    returnBool = (TargetX == globals.__Global.InprogressGame.AIFlagX) && (TargetY == globals.__Global.InprogressGame.AIFlagY);
                    break;
            }

            return returnBool;
        }

        /// <summary>
        /// Side 1 with a known opponent flag returns a flat 900, so its candidates then differ only
        /// by their distance factor. Otherwise, and always for side 2, it reads
        /// DefenderUUAttackedValue for the mover's rank, the square and OSide, shifted to
        /// zero-based. Other sides give 0.
        /// </summary>
        static int GetFlagTargetValue(ref FlagRouteState state, byte ThisTargetX, byte ThisTargetY)
        {
            int returnInt = default(int);
            switch(state.MoverSide)            {
                case 1:
                    if (globals.__Global.InprogressMove.OpponentFlagIsKnown)                    {
                        returnInt = 900;
                    } else                    {
                        returnInt = globals.__Global.ScannerResults.DefenderUUAttackedValue[state.PieceRank- 1, ThisTargetY- 1, ThisTargetX- 1, state.OSide- 1];
                    }

                    break;
                case 2:
                    returnInt = globals.__Global.ScannerResults.DefenderUUAttackedValue[state.PieceRank- 1, ThisTargetY- 1, ThisTargetX- 1, state.OSide- 1];
                    break;
            }

            return returnInt;
        }

        /// <summary>
        /// Works like MarkBombThreatRoute but on the FlagThreatNextSquare links. It adds (NextX,
        /// NextY) as a successor of (ThisX, ThisY) in the origin's route table and recurses into
        /// the square's PriorSquare entries the first time that square gains a successor.
        /// </summary>
        static void MarkFlagThreatRoute(ref FlagRouteState state, byte ThisX, byte ThisY, byte NextX, byte NextY)
        {
            // At most three successors are kept per square. A full square neither takes a new link
            // nor passes the walk on.
            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].FlagThreatNextSquares == 3)            {
                return;
            }

            // Incrementing before writing places link n at index n - 1.
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].FlagThreatNextSquares = (byte)(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].FlagThreatNextSquares + 1);
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].FlagThreatNextSquare[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].FlagThreatNextSquares - 1].RouteSquareX = NextX;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].FlagThreatNextSquare[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].FlagThreatNextSquares - 1].RouteSquareY = NextY;
            // Only a first link triggers the walk through predecessors, so each square's
            // predecessors are visited at most once per origin and the recursion stays finite.
            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].FlagThreatNextSquares == 1)            {
                byte priorSquares = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].PriorSquares;
                byte j = 1;
                if (j <= priorSquares)                {
                    // Inclusive range 1 to PriorSquares, with the end bumped to act as the
                    // exclusive stop. A count of zero skips the loop.
                    priorSquares += (byte)j;
                    do                    {
                        MarkFlagThreatRoute(ref state, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].PriorSquare[j- 1].RouteSquareX, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].PriorSquare[j- 1].RouteSquareY, ThisX, ThisY);
                        j += 1;
                    }                    while(!(j == priorSquares));
                }
            }
        }

        /// <summary>
        /// Per-call inputs shared by ref with the helpers.
        /// </summary>
        private struct FlagRouteState
        {
            public byte MoverSide;
            public byte PieceRank;
            public byte OSide;
            public byte PieceY;
            public byte PieceX;
        }

    }

}
