/*
 * Picks, for one mobile piece, the single hostile target it should pursue and records that pursuit
 * in the current ply's node. The entry routine scans every board square for a target that the
 * piece can reach and is expected to beat, and that is worth the risk of revealing the piece. It
 * scores each candidate with CalcPursuitInterceptPriority and keeps the best. It writes the
 * winner's data onto the piece's own SquareRoutesInfo entry, then has CheckMobileThreatNextSquares
 * walk the PriorSquare links from the target back toward the piece, filling the
 * MobileThreatNextSquare lists. Only the piece's rank and coordinates are shared between the
 * routines, through the struct passed by ref.
 */
using System;
using System.Linq;

namespace SearchForAIMobileThreatRoutes
{
    public static class __Global
    {
        public static void SearchForAIMobileThreatRoutes(int PieceRank, int PieceID, int PieceX, int PieceY, int PieceValue, globals.PerceivedSet PiecePerceivedState)
        {
            SearchForAIMobileThreatRoutesGlobals  g=new SearchForAIMobileThreatRoutesGlobals();
            g.PieceRank = PieceRank;
            g.PieceY = PieceY;
            g.PieceX = PieceX;
            // Returning here leaves SquareRoutesInfo and the SquareToSquares next-square lists
            // untouched for this piece.
            if (g.PieceRank == 10)
            {                           //--Could be End Scene rank bomb or flag.  Neither type has MobileThreat property.
                return;
            }
            // These starting values are only written to the node when FoundPursuitPath becomes
            // true, and by then every one of them has been replaced by a real candidate's data.
            bool FoundPursuitPath = false;
            byte FoundPursuitTargetX = 0;
            byte FoundPursuitTargetY = 0;
            double BestScore = 0;
            int FoundPursuitTargetPieceID = 0;
            byte FoundPursuitTargetPieceFreeRange = 255;
            int FoundPursuitValue = -5000;
            int FoundPursuitValueNeg = -5000;
            byte PursuitYLimit = 10 + 1;
            for (byte PursuitY = 1; PursuitY < PursuitYLimit; PursuitY++)     //Look for all hostile pieces with measurable weakness (less than or equal 6th ranking) on board or during delay it could become weaker.
            {
                byte PursuitXLimit = 10 + 1;
                for (byte PursuitX = 1; PursuitX < PursuitXLimit; PursuitX++)
                {
                    // The conditions short-circuit in order, so AttackerWins_Check runs only for
                    // squares that pass the SquareID and Access tests. The final clause applies
                    // the reveal-risk check only while this piece's rank is not PerceivedKnown.
                    // NodeSquareInfo is indexed with the raw 1..10 coordinates, while
                    // SquareToSquares is indexed with coordinate minus one.
                    if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PursuitY,PursuitX].SquareID == 2 
                            && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,PursuitY - 1,PursuitX - 1].Access != 0 
                            && AttackerWins_Check(ref g, PursuitX, PursuitY) == true 
                            && !(PiecePerceivedState != globals.PerceivedSet.PerceivedKnown 
                            && PieceValue * globals.__Global.AIRevealRankLostValueFactor[g.PieceRank - 1] * globals.__Global.AIPieceAggressionFactor[(int)globals.__Global.GameSettings.AggressionLevel] > globals.__Global.ScannerResults.MobilePieceValue[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PursuitY,PursuitX].PerceivedRank - 1,1]))      //Skip the target if revealing this piece's rank risks more than the target is worth.
                    {
                        //Valid Threat
                        byte TargetPieceID = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PursuitY,PursuitX].PieceID;
                        byte TargetPieceX = PursuitX;
                        byte TargetPieceY = PursuitY;
                        // The distance is used directly as a table index below: the factor at
                        // distance-1 prices the intercept at the actual distance. The negative
                        // value uses the factor one step farther out, at index distance.
                        byte TargetPieceDistance = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,PursuitY - 1,PursuitX - 1].ToSquareDistance;
                        int TargetPieceValue = globals.__Global.ScannerResults.MobilePieceValue[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PursuitY,PursuitX].PerceivedRank - 1,1];
                        byte TargetPieceFreeRange = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PursuitY,PursuitX].FreeRange;
                        // Only the score decides which target is chosen. The two intercept values
                        // are carried along and stored only for the winning target.
                        double ThisScore = CalcPursuitInterceptPriority(ref g,TargetPieceValue, TargetPieceDistance, TargetPieceFreeRange);
                        int ThreatInterceptValue = (int) (TargetPieceValue * globals.__Global.MobileThreatRouteFactor[TargetPieceDistance - 1]);
                        int ThreatInterceptValueNeg = - (int) (TargetPieceValue * globals.__Global.MobileThreatRouteFactor[TargetPieceDistance + 1 - 1]);
                        // The comparison is strict, so a candidate scoring exactly 0 is never
                        // chosen. On a tie, the square found first in the scan is kept, which is
                        // the lower Y and then the lower X.
                        if (ThisScore > BestScore)
                        {       //if its the best found found so far
                            FoundPursuitPath = true;
                            BestScore = ThisScore;
                            FoundPursuitTargetPieceID = TargetPieceID;
                            FoundPursuitTargetPieceFreeRange = TargetPieceFreeRange;
                            FoundPursuitTargetX = TargetPieceX;
                            FoundPursuitTargetY = TargetPieceY;
                            FoundPursuitValue = ThreatInterceptValue;
                            FoundPursuitValueNeg = ThreatInterceptValueNeg;
                        }       //if ThisScore
                    }       //If squareID
                }           //for PursuitX
            }           //For PursuitY
            if (FoundPursuitPath == true)
            {
                // All pursuit data goes onto the pursuing piece's own square, not the target's
                // square.
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[g.PieceY - 1,g.PieceX - 1].MobileThreatRoute = true;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[g.PieceY - 1,g.PieceX - 1].MobileThreatTargetPieceID = (byte)FoundPursuitTargetPieceID;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[g.PieceY - 1,g.PieceX - 1].MobileThreatTargetX = FoundPursuitTargetX;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[g.PieceY - 1,g.PieceX - 1].MobileThreatTargetY = FoundPursuitTargetY;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[g.PieceY - 1,g.PieceX - 1].MobileThreatTargetFreeRange = FoundPursuitTargetPieceFreeRange;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[g.PieceY - 1,g.PieceX - 1].MobileThreatValue = FoundPursuitValue;
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[g.PieceY - 1,g.PieceX - 1].MobileThreatValueNeg = FoundPursuitValueNeg;
                // The walk starts at the target with Next equal to the target, so the target
                // square's own next-square list begins with itself.
                CheckMobileThreatNextSquares(ref g,FoundPursuitTargetX, FoundPursuitTargetY, FoundPursuitTargetX, FoundPursuitTargetY);
            }
        }           //Routine

        /// <summary>
        /// Returns true only for a predicted MoveResultWinAttack, so a predicted draw or loss
        /// rejects the target. The two special cases force a loss without consulting
        /// MobilePieceAttackResult.
        /// </summary>
        static bool AttackerWins_Check(ref SearchForAIMobileThreatRoutesGlobals g,byte TargetX, byte TargetY)
        {
            globals.MoveResultSet LocalMoveResult;
            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[TargetY,TargetX].PerceivedRank == 9)         //Known rank is Scout
            {
                LocalMoveResult = globals.MoveResultSet.MoveResultLoseAttack;
            }
            else if (g.PieceRank == 1 && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[TargetY,TargetX].PerceivedRank == 10)     //Know rank is End Scene Rank Bomb
            {
                LocalMoveResult = globals.MoveResultSet.MoveResultLoseAttack;
            }
            else
            {
                // The target's perceived rank and perceived state are used here, not its true
                // values.
                LocalMoveResult = MobilePieceAttackResult. __Global. MobilePieceAttackResult((byte)g.PieceRank, (byte)globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[TargetY,TargetX].PerceivedRank, 1, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[TargetY,TargetX].PerceivedState);
            }
            return LocalMoveResult == globals.MoveResultSet.MoveResultWinAttack;
        }           //Function

        /// <summary>
        /// Each factor lies in 0..1 for non-negative inputs, and the weights are 1, 2 and 3, so the
        /// top score is 6. Example: value 500, distance 3 and free range 2 give 0.5 + 0.7*2 + 0.8*3
        /// = 4.3. Any distance or free range of 10 or more adds nothing.
        /// </summary>
        static double CalcPursuitInterceptPriority(ref SearchForAIMobileThreatRoutesGlobals g, int PursuitPieceValue, byte PursuitPieceDistance, byte PursuitPieceFreeRange)
        {
            //--Returns a weighted score from target value, pursuit distance and free range.
            double ValueMemoryFactor = (double) Math.Min(PursuitPieceValue, 1000) / (double) 1000;     // 1 being highest value, towards 0 being lowest value.
            double DistanceMemoryFactor = (double) (10 - Math.Min((int)PursuitPieceDistance, 10)) / (double) 10;     // 1 being closest, becomes 0 being farthest.
            double FreeRangeMemoryFactor = (double) (10 - Math.Min((int)PursuitPieceFreeRange, 10)) / (double) 10;    // 1 being least free range, becomes 0 being most.
            double ReturnValue = ValueMemoryFactor * 1 + DistanceMemoryFactor * 2 + FreeRangeMemoryFactor * 3;
            return ReturnValue;
        }     //Function

        /// <summary>
        /// Records NextX/NextY as a step toward the target in ThisX/ThisY's MobileThreatNextSquare
        /// list. All lists are keyed by the pursuing piece's square.
        /// </summary>
        static void CheckMobileThreatNextSquares(ref SearchForAIMobileThreatRoutesGlobals g, byte ThisX, byte ThisY, byte NextX, byte NextY)
        {
            // Each square keeps at most three next squares. Any further links reaching a full
            // square are dropped, and the walk does not continue through it.
            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,ThisY - 1,ThisX - 1].MobileThreatNextSquares == 3)
            {
                return;
            }
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,ThisY - 1,ThisX - 1].MobileThreatNextSquares += 1;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,ThisY - 1,ThisX - 1].MobileThreatNextSquare[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,ThisY - 1,ThisX - 1].MobileThreatNextSquares - 1].RouteSquareX = NextX;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,ThisY - 1,ThisX - 1].MobileThreatNextSquare[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,ThisY - 1,ThisX - 1].MobileThreatNextSquares - 1].RouteSquareY = NextY;
            // Only the first visit to a square expands its PriorSquares. A later visit only
            // appends one more next square, so each square's predecessors are walked once per call
            // tree, which keeps the recursion from looping.
            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,ThisY - 1,ThisX - 1].MobileThreatNextSquares == 1)      //If this is the first instance of the variable being added, then try to work  here until it doesn't work any more.  Although the "NextSquare" is set every instance, it doesn't try the "NextSquare" until the first time.
            {
                byte PriorSquareLimit = (byte) (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,ThisY - 1,ThisX - 1].PriorSquares + 1);
                for (byte PriorSquareIndex = 1; PriorSquareIndex < PriorSquareLimit; PriorSquareIndex++)     //Search each square from the last square.
                {
                    // The square just left becomes the Next of each prior square, so the links
                    // point from the piece's side toward the target.
                    CheckMobileThreatNextSquares(ref g, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,ThisY - 1,ThisX - 1].PriorSquare[PriorSquareIndex - 1].RouteSquareX, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[g.PieceY - 1,g.PieceX - 1,ThisY - 1,ThisX - 1].PriorSquare[PriorSquareIndex - 1].RouteSquareY, ThisX, ThisY);
                }       //End For
            }
        }       //Routine

        /// <summary>
        /// Set once by the entry routine and only read by the helpers.
        /// </summary>
        private struct SearchForAIMobileThreatRoutesGlobals
        {
            public int PieceRank;
            public int PieceY;
            public int PieceX;
        }
    }
}
