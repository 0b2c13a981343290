using System;
using System.Linq;
namespace SearchForAIFlagProtectRoutes
{
    public static class __Global
    {
        /// <summary>
        /// For every flag threat, and every route piece that wins or draws against its threatener,
        /// searches the threatener's path tree for a square the piece can reach first. It then
        /// marks the piece's route to that square.
        /// </summary>
        public static void SearchForAIFlagProtectRoutes()
        {
            SearchForAIFlagProtectRoutesGlobals g = new SearchForAIFlagProtectRoutesGlobals();
            g.ProtectEvaluated = new bool[10, 10];       //---ProtectEvaluated is used as a node disposable flag.  It does not keep history information.
            if (globals.__Global.InprogressMove.CurrentPly % 2 != 0)      //1-subtraction.  During a blue node the "penalty" distance is calculated for red moves.
            {
                g.DistancePenalty = 0;
            }
            else
            {
                g.DistancePenalty = 1;
            }
            // The limits are count plus one because the loops use < with indices starting at 1.
            byte AIFlagThreatLimit = (byte) (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreatCount + 1);
            for (g.FlagThreatIndex = 1; g.FlagThreatIndex < AIFlagThreatLimit; g.FlagThreatIndex++)  //This routine, for each FlagTarget, evaluates all pieces on ONE ROUTE against an identified threat when the identified threat is the LOWEST AIFlagThreatValue.
            {
                byte RoutePieceLimit = (byte)(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[0] + 1);
                for (byte RoutePieceIndex = 1; RoutePieceIndex < RoutePieceLimit; RoutePieceIndex++)
                {
                    if (AttackerWinsOrDraws.__Global.AttackerWinsOrDraws(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[RoutePieceIndex - 1].RoutePieceRank, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreat[g.FlagThreatIndex - 1].ThreatenerPieceRank) == true)
                    {
                        g.ThisThreatenerX = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreat[g.FlagThreatIndex - 1].ThreatenerX;
                        g.ThisThreatenerY = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreat[g.FlagThreatIndex - 1].ThreatenerY;
                        g.FlagTargetX = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreat[g.FlagThreatIndex - 1].ThreatTargetX;
                        g.FlagTargetY = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreat[g.FlagThreatIndex - 1].ThreatTargetY;
                        g.ProtectX = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[RoutePieceIndex - 1].RoutePieceX;
                        g.ProtectY = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[RoutePieceIndex - 1].RoutePieceY;
                        byte XLimit = 10 + 1;           //--Wipe-out prior use of the array.  No need to reset this at end of routine.
                        for (byte targXPrecalc = 1; targXPrecalc < XLimit; targXPrecalc++)
                        {
                            byte YLimit = 10 + 1;
                            for (byte targYPrecalc = 1; targYPrecalc < YLimit; targYPrecalc++)
                            {
                                // This indexes [X-1, Y-1] while the search uses [Y-1, X-1]. The
                                // whole 10 by 10 grid is cleared, so the order does not matter.
                                g.ProtectEvaluated[targXPrecalc - 1, targYPrecalc - 1] = false;
                            }
                        }
                        // On this first call This equals Last, so ScoutRangeMove is false and only
                        // the mobile branch runs for the threatener's square.
                        CheckForFlagProtectRoutes(ref g, g.ThisThreatenerX, g.ThisThreatenerY, g.ThisThreatenerX, g.ThisThreatenerY);
                    }           //if AttackerWinsOrDraws
                }       //for RoutePieceIndex
            }       //for AIFlagThreatIndex
        }       //Routine

         /// <summary>
         /// Depth-first walk over the threatener's FlagThreatNextSquare tree. g is shared by every
         /// level; h holds this level's square and may be redirected to a passed-over square before
         /// recording.
         /// </summary>
         static void CheckForFlagProtectRoutes(ref SearchForAIFlagProtectRoutesGlobals g, byte ThisX, byte ThisY, byte LastX, byte LastY)
        {
            SquareInFocus h = new SquareInFocus();
            h.ThisX = ThisX;
            h.ThisY = ThisY;
            // Each square is evaluated once per threat and piece pair, which also stops revisits
            // where tree branches merge.
            if (g.ProtectEvaluated[h.ThisY - 1, h.ThisX - 1] == true)               //Was this FlagProtectRoute fully evaluated before?
            {
                return;
            }
            g.ProtectEvaluated[h.ThisY - 1, h.ThisX - 1] = true;
            // When the step from the last tree square to this one is a scout range move, the
            // threatener passes over squares it never stops on. Those squares are checked before
            // the landing square.
            if (ScoutRangeMove.__Global.ScoutRangeMove(h.ThisX, h.ThisY, LastX, LastY) == true)        //=========== Scout Range Move Branch ==========================================
            {
                // Both endpoints are excluded. For example, Last (5,2) and This (5,6) give rows 3
                // to 5 in column 5.
                if (h.ThisX == LastX)     //Vertically oriented Move.....Figure out which squares were passed over using the coordinates of the last route square and the route square in focus.
                {    //vertical move
                    g.StartX = h.ThisX;
                    g.EndX = h.ThisX;
                    if (h.ThisY < LastY)
                    {
                        g.StartY = (byte)(h.ThisY + 1);
                        g.EndY = (byte)(LastY - 1);
                    }
                    else
                    {
                        g.StartY = (byte)(LastY + 1);
                        g.EndY = (byte)(h.ThisY - 1);
                    }
                }
                else
                {   //horizontal move
                    g.StartY = h.ThisY;
                    g.EndY = h.ThisY;
                    if (h.ThisX < LastX)
                    {
                        g.StartX = (byte)(h.ThisX + 1);
                        g.EndX = (byte)(LastX - 1);
                    }
                    else
                    {
                        g.StartX = (byte)(LastX + 1);
                        g.EndX = (byte)(h.ThisX - 1);
                    }
                }
                // Squares are scanned in ascending order whatever the move direction, so the first
                // hit is not always the one nearest the threatener. StartX/EndX and PathX/PathY
                // live in the shared g; this works because nothing in this loop recurses into
                // CheckForFlagProtectRoutes.
                byte YLimit = (byte) (g.EndY + 1);      //Go to every square that was passed over like a "move" evaluation using the Pathing table and vital pathing statistics.
                for (g.PathY = g.StartY; g.PathY < YLimit; g.PathY++)
                {
                    byte XLimit = (byte) (g.EndX + 1);
                    for (g.PathX = g.StartX; g.PathX < XLimit; g.PathX++)
                    {
                        byte PriorCountPathingAlone = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.ThisThreatenerY - 1, g.ThisThreatenerX - 1, g.PathY - 1, g.PathX - 1].ToSquareDistance;
                        // This test differs from the landing-square test: any nonzero Access is
                        // accepted, and the penalty is added on the threatener's side with no
                        // extra 1. For example, a threatener 4 away with penalty 1 lets a
                        // protector up to 5 away intercept.
                        if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.ProtectY - 1, g.ProtectX - 1, g.PathY - 1, g.PathX - 1].Access != 0 && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.ProtectY - 1, g.ProtectX - 1, g.PathY - 1, g.PathX - 1].ToSquareDistance <= PriorCountPathingAlone + g.DistancePenalty)     //--Including blue Move Penalty.  Does this piece have access to square in focus and does it have time to get to that square with minimum pathing?
                        {
                            h.ThisX = g.PathX;          //The route leads to the passed-over square that is intercepted.
                            h.ThisY = g.PathY;
                            SetRouteInfo(ref g, ref h);
                            return;             //No point in trying other squares along the tree.
                        }
                    }
                }       //Square focus on target/threatener pathing
            }
            {               //====================================================== Mobile Move Branch, also the landing square of a Scout Range Move --------

                if ((globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.ProtectY - 1, g.ProtectX - 1, h.ThisY - 1, h.ThisX - 1].Access == globals.AccessSet.AccessContinue)        //piece must have access to flag target
                    && (h.ThisX != g.FlagTargetX || h.ThisY != g.FlagTargetY)
                     && (h.ThisX != g.ThisThreatenerX || h.ThisY != g.ThisThreatenerY))     //-- FlagProtectRoute can't be at flag threatener because flag protect route piece isn't supposed to be *hostile* towards the FlagThreatener. 
                {
                    // For example, with the protector 3 away and the threatener 2 away: penalty 0
                    // gives 3 <= 3 and intercepts; penalty 1 gives 4 > 3 and does not.
                    byte PriorThreatPathingAlone = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.ProtectY - 1, g.ProtectX - 1, h.ThisY - 1, h.ThisX - 1].ToSquareDistance;
                    byte FlagThreatPathingAlone = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.ThisThreatenerY - 1, g.ThisThreatenerX - 1, h.ThisY - 1, h.ThisX - 1].ToSquareDistance;
                    if (PriorThreatPathingAlone + g.DistancePenalty <= FlagThreatPathingAlone + 1)       //piece must have ample time to get there prior to flag threat moving, or simultaneously because the opponent is blue in which case it must also include 1 to account for a ply delay.
                    {
                        SetRouteInfo(ref g, ref h);
                        return;         //No need to check other squares on the FlagTarget pathing tree.
                    }
                }           //if piece can do it in time
                // Sibling branches in the caller's loop keep searching after an intercept, so one
                // threat and piece pair can mark several intercept squares.
                byte NextSquareCount = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.ThisThreatenerY - 1, g.ThisThreatenerX - 1, h.ThisY - 1, h.ThisX - 1].FlagThreatNextSquares;
                for (byte PathTreeNode = 1; PathTreeNode < NextSquareCount + 1; PathTreeNode++)     //-- if if we aren't at the found coordinate know and there's another square on the path line to stand on and the threatener can possibly use this route.  Its the NEXT square that leads away from this square and towards the target.
                {
                    CheckForFlagProtectRoutes(ref g, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.ThisThreatenerY - 1, g.ThisThreatenerX - 1, h.ThisY - 1, h.ThisX - 1].FlagThreatNextSquare[PathTreeNode - 1].RouteSquareX, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.ThisThreatenerY - 1, g.ThisThreatenerX - 1, h.ThisY - 1, h.ThisX - 1].FlagThreatNextSquare[PathTreeNode - 1].RouteSquareY, h.ThisX, h.ThisY);
                }

            }           //Mobile Move, after the ScoutRange Move's passed-over squares.
        }       //Routine

        /// <summary>
        /// A later threat intercepted by the same protector overwrites the threatener ID and values
        /// stored on the protector's square.
        /// </summary>
        static void SetRouteInfo(ref SearchForAIFlagProtectRoutesGlobals g, ref SquareInFocus h)
        {
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreat[g.FlagThreatIndex - 1].ThreatIntercepted = true;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[g.ProtectY - 1, g.ProtectX - 1].FlagProtectRoute = true;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[g.ProtectY - 1, g.ProtectX - 1].FlagProtectThreatenerPieceID = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreat[g.FlagThreatIndex - 1].ThreatenerPieceID;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[g.ProtectY - 1, g.ProtectX - 1].FlagProtectValue = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreat[g.FlagThreatIndex - 1].ThreatInterceptValue;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[g.ProtectY - 1, g.ProtectX - 1].FlagProtectValueNeg = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreat[g.FlagThreatIndex - 1].ThreatInterceptValueNeg;
            // The intercept square is passed as both this and next square, so it lists itself as
            // its own first next square.
            CheckFlagProtectNextSquare(ref g, ref h, g.ProtectX, g.ProtectY, h.ThisX, h.ThisY, h.ThisX, h.ThisY);
        }       //Routine

        /// <summary>
        /// Records NextX, NextY as a next step on the piece's route at ThisX, ThisY, then walks
        /// back through PriorSquare toward the piece. Counts are only ever added to, so they
        /// accumulate across threats and pieces.
        /// </summary>
        static void CheckFlagProtectNextSquare(ref SearchForAIFlagProtectRoutesGlobals g, ref SquareInFocus h, byte PieceX, byte PieceY, byte ThisX, byte ThisY, byte NextX, byte NextY)
        {
            // At most 3 next squares are kept per route square; any further ones are dropped.
            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].FlagProtectNextSquares == 3)
            {
                return;
            }
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].FlagProtectNextSquares += 1;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].FlagProtectNextSquare[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].FlagProtectNextSquares - 1].RouteSquareX = NextX;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].FlagProtectNextSquare[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].FlagProtectNextSquares - 1].RouteSquareY = NextY;
            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].FlagProtectNextSquares == 1)      //If this is the first instance of the variable being added, then try to work  here until it doesn't work any more.  Although the "NextSquare" is set every instance, it doesn't try the "NextSquare" until the first time.
            {
                // Expanding only on the first add means each route square's predecessors are
                // walked once, which is what ends the recursion.
                byte PriorSquareLimit = (byte) (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].PriorSquares + 1);
                for (byte PriorSquareIndex = 1; PriorSquareIndex < PriorSquareLimit; PriorSquareIndex++)     //Search each square from the last square.
                {
                    CheckFlagProtectNextSquare(ref g, ref h, PieceX, PieceY, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].PriorSquare[PriorSquareIndex - 1].RouteSquareX, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[PieceY - 1, PieceX - 1, ThisY - 1, ThisX - 1].PriorSquare[PriorSquareIndex - 1].RouteSquareY, ThisX, ThisY);
                }       //End For
            }
        }           //Routine

        /// <summary>
        /// State shared by reference through every recursion level of one search call.
        /// ProtectEvaluated is a reference array, so it is shared either way.
        /// </summary>
        private struct SearchForAIFlagProtectRoutesGlobals
        {
            public byte FlagThreatIndex;
            public byte ProtectY;
            public byte ProtectX;
            public bool[,] ProtectEvaluated;
            public byte StartX;
            public byte EndX;
            public byte StartY;
            public byte EndY;
            public byte PathY;
            public byte PathX;
            public byte ThisThreatenerY;
            public byte ThisThreatenerX;
            public byte DistancePenalty;
            public byte FlagTargetX;
            public byte FlagTargetY;
        }

        /// <summary>
        /// The square of one recursion level. It is kept per call so a deeper call cannot change
        /// it.
        /// </summary>
        private struct SquareInFocus
        {
            public byte ThisX;
            public byte ThisY;
        }

    }
}
