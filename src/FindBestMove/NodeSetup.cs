/*
 * Builds one search node per ply. InitializeVariables advances the shared ply counter and copies
 * the board above into this ply's node; at ply 1 that is the game's board. It then applies the
 * parent move's result through PlayParentMove and resets the node's search values. SetAdjacencies
 * appends candidate moves with both squares' state, adjacent strength and loss risk, reading the
 * board and the AdjacentPiecesAt cache at CurrentPly - 1, so InitializeVariables must run for a
 * ply before moves are added to it. AttackResults then fills each stored move's piece value.
 */
using System;
using globals;
using defaultrecords;

namespace FindBestMove
{
    public static partial class __Global
    {
        // Sets up the node: steps the ply on, gives the ply its board (the parent's move played on it) and the node's start values
        private static void InitializeVariables(ref NodeState Node)
        {
            byte X, Y, i;
            // The counter moves on first, so Ply names this node: at ply 3, Board is
            // InprogressNode[2] and FromBoard is InprogressNode[1].
            globals.__Global.InprogressMove.CurrentPly = (byte)(globals.__Global.InprogressMove.CurrentPly + 1);
            byte Ply = globals.__Global.InprogressMove.CurrentPly;
            globals.SquareInfoRecord[,] Board = globals.__Global.InprogressNode[Ply - 1].NodeSquareInfo;
            // Ply 1 is the root, so it starts from the game's own board and has no parent move to
            // play.
            globals.SquareInfoRecord[,] FromBoard = Ply == 1 ? globals.__Global.InprogressGame.GameSquareInfo : globals.__Global.InprogressNode[Ply - 2].NodeSquareInfo;

            // All 144 records, indices 0 to 11 both ways, are copied before the parent move is
            // applied, so the move lands on this ply's copy and not on the board above.
            for (Y = 0; Y <= 11; Y += 1)
            {
                for (X = 0; X <= 11; X += 1)
                {
                    defaultrecords.__Global.AssignSquareInfoRecord(FromBoard[Y, X], ref Board[Y, X]);
                }
            }

            if (Ply > 1)
            {
                PlayParentMove(ref Node, Board, Ply);
            }

            Node.OSide = otherside.__Global.OtherSide(Node.MoverSide);
            Node.NodeMoveCount = 0;
            for (i = 1; i <= 100; i += 1)
            {
                // The sort order starts as the identity: entry k holds move number k + 1, for up
                // to 100 moves.
                Node.SortedMovesIndex[i - 1] = i;
            }

            Node.ThisNodeBestRating = -5000;
            // Index 0 lies outside the 1-based move numbers set just above.
            Node.ThisNodeBestIndex = 0;
            Node.ThisNodeBestLastMove = 0;
            Node.ThisMoveChildNodeBestRating = -5000;
            Node.Prune = false;
            Node.AtLeastOneMoveFound = false;
        }

        /// <summary>
        /// Works from the from-square record kept on the node (ParentFromSquare), not from the
        /// board's From square. Results other than the four handled change neither square.
        /// </summary>
        private static void PlayParentMove(ref NodeState Node, globals.SquareInfoRecord[,] Board, byte Ply)
        {
            globals.SquareInfoRecord From = Board[Node.ParentFromY, Node.ParentFromX];
            globals.SquareInfoRecord To = Board[Node.ParentToY, Node.ParentToX];
            // The game move the parent made: CurrentMove at ply 2, one more for each deeper ply.
            // With CurrentMove 20, ply 2 gives 20 and ply 4 gives 22.
            int MoveNumber = globals.__Global.InprogressGame.CurrentMove + Ply - 2;

            switch (Node.ParentMoveResult)
            {
                case globals.MoveResultSet.MoveResultToVacantSquare:
                case globals.MoveResultSet.MoveResultWinAttack:
                    // The mover takes the target square, overwriting the defender on a win. Its
                    // move count goes up by one, and a first move also sets FirstMove.
                    defaultrecords.__Global.AssignSquareInfoRecord(Node.ParentFromSquare, ref To);
                    To.MoveCount = Node.ParentFromSquare.MoveCount + 1;
                    if (To.MoveCount == 1)
                    {
                        To.FirstMove = MoveNumber;
                    }

                    To.LastMove = MoveNumber;
                    // A move onto a vacant square stays hidden unless it was a scout move.
                    if (Node.ParentMoveResult == globals.MoveResultSet.MoveResultWinAttack || Node.ParentScoutMove)
                    {
                        RevealNodePiece(To);
                    }

                    ClearNodeSquare(From);
                    break;
                case globals.MoveResultSet.MoveResultLoseAttack:
                    // The defender keeps its square but is revealed; only the attacker's square
                    // empties.
                    RevealNodePiece(To);
                    ClearNodeSquare(From);
                    break;
                case globals.MoveResultSet.MoveResultDrawAttack:
                    ClearNodeSquare(From);
                    ClearNodeSquare(To);
                    break;
            }
        }

        // Note: A piece that won or lost an attack, or made a scout move, is known to the other side from then on
        private static void RevealNodePiece(globals.SquareInfoRecord Square)
        {
            // Only where SquareID is 1 does the perceived rank take the actual rank; the known
            // state is set on any square.
            if (Square.SquareID == 1)
            {
                Square.PerceivedRank = Square.ActualRank;
            }

            Square.PerceivedState = globals.PerceivedSet.PerceivedKnown;
        }

        private static void ClearNodeSquare(globals.SquareInfoRecord Square)
        {
            Square.SquareID = 3;
            Square.PieceID = 0;
            Square.ActualRank = 0;
            Square.PerceivedRank = 0;
            Square.PerceivedState = globals.PerceivedSet.PerceivedNone;
            Square.GuessMove = 0;
            Square.MoveCount = 0;
            Square.LastMove = 0;
        }

        // Adds one move of the mover's piece to the node, with what the later steps read of both squares
        private static void SetAdjacencies(ref NodeState Node, byte FromX, byte FromY, byte ToX, byte ToY, byte MoverPieceRank, bool ScoutMove)
        {
            // Once the list is full, further moves are dropped without notice, so this method
            // never takes NodeMoveCount past Move.Length.
            if (Node.NodeMoveCount == Node.Move.Length)
            {
                return;
            }

            globals.SquareInfoRecord[,] Board = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo;
            globals.SquareInfoRecord From = Board[FromY, FromX];
            globals.SquareInfoRecord To = Board[ToY, ToX];
            globals.MoveRecord ThisMove = defaultrecords.__Global.GetDefaultMoveRecord();

            ThisMove.MCFromX = FromX;
            ThisMove.MCFromY = FromY;
            ThisMove.MCToX = ToX;
            ThisMove.MCToY = ToY;
            ThisMove.MCScoutMove = ScoutMove;
            ThisMove.MCFromPieceID = From.PieceID;
            ThisMove.MCFromActualRank = From.ActualRank;
            // The rank to use comes from the caller and can differ from the actual rank stored
            // beside it.
            ThisMove.MCFromPieceRankToUse = MoverPieceRank;
            ThisMove.MCFromSquareID = From.SquareID;
            ThisMove.MCFromPerceivedState = From.PerceivedState;
            ThisMove.MCFromMoveCount = From.MoveCount;
            ThisMove.MCFromFirstMove = From.FirstMove;
            ThisMove.MCFromLastMove = From.LastMove;
            ThisMove.MCToPieceID = To.PieceID;
            ThisMove.MCToSquareID = To.SquareID;
            ThisMove.MCToPerceivedRank = To.PerceivedRank;
            ThisMove.MCToPerceivedState = To.PerceivedState;
            ThisMove.MCToMoveCount = To.MoveCount;

            // Both sides are read at both squares. The mover's neighbours serve as protectors and
            // the other side's as threateners in the risk checks below.
            ThisMove.MCFromStrAdjacentMoverPiece = AdjacentPiecesAt(FromX, FromY, Node.MoverSide);
            ThisMove.MCFromStrAdjacentDefenderPiece = AdjacentPiecesAt(FromX, FromY, Node.OSide);
            ThisMove.MCToStrAdjacentMoverPiece = AdjacentPiecesAt(ToX, ToY, Node.MoverSide);
            ThisMove.MCToStrAdjacentDefenderPiece = AdjacentPiecesAt(ToX, ToY, Node.OSide);
            ThisMove.MCFromRiskToLose = RiskToLoseAt(FromX, FromY, MoverPieceRank, Node.MoverSide, From.PerceivedState, ThisMove.MCFromStrAdjacentMoverPiece, ThisMove.MCFromStrAdjacentDefenderPiece);
            // Both risk checks use the from square's perceived state, because the piece carries
            // that state onto the target square.
            ThisMove.MCToRiskToLose = RiskToLoseAt(ToX, ToY, MoverPieceRank, Node.MoverSide, From.PerceivedState, ThisMove.MCToStrAdjacentMoverPiece, ThisMove.MCToStrAdjacentDefenderPiece);

            // The count goes up before the store, so the new move lands at index NodeMoveCount -
            // 1.
            Node.NodeMoveCount = (byte)(Node.NodeMoveCount + 1);
            Node.Move[Node.NodeMoveCount - 1] = ThisMove;
        }

        // Note: The strongest adjacent pieces of one side, found once per square and ply
        private static globals.AdjacentPiecesRecord AdjacentPiecesAt(byte X, byte Y, byte Side)
        {
            globals.InprogressNodeRecord ThisNode = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1];
            // X and Y are 1-based here. The first call for a square scans both sides 1 and 2, and
            // later calls for either side read the stored result from slot Side - 1.
            if (!ThisNode.AdjacentPiecesFound[Y - 1, X - 1])
            {
                ThisNode.AdjacentPieces[Y - 1, X - 1, 0] = AdjacentStrongestPiecesInfoAsSeenByAI.__Global.AdjacentStrongestPiecesInfoAsSeenByAI(X, Y, 1);
                ThisNode.AdjacentPieces[Y - 1, X - 1, 1] = AdjacentStrongestPiecesInfoAsSeenByAI.__Global.AdjacentStrongestPiecesInfoAsSeenByAI(X, Y, 2);
                ThisNode.AdjacentPiecesFound[Y - 1, X - 1] = true;
            }

            return ThisNode.AdjacentPieces[Y - 1, X - 1, Side - 1];
        }

        private static globals.AdjacentRiskRecord RiskToLoseAt(byte X, byte Y, byte PieceRank, byte PieceSide, globals.PerceivedSet PiecePerceivedState, globals.AdjacentPiecesRecord Protector, globals.AdjacentPiecesRecord Threatener)
        {
            globals.AdjacentRiskRecord Risk = RiskToLoseToKnownOrGuessedAdjacentPiece.__Global.RiskToLoseToKnownOrGuessedAdjacentPiece(PieceRank, PieceSide, PiecePerceivedState, Protector, Threatener);
            // Only the scout check's RiskStrongerMobileAttacked is merged, and only to switch it
            // on.
            if (RiskToLoseToScout.__Global.RiskToLoseToScout(X, Y, PieceRank, PieceSide).RiskStrongerMobileAttacked)
            {
                Risk.RiskStrongerMobileAttacked = true;
            }

            return Risk;
        }

        // Fills what the move results and ratings read of the mover: its piece value
        private static void AttackResults(ref NodeState Node)
        {
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                // A value already set is kept; zero means none yet. The table is read by rank less
                // one and side less one.
                if (Node.Move[i - 1].MCFromPieceValue == 0)
                {
                    Node.Move[i - 1].MCFromPieceValue = globals.__Global.ScannerResults.MobilePieceValue[Node.Move[i - 1].MCFromPieceRankToUse - 1, Node.MoverSide - 1];
                }

                // Every stored move is counted, whether or not its value was filled here.
                globals.__Global.InprogressMove.DebugMovesEvaluated = globals.__Global.InprogressMove.DebugMovesEvaluated + 1;
            }
        }
    }
}
