/*
 * For a rank 8 piece, finds the best target square it can reach in rows 1 to 4 (side 1) or rows 7
 * to 10 (side 2) and records it in the InprogressNode entry for CurrentPly - 1.
 * SearchForBombThreatRoutes scans those rows and keeps only squares of side OSide that are
 * reachable and that IsBombTarget accepts. It scores each one with GetBombTargetValue, scaled by
 * BombThreatRouteFactor for the route distance, and keeps the highest score. The winner is written
 * to SquareRoutesInfo at the piece's origin square and is appended to the AIBombThreat list when
 * the mover is side 2. MarkBombThreatRoute then walks predecessor links from that target back
 * toward the origin, leaving successor links on each square it passes.
 */
namespace SearchForBombThreatRoutes
{
    using globals;
    using Distance;
    using otherside;

    public static class __Global
    {
        /// <summary>
        /// Reads Access, ToSquareDistance and the PriorSquare links from the SquareToSquares table
        /// indexed by this piece's origin, so that table must already hold routes for the current
        /// node. Coordinates arrive 1-based. PieceID is stored only in the side 2 threat entry.
        /// </summary>
        public static void SearchForBombThreatRoutes(byte PieceRank, byte PieceID, byte PieceX, byte PieceY, byte MoverSide, int PieceValue, PerceivedSet PiecePerceivedState)
        {
            BombRouteState state;
            bool routeExists;
            byte bestTargetPieceID;
            byte bestTargetX;
            byte bestTargetY;
            byte targetID;
            byte targetY;
            byte destinationY;
            byte targetYStart;
            byte targetYEnd;
            // Copies the inputs into one struct that is passed by ref to every helper, and derives
            // OSide from OtherSide. Any rank other than 8 returns here, before any global is
            // written.
            state = new BombRouteState(); state.MoverSide = MoverSide; state.PieceRank = PieceRank; state.PieceY = PieceY; state.PieceX = PieceX; state.OSide = otherside.__Global.OtherSide(state.MoverSide); if (state.PieceRank != 8)            {
                return;
            }

            routeExists = false;
            bestTargetX = 0;
            bestTargetY = 0;
            bestTargetPieceID = 0;
            // All four best-so-far values start at -5000, so the first candidate scoring above
            // -5000 replaces them. Whether anything was found is tracked by routeExists, not by
            // these values.
            int bestValue = -5000;
            int bestValueNeg = -5000;
            int bestIntValue = -5000;
            int bestIntValueNeg = -5000;
            targetYStart = 0;
            targetYEnd = 0;
            // Rows to scan are inclusive here. The +1 below turns the end into an exclusive stop:
            // for side 2 the loop covers rows 7 to 10 and stops when targetY reaches 11.
            switch(state.MoverSide)            {
                case 1:
                    targetYStart = 1;
                    targetYEnd = 4;
                    break;
                case 2:
                    targetYStart = 7;
                    targetYEnd = 10;
                    break;
            }

            targetYEnd += 1;
            targetY = targetYStart;
            if (targetY < targetYEnd)            {
                do                {
                    // destinationY walks columns 1 to 10 of row targetY and is passed to the
                    // helpers as the X coordinate. xEnd is raised to 11 to serve as the exclusive
                    // stop.
                    byte xEnd = 10;
                    destinationY = 1;
                    if (destinationY < xEnd)                    {
                        xEnd += 1;
                        do                        {
                            // A square qualifies only if it holds a side OSide piece, the origin's
                            // route table gives it nonzero Access, and IsBombTarget accepts it.
                            // The && chain stops at the first false test, so IsBombTarget runs
                            // only on reachable OSide squares.
                            if ((globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].NodeSquareInfo[targetY, destinationY].SquareID == state.OSide) && (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, targetY- 1, destinationY- 1].Access != 0) && IsBombTarget(ref state, destinationY, targetY))                            {
                                targetID = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].NodeSquareInfo[targetY, destinationY].PieceID;
                                // state.TargetX and TargetY must be set before GetBombTargetValue
                                // runs, because its side 1 branch reads the rank through state
                                // rather than through its arguments.
                                state.TargetX = destinationY;
                                state.TargetY = targetY;
                                byte Distance = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, targetY- 1, destinationY- 1].ToSquareDistance;
                                int IntensityValue = GetBombTargetValue(ref state, destinationY, targetY);
                                // The score scales the base value by the factor at index Distance
                                // - 1. The Neg score negates the product with the factor one step
                                // further, at index Distance. For example, Distance 2 reads
                                // factor[1] for the score and factor[2] for the Neg value.
                                int ThisBombValue = (int)(IntensityValue * globals.__Global.BombThreatRouteFactor[Distance - 1]);
                                int ThisBombValueNeg = -(int)(IntensityValue * globals.__Global.BombThreatRouteFactor[(Distance + 1) - 1]);
                                // Intercept values are half the scores, truncated toward zero by
                                // the int cast: a score of 175 gives 87, and -175 gives -87.
                                int IntProtectValue = (int)(ThisBombValue * 0.5);
                                int IntProtectValueNeg = (int)(ThisBombValueNeg * 0.5);
                                // Strict > keeps the earliest square in scan order (lowest row,
                                // then lowest column) when scores tie. The target ID, coordinates
                                // and all four values of the winner are captured together.
                                if (ThisBombValue > bestValue)                                {
                                    routeExists = true;
                                    bestTargetPieceID = targetID;
                                    bestTargetX = state.TargetX;
                                    bestTargetY = state.TargetY;
                                    bestValue = ThisBombValue;
                                    bestValueNeg = ThisBombValueNeg;
                                    bestIntValue = IntProtectValue;
                                    bestIntValueNeg = IntProtectValueNeg;
                                }
                            }

                            destinationY += 1;
                        }                        while(!(destinationY == xEnd));
                    }

                    targetY += 1;
                }                while(!(targetY == targetYEnd));
            }

            // Results go to the piece's origin square. With no qualifying target nothing is
            // written here, and no route is marked.
            if (routeExists)            {
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareRoutesInfo[state.PieceY- 1, state.PieceX- 1].BombThreatRoute = true;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareRoutesInfo[state.PieceY- 1, state.PieceX- 1].BombThreatTargetPieceID = bestTargetPieceID;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareRoutesInfo[state.PieceY- 1, state.PieceX- 1].BombThreatValue = bestValue;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareRoutesInfo[state.PieceY- 1, state.PieceX- 1].BombThreatValueNeg = bestValueNeg;
                // Only side 2 threats are listed. The count is raised first and the entry is
                // written at count - 1, so entries fill from index 0 upward. ThreatIntercepted
                // starts false.
                if (state.MoverSide == 2)                {
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreatCount = (byte)(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreatCount + 1);
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreatCount - 1].ThreatenerX = state.PieceX;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreatCount - 1].ThreatenerY = state.PieceY;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreatCount - 1].ThreatTargetX = bestTargetX;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreatCount - 1].ThreatTargetY = bestTargetY;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreatCount - 1].ThreatenerPieceRank = state.PieceRank;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreatCount - 1].ThreatenerPieceID = PieceID;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreatCount - 1].ThreatInterceptValue = bestIntValue;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreatCount - 1].ThreatInterceptValueNeg = bestIntValueNeg;
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreat[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].AIBombThreatCount - 1].ThreatIntercepted = false;
                }

                // Starts the back-walk at the target, using the target as its own successor. This
                // gives the target its first link and so triggers the recursion over its
                // predecessors.
                MarkBombThreatRoute(ref state, bestTargetX, bestTargetY, bestTargetX, bestTargetY);
            }
        }

        /// <summary>
        /// Side 1 reads PerceivedRank: 12 always qualifies, and 13 qualifies only when
        /// ScannerResults marks the square LikelyFlagProtector. Side 2 reads ActualRank 12 and also
        /// needs the mover's rank to be 8 or BombsPersistEnabled to be set. Any other side gives
        /// false.
        /// </summary>
        static bool IsBombTarget(ref BombRouteState state, byte TargetX, byte TargetY)
        {
            bool returnBool = false;
            switch(state.MoverSide)            {
                case 1:
                    if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].NodeSquareInfo[TargetY, TargetX].PerceivedRank == 12)                    {
                        returnBool = true;
                    } else if (((globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].NodeSquareInfo[TargetY, TargetX].PerceivedRank == 13) && globals.__Global.ScannerResults.ShieldingSquare[TargetY- 1, TargetX- 1].LikelyFlagProtector))                    {
                        returnBool = true;
                    }

                    break;
                case 2:
                    if ((globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].NodeSquareInfo[TargetY, TargetX].ActualRank == 12) && (state.PieceRank == 8 || globals.__Global.GameSettings.BombsPersistState == BombsPersistSet.BombsPersistEnabled))                    {
                        returnBool = true;
                    }

                    break;
            }

            return returnBool;
        }

        /// <summary>
        /// Returns the base value of a target before distance scaling. Every case except a side 1
        /// PerceivedRank 12 target reads DefenderUUAttackedValue indexed by the mover's rank, the
        /// square and OSide, each shifted to zero-based. A side other than 1 or 2 yields 0.
        /// </summary>
        static int GetBombTargetValue(ref BombRouteState state, byte ThisTargetX, byte ThisTargetY)
        {
            int returnInt = default(int);
            switch(state.MoverSide)            {
                case 1:
                    // The rank is read through state.TargetX/TargetY, which the caller sets to the
                    // same square as the arguments just before this call.
                    if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].NodeSquareInfo[state.TargetY, state.TargetX].PerceivedRank == 12)                    {
                        SetupSet setupState = globals.__Global.GameSettings.OpponentSetupState;
                        // A PerceivedRank 12 target is worth 175 under SetupGenerated or
                        // SetupSuperSetup and 100 under any other opponent setup state.
                        if (setupState == SetupSet.SetupGenerated || setupState == SetupSet.SetupSuperSetup)                        {
                            returnInt = 175;
                        } else                        {
                            returnInt = 100;
                        }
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
        /// Adds (NextX, NextY) as a successor of (ThisX, ThisY) in the origin's route table. The
        /// first time a square gains a successor, the method recurses into each of that square's
        /// PriorSquare entries, passing this square as their successor. The walk therefore runs
        /// from the target back toward the origin and tags every square on the predecessor chains.
        /// </summary>
        static void MarkBombThreatRoute(ref BombRouteState state, byte ThisX, byte ThisY, byte NextX, byte NextY)
        {
            // A square holds at most three successors. Once it is full, further links are dropped
            // and the walk does not continue through it.
            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].BombThreatNextSquares == 3)            {
                return;
            }

            // The count is raised before the write, so the new link lands at index count - 1,
            // which is 0, 1 or 2.
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].BombThreatNextSquares = (byte)(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].BombThreatNextSquares + 1);
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].BombThreatNextSquare[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].BombThreatNextSquares - 1].RouteSquareX = NextX;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].BombThreatNextSquare[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].BombThreatNextSquares - 1].RouteSquareY = NextY;
            // Predecessors are walked only on a square's first link. A square reached again
            // through another route gains a link but is not walked twice, which bounds the
            // recursion.
            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].BombThreatNextSquares == 1)            {
                byte priorSquares = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].PriorSquares;
                byte j = 1;
                if (j <= priorSquares)                {
                    // j runs from 1 to PriorSquares inclusive, with the end bumped by one as the
                    // exclusive stop. A square with zero predecessors skips the loop entirely.
                    priorSquares += (byte)j;
                    do                    {
                        MarkBombThreatRoute(ref state, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].PriorSquare[j- 1].RouteSquareX, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly- 1].SquareToSquares[state.PieceY- 1, state.PieceX- 1, ThisY- 1, ThisX- 1].PriorSquare[j- 1].RouteSquareY, ThisX, ThisY);
                        j += 1;
                    }                    while(!(j == priorSquares));
                }
            }
        }

        /// <summary>
        /// Per-call working data shared by ref across the helpers. TargetX/TargetY hold the square
        /// currently being scored.
        /// </summary>
        private struct BombRouteState
        {
            public byte MoverSide;
            public byte PieceRank;
            public byte TargetY;
            public byte TargetX;
            public byte OSide;
            public byte PieceY;
            public byte PieceX;
        }

    }

}
