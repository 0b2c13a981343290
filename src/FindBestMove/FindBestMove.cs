using System;
using globals;
using defaultrecords;

namespace FindBestMove
{
    public static partial class __Global
    {
        /// <summary>
        /// Searches one ply for MoverSide (1 is the AI, 2 the opponent) and returns this node's
        /// best sequence rating from the mover's view. Each move scores its net rating minus the
        /// child's best, so signs alternate down the line. Every exit after InitializeVariables
        /// decrements CurrentPly.
        /// </summary>
        public static int FindBestMove(byte MoverSide, int ParentNodeBestRating, byte ParentMoveNumber, byte ParentFromX, byte ParentFromY, byte ParentToX, byte ParentToY, globals.MoveResultSet ParentMoveResult, bool ParentScoutMove, int ParentMoveNetRating, globals.SquareInfoRecord ParentFromSquare)
        {
            var Node = default(NodeState);
            Node.MoverSide = MoverSide;
            Node.ParentMoveResult = ParentMoveResult;
            Node.ParentToY = ParentToY;
            Node.ParentToX = ParentToX;
            Node.ParentFromSquare = ParentFromSquare;
            Node.ParentScoutMove = ParentScoutMove;
            Node.ParentFromY = ParentFromY;
            Node.ParentFromX = ParentFromX;
            Node.ParentNodeBestRating = ParentNodeBestRating;
            Node.ParentMoveNetRating = ParentMoveNetRating;
            // Each call has its own move arrays, so a child's list never overwrites its parent's.
            // The 100 slots cap the moves one node can hold.
            Node.Move = new globals.MoveRecord[100];
            Node.SortedMovesIndex = new byte[100];

            int FindBestMoveRet = -5000;

            // The opponent's last move ended on the AI flag. Returning -5000 makes the parent rate
            // that move at its net rating plus 5000. This exit comes before InitializeVariables
            // and leaves CurrentPly unchanged.
            if (Node.MoverSide == 1 && Node.ParentToX == globals.__Global.InprogressGame.AIFlagX && Node.ParentToY == globals.__Global.InprogressGame.AIFlagY)
            {
                return FindBestMoveRet;
            }

            InitializeVariables(ref Node);

            // Runs before move generation so that the pieces it marks are already read as rank 9
            // route threateners.
            if (globals.__Global.InprogressMove.CurrentPly == 1)
            {
                ScoutRangeAttacks(ref Node);
            }

            FindRoutes.__Global.FindRoutes(Node.MoverSide);

            AdjacentPieces(ref Node);

            // Gives the opponent a fallback move when its guessed pieces produced none, so the
            // line can still be searched.
            if (Node.MoverSide == 2)
            {
                NoFreeSquareMobileMoves(ref Node);
                NullifyMobileThreatRating(ref Node);
            }

            // With no moves, the root sets AIResigns, and a deeper node returns -5000 to its
            // parent.
            if (Node.NodeMoveCount == 0)
            {
                if (globals.__Global.InprogressMove.CurrentPly == 1)
                {
                    globals.__Global.InprogressMove.AIResigns = true;
                }

                globals.__Global.InprogressMove.CurrentPly = (byte)(globals.__Global.InprogressMove.CurrentPly - 1);
                return FindBestMoveRet;
            }

            // Must run before the rating steps, so a lone movable piece carries the value 5000 in
            // every rating that reads MCFromPieceValue.
            if (Node.MoverSide == 1)
            {
                SoleMovablePieceValue(ref Node);
            }

            // Order matters here. SetToPieceValues must precede SetMoveResults, which passes the
            // target value on for unknown unmoved targets. Trap marking reads the results, and
            // TrappedPieceAttack must rewrite results before AttackRating reads them.
            AttackResults(ref Node);
            SetToPieceValues(ref Node);
            SetMoveResults(ref Node);
            MarkTrappedPieces(ref Node);
            TrappedPieceAttack(ref Node);
            AttackRating(ref Node);

            if (Node.MoverSide == 1)
            {
                RevealPieceRankAttackRating(ref Node);
            }

            // All threat and protect ratings must be set before PlayToWinBlockOppThreats, which
            // may zero them.
            FlagThreatRating(ref Node);
            BombThreatRating(ref Node);

            if (Node.MoverSide == 1)
            {
                MobileThreatRating(ref Node);

                // At beginner skill the protect ratings are skipped and stay 0.
                if ((int)globals.__Global.GameSettings.SkillLevelState != (int)globals.SkillLevelSet.SkillLevelBeginner)
                {
                    FlagProtectRating(ref Node);
                    BombProtectRating(ref Node);
                }
            }

            PlayToWinBlockOppThreats(ref Node);

            if (Node.MoverSide == 1)
            {
                RevealMoverPenaltyRating(ref Node);
                AdjacencyUUsRiskRating(ref Node);
                AdjacencyGPRiskRating(ref Node);
                if (globals.__Global.InprogressMove.CurrentPly == 1)
                {
                    AdjacencyNoRevealProtectorRating(ref Node);
                }

                // Only at the deepest ply, where no reply is searched, is ending next to a known
                // stronger piece charged directly.
                if (globals.__Global.InprogressMove.CurrentPly == globals.__Global.InprogressGame.TimeLimitSearchPlies)
                {
                    AdjacencyKnownStrongerLastPlyRating(ref Node);
                }

                MoveDirectionRating(ref Node);
            }

            // Root moves use the free-range version. Deeper plies use the flee version, which
            // needs the parent's destination.
            if (globals.__Global.InprogressMove.CurrentPly == 1)
            {
                AdjacencyKnownStrongerFreeRangeRating(ref Node);
            }
            else
            {
                AdjacencyKnownStrongerFleeRating(ref Node);
            }

            // Every rating component must be set before this sum; the steps after it only exclude
            // or order moves.
            NetAndContingentRatings(ref Node);

            // Rule-breaking moves are removed only at the root, for the move actually played.
            if (globals.__Global.InprogressMove.CurrentPly == 1)
            {
                ExcludedOrPruneRiskyNoGoes(ref Node);
            }

            // At the last ply every move is rated without recursion, so nothing is excluded there.
            if (globals.__Global.InprogressMove.CurrentPly < globals.__Global.InprogressGame.TimeLimitSearchPlies)
            {
                ExcludeScoutMoves(ref Node);
            }

            if (Node.MoverSide == 2 && globals.__Global.InprogressMove.CurrentPly < globals.__Global.InprogressGame.TimeLimitSearchPlies)
            {
                ExcludeNeutralOppMoves(ref Node);
            }

            // Sorting is skipped at the last ply, where SearchMoves neither recurses nor prunes.
            if (globals.__Global.InprogressMove.CurrentPly != globals.__Global.InprogressGame.TimeLimitSearchPlies)
            {
                SetMoveSortValues(ref Node);
                SortMoves(ref Node);
            }

            SearchMoves(ref Node);

            globals.__Global.InprogressMove.CurrentPly = (byte)(globals.__Global.InprogressMove.CurrentPly - 1);
            FindBestMoveRet = Node.ThisNodeBestRating;
            return FindBestMoveRet;
        }

        // The procedures are listed more-or-less here in order of execution within a single call of FindBestMove.

        private static void ScoutRangeAttacks(ref NodeState Node)
        {
            // Root only. Unknown opponent pieces in rows 1–4 that have moved and that
            // ScoutRangeMove finds can reach the AI flag are set to rank 9 route threateners, with
            // the guess dated to this move.
            if ((int)globals.__Global.GameSettings.ScoutRangeAttacksState == (int)globals.ScoutRangeAttacksSet.ScoutRangeAttacksDisabled)
            {
                return;
            }

            byte PossibleThreatY, PossibleThreatX;

            for (PossibleThreatY = 1; PossibleThreatY <= 4; PossibleThreatY += 1)
            {
                for (PossibleThreatX = 1; PossibleThreatX <= 10; PossibleThreatX += 1)
                {
                    if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PossibleThreatY, PossibleThreatX].SquareID == 2 && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PossibleThreatY, PossibleThreatX].PerceivedState != globals.PerceivedSet.PerceivedKnown && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PossibleThreatY, PossibleThreatX].MoveCount != 0 && ScoutRangeMove.__Global.ScoutRangeMove(PossibleThreatX, PossibleThreatY, globals.__Global.InprogressGame.AIFlagX, globals.__Global.InprogressGame.AIFlagY))
                    {
                        globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PossibleThreatY, PossibleThreatX].PerceivedRank = 9;
                        globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PossibleThreatY, PossibleThreatX].PerceivedState = globals.PerceivedSet.PerceivedRouteThreatener;
                        globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PossibleThreatY, PossibleThreatX].GuessMove = globals.__Global.InprogressGame.CurrentMove;
                    }
                }
            }
        }

        /// <summary>
        /// Generates candidate moves for MoverSide through SetAdjacencies. The AI moves by actual
        /// rank and the opponent by the AI's guessed rank. Ranks outside 1–10 generate no moves.
        /// Neighbour lookups reach rows and columns 0 and 11, so NodeSquareInfo needs a border
        /// there.
        /// </summary>
        private static void AdjacentPieces(ref NodeState Node)
        {
            bool ScoutRangeEnded;
            byte MoverPieceRank = 0;
            byte ScoutX, ScoutY, StartX, StartY, k, j, i;

            for (i = 1; i <= 10; i += 1)
            {
                for (j = 1; j <= 10; j += 1)
                {
                    if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[i, j].SquareID == Node.MoverSide)
                    {
                        if (Node.MoverSide == 1)
                        {
                            MoverPieceRank = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[i, j].ActualRank;
                        }
                        else if (Node.MoverSide == 2)
                        {
                            MoverPieceRank = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[i, j].PerceivedRank;
                        }

                        if (MoverPieceRank >= 1 && MoverPieceRank <= 10)
                        {
                            for (k = 1; k <= 4; k += 1)
                            {
                                StartX = (byte)(j + globals.__Global.GameBoard.StandardOrder[k - 1].DimensionX);
                                StartY = (byte)(i + globals.__Global.GameBoard.StandardOrder[k - 1].DimensionY);
                                // SquareID 3 can be entered by either side; a piece may attack
                                // only squares of the other side.
                                switch (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[StartY, StartX].SquareID)
                                {
                                    case 1:
                                        if (Node.MoverSide == 2)
                                        {
                                            SetAdjacencies(ref Node, j, i, StartX, StartY, MoverPieceRank, false);
                                        }

                                        break;
                                    case 2:
                                        if (Node.MoverSide == 1)
                                        {
                                            SetAdjacencies(ref Node, j, i, StartX, StartY, MoverPieceRank, false);
                                        }

                                        break;
                                    case 3:
                                        SetAdjacencies(ref Node, j, i, StartX, StartY, MoverPieceRank, false);
                                        break;
                                }

                                // A rank 9 keeps going in the same direction after an empty first
                                // step.
                                if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[StartY, StartX].SquareID == 3 && MoverPieceRank == 9 && !(Node.MoverSide == 2 && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[StartY, StartX].PerceivedState == globals.PerceivedSet.PerceivedRouteThreatener))
                                {
                                    ScoutRangeEnded = false;
                                    ScoutX = StartX;
                                    ScoutY = StartY;
                                    while (!ScoutRangeEnded)
                                    {
                                        ScoutX = (byte)(ScoutX + globals.__Global.GameBoard.StandardOrder[k - 1].DimensionX);
                                        ScoutY = (byte)(ScoutY + globals.__Global.GameBoard.StandardOrder[k - 1].DimensionY);
                                        // SquareID 0 or any piece ends the slide. A range attack
                                        // on the other side needs the setting, and the mover's own
                                        // piece stops the slide without a move.
                                        switch (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[ScoutY, ScoutX].SquareID)
                                        {
                                            case 0:
                                                ScoutRangeEnded = true;
                                                break;
                                            case 1:
                                                if (Node.MoverSide == 2 && (int)globals.__Global.GameSettings.ScoutRangeAttacksState == (int)globals.ScoutRangeAttacksSet.ScoutRangeAttacksEnabled)
                                                {
                                                    SetAdjacencies(ref Node, j, i, ScoutX, ScoutY, MoverPieceRank, true);
                                                }

                                                ScoutRangeEnded = true;
                                                break;
                                            case 2:
                                                if (Node.MoverSide == 1 && (int)globals.__Global.GameSettings.ScoutRangeAttacksState == (int)globals.ScoutRangeAttacksSet.ScoutRangeAttacksEnabled)
                                                {
                                                    SetAdjacencies(ref Node, j, i, ScoutX, ScoutY, MoverPieceRank, true);
                                                }

                                                ScoutRangeEnded = true;
                                                break;
                                            case 3:
                                                SetAdjacencies(ref Node, j, i, ScoutX, ScoutY, MoverPieceRank, true);
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If every move comes from one piece, that piece is valued at 5000 in all of them, so
        /// losing it outweighs almost any gain. A second piece ID leaves values untouched, and an
        /// empty list changes nothing.
        /// </summary>
        private static void SoleMovablePieceValue(ref NodeState Node)
        {
            byte LastPieceID = 0;
            byte LastIndex = 0;
            byte i;

            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                if (LastPieceID != 0 && Node.Move[i - 1].MCFromPieceID != LastPieceID)
                {
                    return;
                }

                LastPieceID = Node.Move[i - 1].MCFromPieceID;
                LastIndex = i;
            }

            for (i = 1; i <= LastIndex; i += 1)
            {
                Node.Move[i - 1].MCFromPieceValue = 5000;
            }
        }

        /// <summary>
        /// A piece is trapped when a stronger mobile attacks its square and none of its moves
        /// reaches a square free of that risk without losing the attack. The flag array is indexed
        /// by piece ID - 1, so IDs must be 1–100.
        /// </summary>
        private static void MarkTrappedPieces(ref NodeState Node)
        {
            bool Trapped;
            byte i, j;
            var TrappedPieceFound = new bool[100];
            for (i = 1; i <= 100; i += 1)
            {
                TrappedPieceFound[i - 1] = false;
            }

            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                if (!TrappedPieceFound[Node.Move[i - 1].MCFromPieceID - 1])
                {
                    TrappedPieceFound[Node.Move[i - 1].MCFromPieceID - 1] = true;
                    if (Node.Move[i - 1].MCFromRiskToLose.RiskStrongerMobileAttacked)
                    {
                        Trapped = true;
                        // Move i is this piece's first move, so earlier moves belong to other
                        // pieces and the scan can start at i.
                        j = i;
                        while (Trapped && j <= Node.NodeMoveCount)
                        {
                            if (Node.Move[j - 1].MCFromPieceID == Node.Move[i - 1].MCFromPieceID && !Node.Move[j - 1].MCToRiskToLose.RiskStrongerMobileAttacked && Node.Move[j - 1].MCMoveResult != globals.MoveResultSet.MoveResultLoseAttack)
                            {
                                Trapped = false;
                            }

                            j = (byte)(j + 1);
                        }

                        if (Trapped)
                        {
                            for (j = i; j <= Node.NodeMoveCount; j += 1)
                            {
                                if (Node.Move[j - 1].MCFromPieceID == Node.Move[i - 1].MCFromPieceID)
                                {
                                    Node.Move[j - 1].MCTrappedPiece = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies when a trapped piece loses an attack on an unknown unmoved piece (rank 13). The
        /// AI counts such an attack as a win; the opponent's view wins only if it beats the AI
        /// piece's actual rank. Runs after MarkTrappedPieces and before AttackRating.
        /// </summary>
        private static void TrappedPieceAttack(ref NodeState Node)
        {
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                if (Node.Move[i - 1].MCTrappedPiece && Node.Move[i - 1].MCMoveResult == globals.MoveResultSet.MoveResultLoseAttack && Node.Move[i - 1].MCToPerceivedRank == 13)
                {
                    switch (Node.MoverSide)
                    {
                        case 1:
                            Node.Move[i - 1].MCMoveResult = globals.MoveResultSet.MoveResultWinAttack;
                            Node.Move[i - 1].MCTrappedPieceAttack = true;
                            break;
                        case 2:
                            if (AttackerWins.__Global.AttackerWins(Node.Move[i - 1].MCFromPieceRankToUse, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[Node.Move[i - 1].MCToY, Node.Move[i - 1].MCToX].ActualRank))
                            {
                                Node.Move[i - 1].MCMoveResult = globals.MoveResultSet.MoveResultWinAttack;
                                Node.Move[i - 1].MCTrappedPieceAttack = true;
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first opponent piece in rows 1–4 bordering an empty or AI square and adds one
        /// move there with rank 7, then stops. Nothing is added if no such piece exists.
        /// </summary>
        private static void NoFreeSquareMobileMoves(ref NodeState Node)
        {
            if (Node.NodeMoveCount != 0)
            {
                return;
            }

            byte i, j, k, NeighbourX, NeighbourY, NeighbourSquareID;

            for (i = 1; i <= 4; i += 1)
            {
                for (j = 1; j <= 10; j += 1)
                {
                    if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[i, j].SquareID == 2)
                    {
                        for (k = 1; k <= 4; k += 1)
                        {
                            NeighbourX = (byte)(j + globals.__Global.GameBoard.StandardOrder[k - 1].DimensionX);
                            NeighbourY = (byte)(i + globals.__Global.GameBoard.StandardOrder[k - 1].DimensionY);
                            NeighbourSquareID = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[NeighbourY, NeighbourX].SquareID;
                            if (NeighbourSquareID == 3 || NeighbourSquareID == 1)
                            {
                                SetAdjacencies(ref Node, j, i, NeighbourX, NeighbourY, 7, false);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the parent's entry at CurrentPly - 2, so it needs CurrentPly of at least 2.
        /// Applies when the AI's last move was a mobile-threat move and the target now has more
        /// free range than when it was rated. Every reply then carries that threat rating, which
        /// offsets the parent's credit once subtracted.
        /// </summary>
        private static void NullifyMobileThreatRating(ref NodeState Node)
        {
            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 2].ThisNodeMovedInfo.MobileThreatMove && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 2].ThisNodeMovedInfo.MobileThreatTargetFreeRange < globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 2].ThisNodeMovedInfo.MobileThreatTargetY, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 2].ThisNodeMovedInfo.MobileThreatTargetX].FreeRange)
            {
                byte i;
                for (i = 1; i <= Node.NodeMoveCount; i += 1)
                {
                    Node.Move[i - 1].MRNullifyMobileThreatRating = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 2].ThisNodeMovedInfo.MobileThreatRating;
                }
            }
        }

        /// <summary>
        /// Sets each target's value from its perceived rank. Must precede SetMoveResults, which
        /// passes MCToPieceValue to UUAttackResult.
        /// </summary>
        private static void SetToPieceValues(ref NodeState Node)
        {
            byte i, ToRank;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                ToRank = Node.Move[i - 1].MCToPerceivedRank;
                if (ToRank == 0)
                {
                    Node.Move[i - 1].MCToPieceValue = 0;
                }
                else if (ToRank >= 1 && ToRank <= 9)
                {
                    if (Node.MoverSide == 1)
                    {
                        // The side's last mobile is worth 5000 divided by the ply, so an earlier
                        // capture counts for more: 5000 at ply 1, 2500 at ply 2, 1250 at ply 4.
                        if (globals.__Global.ScannerResults.TotalMobiles[Node.OSide - 1] == 1)
                        {
                            Node.Move[i - 1].MCToPieceValue = 5000 / globals.__Global.InprogressMove.CurrentPly;
                        }
                        else if (globals.__Global.InprogressMove.CurrentPly == 1 && AttackerWinsOrDraws.__Global.AttackerWinsOrDraws(Node.Move[i - 1].MCFromPieceRankToUse, Node.Move[i - 1].MCToPerceivedRank) && Distance.__Global.Distance(Node.Move[i - 1].MCToY, Node.Move[i - 1].MCToX, globals.__Global.InprogressGame.AIFlagY, globals.__Global.InprogressGame.AIFlagX) == 1)
                        {
                            // At the root, a piece next to the AI flag that the AI can beat or
                            // draw is worth 2500.
                            Node.Move[i - 1].MCToPieceValue = 2500;
                        }
                        else if (Node.Move[i - 1].MCToPerceivedState != globals.PerceivedSet.PerceivedKnown)
                        {
                            Node.Move[i - 1].MCToPieceValue = globals.__Global.ScannerResults.MobilePieceValue[Node.Move[i - 1].MCToPerceivedRank - 1, Node.OSide - 1];
                        }
                        else
                        {
                            Node.Move[i - 1].MCToPieceValue = globals.__Global.ScannerResults.MobilePieceValue[Node.Move[i - 1].MCToPerceivedRank - 1, Node.OSide - 1];
                        }
                    }
                    else if (Node.MoverSide == 2)
                    {
                        if (globals.__Global.ScannerResults.TotalMobiles[Node.OSide - 1] == 1)
                        {
                            Node.Move[i - 1].MCToPieceValue = 5000 / globals.__Global.InprogressMove.CurrentPly;
                        }
                        else if (Node.Move[i - 1].MCToPerceivedState != globals.PerceivedSet.PerceivedKnown)
                        {
                            Node.Move[i - 1].MCToPieceValue = globals.__Global.ScannerResults.MobilePieceValue[Node.Move[i - 1].MCToPerceivedRank - 1, Node.OSide - 1];
                        }
                        else
                        {
                            Node.Move[i - 1].MCToPieceValue = globals.__Global.ScannerResults.MobilePieceValue[Node.Move[i - 1].MCToPerceivedRank - 1, Node.OSide - 1];
                        }
                    }
                }
                else if (ToRank == 10)
                {
                    if (globals.__Global.ScannerResults.TotalMobiles[Node.OSide - 1] == 1)
                    {
                        Node.Move[i - 1].MCToPieceValue = 5000 / globals.__Global.InprogressMove.CurrentPly;
                    }
                    else if (Node.MoverSide == 1 && Node.Move[i - 1].MCFromPieceRankToUse == 1 && Node.Move[i - 1].MCToRiskToLose.RiskStrongerMobileAttacked)
                    {
                        // An AI rank 1 attacking a rank 10 on a square that a stronger mobile
                        // attacks is rated -5000.
                        Node.Move[i - 1].MCToPieceValue = -5000;
                    }
                    else
                    {
                        Node.Move[i - 1].MCToPieceValue = globals.__Global.ScannerResults.MobilePieceValue[9, Node.OSide - 1];
                    }
                }
                else if (ToRank == 11)
                {
                    Node.Move[i - 1].MCToPieceValue = 900;
                }
                else if (ToRank == 12)
                {
                    // Generated and super setups value an opponent rank 12 at 175; other setups
                    // value it at 100.
                    if (globals.__Global.GameSettings.OpponentSetupState == globals.SetupSet.SetupGenerated || globals.__Global.GameSettings.OpponentSetupState == globals.SetupSet.SetupSuperSetup)
                    {
                        Node.Move[i - 1].MCToPieceValue = 175;
                    }
                    else
                    {
                        Node.Move[i - 1].MCToPieceValue = 100;
                    }
                }
                else if (ToRank == 13)
                {
                    // For an unknown unmoved target, the AI uses the precomputed value for its
                    // attacking rank on that square. The opponent's view uses the AI piece's
                    // actual rank, so flag and rank 12 take the per-square UU values.
                    if (Node.MoverSide == 1)
                    {
                        Node.Move[i - 1].MCToPieceValue = globals.__Global.ScannerResults.DefenderUUAttackedValue[Node.Move[i - 1].MCFromPieceRankToUse - 1, Node.Move[i - 1].MCToY - 1, Node.Move[i - 1].MCToX - 1, Node.OSide - 1];
                    }
                    else if (Node.MoverSide == 2)
                    {
                        if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[Node.Move[i - 1].MCToY, Node.Move[i - 1].MCToX].ActualRank == 11)
                        {
                            Node.Move[i - 1].MCToPieceValue = globals.__Global.ScannerResults.DefenderUUFlagValue[Node.Move[i - 1].MCToY - 1, Node.Move[i - 1].MCToX - 1, Node.OSide - 1];
                        }
                        else if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[Node.Move[i - 1].MCToY, Node.Move[i - 1].MCToX].ActualRank == 12)
                        {
                            Node.Move[i - 1].MCToPieceValue = globals.__Global.ScannerResults.DefenderUUBombValue[Node.Move[i - 1].MCToY - 1, Node.Move[i - 1].MCToX - 1, Node.OSide - 1];
                        }
                        else
                        {
                            Node.Move[i - 1].MCToPieceValue = globals.__Global.ScannerResults.MobilePieceValue[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[Node.Move[i - 1].MCToY, Node.Move[i - 1].MCToX].ActualRank - 1, Node.OSide - 1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns each target rank into a result. Rank 12 follows AttackerWinsOrDraws: rank 8 wins,
        /// non-persisting bombs draw, and everything else loses.
        /// </summary>
        private static void SetMoveResults(ref NodeState Node)
        {
            byte i, ToRank;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                ToRank = Node.Move[i - 1].MCToPerceivedRank;
                if (ToRank == 0)
                {
                    Node.Move[i - 1].MCMoveResult = globals.MoveResultSet.MoveResultToVacantSquare;
                }
                else if (ToRank >= 1 && ToRank <= 10)
                {
                    Node.Move[i - 1].MCMoveResult = MobilePieceAttackResult.__Global.MobilePieceAttackResult(Node.Move[i - 1].MCFromPieceRankToUse, Node.Move[i - 1].MCToPerceivedRank, Node.MoverSide, Node.Move[i - 1].MCToPerceivedState);
                }
                else if (ToRank == 11)
                {
                    Node.Move[i - 1].MCMoveResult = globals.MoveResultSet.MoveResultWinAttack;
                }
                else if (ToRank == 12)
                {
                    if (Node.Move[i - 1].MCFromPieceRankToUse == 8)
                    {
                        Node.Move[i - 1].MCMoveResult = globals.MoveResultSet.MoveResultWinAttack;
                    }
                    else if ((int)globals.__Global.GameSettings.BombsPersistState == (int)globals.BombsPersistSet.BombsPersistDisabled)
                    {
                        Node.Move[i - 1].MCMoveResult = globals.MoveResultSet.MoveResultDrawAttack;
                    }
                    else
                    {
                        Node.Move[i - 1].MCMoveResult = globals.MoveResultSet.MoveResultLoseAttack;
                    }
                }
                else if (ToRank == 13)
                {
                    Node.Move[i - 1].MCMoveResult = UUAttackResult.__Global.UUAttackResult(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo, Node.Move[i - 1].MCToX, Node.Move[i - 1].MCToY, Node.Move[i - 1].MCFromPieceRankToUse, Node.MoverSide, Node.Move[i - 1].MCToPieceValue, Node.Move[i - 1].MCFromRiskToLose);
                }
            }
        }

        /// <summary>
        /// Base material rating: a win scores the target's value and a loss scores minus the
        /// mover's value.
        /// </summary>
        private static void AttackRating(ref NodeState Node)
        {
            byte i, Ply, PreviousPly;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultToVacantSquare:
                        Node.Move[i - 1].MRAttackRating = 0;
                        break;
                    case globals.MoveResultSet.MoveResultWinAttack:
                        Node.Move[i - 1].MRAttackRating = Node.Move[i - 1].MCToPieceValue;
                        // A trapped piece's forced attack is never rated below 0.
                        if (Node.Move[i - 1].MCTrappedPieceAttack)
                        {
                            Node.Move[i - 1].MRAttackRating = Math.Max(Node.Move[i - 1].MRAttackRating, 0);
                        }

                        // Capturing a piece that moved earlier in this line also adds the
                        // contingent ratings recorded for those moves.
                        PreviousPly = (byte)(globals.__Global.InprogressMove.CurrentPly - 1);
                        for (Ply = 1; Ply <= PreviousPly; Ply += 1)
                        {
                            if (globals.__Global.InprogressNode[Ply - 1].ThisNodeMovedInfo.MoverPieceID == Node.Move[i - 1].MCToPieceID)
                            {
                                Node.Move[i - 1].MRAttackRating = Node.Move[i - 1].MRAttackRating + globals.__Global.InprogressNode[Ply - 1].ThisNodeMovedInfo.ContingentRating;
                            }
                        }

                        break;
                    case globals.MoveResultSet.MoveResultLoseAttack:
                        Node.Move[i - 1].MRAttackRating = -Node.Move[i - 1].MCFromPieceValue;
                        break;
                    case globals.MoveResultSet.MoveResultDrawAttack:
                        switch (Node.MoverSide)
                        {
                            // For an equal-value draw, trading in one's own half scores +10% of
                            // the value and in the other half -10%. Own half is rows 7–10 for the
                            // AI and rows 1–4 for the opponent. A value of 300 gives ±30, and rows
                            // 5–6 score 0.
                            case 1:
                                if (Node.Move[i - 1].MCFromPieceValue != Node.Move[i - 1].MCToPieceValue)
                                {
                                    Node.Move[i - 1].MRAttackRating = Node.Move[i - 1].MCToPieceValue - Node.Move[i - 1].MCFromPieceValue;
                                }
                                else if (Node.Move[i - 1].MCToY >= 7 && Node.Move[i - 1].MCToY <= 10)
                                {
                                    Node.Move[i - 1].MRAttackRating = (int)(Node.Move[i - 1].MCToPieceValue * 0.1);
                                }
                                else if (Node.Move[i - 1].MCToY >= 1 && Node.Move[i - 1].MCToY <= 4)
                                {
                                    Node.Move[i - 1].MRAttackRating = -(int)(Node.Move[i - 1].MCToPieceValue * 0.1);
                                }
                                else
                                {
                                    Node.Move[i - 1].MRAttackRating = 0;
                                }

                                break;
                            case 2:
                                if (Node.Move[i - 1].MCFromPieceValue != Node.Move[i - 1].MCToPieceValue)
                                {
                                    Node.Move[i - 1].MRAttackRating = Node.Move[i - 1].MCToPieceValue - Node.Move[i - 1].MCFromPieceValue;
                                }
                                else if (Node.Move[i - 1].MCToY >= 1 && Node.Move[i - 1].MCToY <= 4)
                                {
                                    Node.Move[i - 1].MRAttackRating = (int)(Node.Move[i - 1].MCToPieceValue * 0.1);
                                }
                                else if (Node.Move[i - 1].MCToY >= 7 && Node.Move[i - 1].MCToY <= 10)
                                {
                                    Node.Move[i - 1].MRAttackRating = -(int)(Node.Move[i - 1].MCToPieceValue * 0.1);
                                }
                                else
                                {
                                    Node.Move[i - 1].MRAttackRating = 0;
                                }

                                break;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// AI only. A win with an unknown piece is penalised when fewer than 20 moves, counting
        /// plies ahead, have passed since its first move. For example, move 50, ply 3 and first
        /// move 35 give 17, so the penalty applies. Losing or drawing against an unknown opponent
        /// piece earns part of that piece's value.
        /// </summary>
        private static void RevealPieceRankAttackRating(ref NodeState Node)
        {
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultWinAttack:
                        if (Node.Move[i - 1].MCFromPerceivedState != globals.PerceivedSet.PerceivedKnown && globals.__Global.InprogressGame.CurrentMove + globals.__Global.InprogressMove.CurrentPly - 1 - Node.Move[i - 1].MCFromFirstMove < 20)
                        {
                            Node.Move[i - 1].MRRevealPieceRankAttackRating = -(int)(Node.Move[i - 1].MCFromPieceValue * globals.__Global.AIRevealRankLostValueFactor[Node.Move[i - 1].MCFromPieceRankToUse - 1] * globals.__Global.AIPieceAggressionFactor[(int)globals.__Global.GameSettings.AggressionLevel]);
                        }

                        break;
                    case globals.MoveResultSet.MoveResultLoseAttack:
                        if (Node.Move[i - 1].MCToPerceivedRank >= 1 && Node.Move[i - 1].MCToPerceivedRank <= 10 && Node.Move[i - 1].MCToPerceivedState != globals.PerceivedSet.PerceivedKnown)
                        {
                            Node.Move[i - 1].MRRevealPieceRankAttackRating = (int)(Node.Move[i - 1].MCToPieceValue * globals.__Global.OppRevealRankLostValueFactor[Node.Move[i - 1].MCToPerceivedRank - 1] * globals.__Global.OppPieceAggressionFactor[(int)globals.__Global.GameSettings.AggressionLevel]);
                        }

                        break;
                    case globals.MoveResultSet.MoveResultDrawAttack:
                        if (Node.Move[i - 1].MCToPerceivedRank >= 1 && Node.Move[i - 1].MCToPerceivedRank <= 10 && Node.Move[i - 1].MCToPerceivedState != globals.PerceivedSet.PerceivedKnown)
                        {
                            // A route threatener's rank 9 is itself a guess, so the side's average
                            // unknown value and rank are used instead.
                            if (Node.Move[i - 1].MCToPerceivedState == globals.PerceivedSet.PerceivedRouteThreatener)
                            {
                                Node.Move[i - 1].MRRevealPieceRankAttackRating = (int)(globals.__Global.ScannerResults.AverageUnknownMobilePieceValue[1] * globals.__Global.OppRevealRankLostValueFactor[globals.__Global.ScannerResults.AverageUnknownMobilePieceRank[1] - 1] * globals.__Global.OppPieceAggressionFactor[(int)globals.__Global.GameSettings.AggressionLevel]);
                            }
                            else
                            {
                                Node.Move[i - 1].MRRevealPieceRankAttackRating = (int)(Node.Move[i - 1].MCToPieceValue * globals.__Global.OppRevealRankLostValueFactor[Node.Move[i - 1].MCToPerceivedRank - 1] * globals.__Global.OppPieceAggressionFactor[(int)globals.__Global.GameSettings.AggressionLevel]);
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Only moves to vacant squares and winning attacks count. From a flag-threat route square,
        /// a move with non-zero next squares earns FlagThreatValue; any other move takes
        /// FlagThreatValueNeg.
        /// </summary>
        private static void FlagThreatRating(ref NodeState Node)
        {
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultToVacantSquare:
                    case globals.MoveResultSet.MoveResultWinAttack:
                        if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].FlagThreatRoute)
                        {
                            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1, Node.Move[i - 1].MCToY - 1, Node.Move[i - 1].MCToX - 1].FlagThreatNextSquares != 0)
                            {
                                Node.Move[i - 1].MRFlagThreatRating = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].FlagThreatValue;
                                // Set at the root only and never cleared here. A rating of 25 or
                                // more counts as strong.
                                if (globals.__Global.InprogressMove.CurrentPly == 1 && Node.Move[i - 1].MRFlagThreatRating >= 25)
                                {
                                    globals.__Global.InprogressMove.AtLeastOneStrongFlagThreat = true;
                                }
                            }
                            else
                            {
                                Node.Move[i - 1].MRFlagThreatRating = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].FlagThreatValueNeg;
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Same rule as FlagThreatRating, applied to bomb-threat routes.
        /// </summary>
        private static void BombThreatRating(ref NodeState Node)
        {
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultToVacantSquare:
                    case globals.MoveResultSet.MoveResultWinAttack:
                        if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].BombThreatRoute)
                        {
                            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1, Node.Move[i - 1].MCToY - 1, Node.Move[i - 1].MCToX - 1].BombThreatNextSquares != 0)
                            {
                                Node.Move[i - 1].MRBombThreatRating = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].BombThreatValue;
                            }
                            else
                            {
                                Node.Move[i - 1].MRBombThreatRating = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].BombThreatValueNeg;
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// AI only. Also copies the route's target into the move; SearchChildNode passes it down
        /// for NullifyMobileThreatRating one ply later.
        /// </summary>
        private static void MobileThreatRating(ref NodeState Node)
        {
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultToVacantSquare:
                    case globals.MoveResultSet.MoveResultWinAttack:
                        if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].MobileThreatRoute)
                        {
                            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1, Node.Move[i - 1].MCToY - 1, Node.Move[i - 1].MCToX - 1].MobileThreatNextSquares != 0)
                            {
                                Node.Move[i - 1].MRMobileThreatRating = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].MobileThreatValue;
                            }
                            else
                            {
                                Node.Move[i - 1].MRMobileThreatRating = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].MobileThreatValueNeg;
                            }

                            Node.Move[i - 1].MCMobileThreatTargetPieceID = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].MobileThreatTargetPieceID;
                            Node.Move[i - 1].MCMobileThreatTargetX = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].MobileThreatTargetX;
                            Node.Move[i - 1].MCMobileThreatTargetY = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].MobileThreatTargetY;
                            Node.Move[i - 1].MCMobileThreatTargetFreeRange = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].MobileThreatTargetFreeRange;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// A move that advances a flag-protect route earns its value, unless the same piece already
        /// made a non-protect move earlier in this line. Moves off the route take
        /// FlagProtectValueNeg regardless.
        /// </summary>
        private static void FlagProtectRating(ref NodeState Node)
        {
            bool AlreadyMovedElsewhere;
            byte i, Ply, PreviousPly;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultToVacantSquare:
                    case globals.MoveResultSet.MoveResultWinAttack:
                        if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].FlagProtectRoute)
                        {
                            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1, Node.Move[i - 1].MCToY - 1, Node.Move[i - 1].MCToX - 1].FlagProtectNextSquares != 0)
                            {
                                AlreadyMovedElsewhere = false;
                                PreviousPly = (byte)(globals.__Global.InprogressMove.CurrentPly - 1);
                                for (Ply = 1; Ply <= PreviousPly; Ply += 1)
                                {
                                    if (globals.__Global.InprogressNode[Ply - 1].ThisNodeMovedInfo.MoverPieceID == Node.Move[i - 1].MCFromPieceID && !globals.__Global.InprogressNode[Ply - 1].ThisNodeMovedInfo.FlagProtectMove)
                                    {
                                        AlreadyMovedElsewhere = true;
                                    }
                                }

                                if (!AlreadyMovedElsewhere)
                                {
                                    Node.Move[i - 1].MRFlagProtectRating = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].FlagProtectValue;
                                }
                            }
                            else
                            {
                                Node.Move[i - 1].MRFlagProtectRating = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].FlagProtectValueNeg;
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Same rule as FlagProtectRating, applied to bomb-protect routes.
        /// </summary>
        private static void BombProtectRating(ref NodeState Node)
        {
            bool AlreadyMovedElsewhere;
            byte i, Ply, PreviousPly;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultToVacantSquare:
                    case globals.MoveResultSet.MoveResultWinAttack:
                        if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].BombProtectRoute)
                        {
                            if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareToSquares[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1, Node.Move[i - 1].MCToY - 1, Node.Move[i - 1].MCToX - 1].BombProtectNextSquares != 0)
                            {
                                AlreadyMovedElsewhere = false;
                                PreviousPly = (byte)(globals.__Global.InprogressMove.CurrentPly - 1);
                                for (Ply = 1; Ply <= PreviousPly; Ply += 1)
                                {
                                    if (globals.__Global.InprogressNode[Ply - 1].ThisNodeMovedInfo.MoverPieceID == Node.Move[i - 1].MCFromPieceID && !globals.__Global.InprogressNode[Ply - 1].ThisNodeMovedInfo.BombProtectMove)
                                    {
                                        AlreadyMovedElsewhere = true;
                                    }
                                }

                                if (!AlreadyMovedElsewhere)
                                {
                                    Node.Move[i - 1].MRBombProtectRating = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].BombProtectValue;
                                }
                            }
                            else
                            {
                                Node.Move[i - 1].MRBombProtectRating = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].BombProtectValueNeg;
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Drops a positive threat or protect rating when the mover can already win against or draw
        /// with the route's target this ply, so the route is not credited on top of the direct
        /// attack.
        /// </summary>
        private static void PlayToWinBlockOppThreats(ref NodeState Node)
        {
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultToVacantSquare:
                    case globals.MoveResultSet.MoveResultWinAttack:
                        if (Node.Move[i - 1].MRFlagThreatRating > 0 && OnePlyOppFlagThreatTargetingPiece(ref Node, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].FlagThreatTargetPieceID, false))
                        {
                            Node.Move[i - 1].MRFlagThreatRating = 0;
                        }

                        if (Node.Move[i - 1].MRBombThreatRating > 0 && OnePlyOppFlagThreatTargetingPiece(ref Node, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].BombThreatTargetPieceID, false))
                        {
                            Node.Move[i - 1].MRBombThreatRating = 0;
                        }

                        if (Node.Move[i - 1].MRMobileThreatRating > 0 && OnePlyOppFlagThreatTargetingPiece(ref Node, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].MobileThreatTargetPieceID, false))
                        {
                            Node.Move[i - 1].MRMobileThreatRating = 0;
                        }

                        if (Node.Move[i - 1].MRFlagProtectRating > 0 && OnePlyOppFlagThreatTargetingPiece(ref Node, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].FlagProtectThreatenerPieceID, false))
                        {
                            Node.Move[i - 1].MRFlagProtectRating = 0;
                        }

                        if (Node.Move[i - 1].MRBombProtectRating > 0 && OnePlyOppFlagThreatTargetingPiece(ref Node, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].BombProtectThreatenerPieceID, false))
                        {
                            Node.Move[i - 1].MRBombProtectRating = 0;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// True when a move of this node attacks TargetPieceID and draws or wins. With
        /// MustBeSafeMove set, a win must also land on a square not at risk from a stronger mobile.
        /// Callers here always pass false.
        /// </summary>
        private static bool OnePlyOppFlagThreatTargetingPiece(ref NodeState Node, byte TargetPieceID, bool MustBeSafeMove)
        {
            bool retValue = false;
            byte i;

            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                if (Node.Move[i - 1].MCToPieceID == TargetPieceID)
                {
                    if (Node.Move[i - 1].MCMoveResult == globals.MoveResultSet.MoveResultDrawAttack || (Node.Move[i - 1].MCMoveResult == globals.MoveResultSet.MoveResultWinAttack && (!MustBeSafeMove || !Node.Move[i - 1].MCToRiskToLose.RiskStrongerMobileAttacked)))
                    {
                        retValue = true;
                        return retValue;
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// AI only. Penalises moves that give away an unknown piece's rank. Skipped at beginner
        /// skill or when the AI flag is indefensible. Losing and drawing attacks, known pieces and
        /// pieces no mobile could beat are exempt. The first matching case below sets the penalty.
        /// </summary>
        private static void RevealMoverPenaltyRating(ref NodeState Node)
        {
            if ((int)globals.__Global.GameSettings.SkillLevelState == (int)globals.SkillLevelSet.SkillLevelBeginner)
            {
                return;
            }

            if (globals.__Global.InprogressMove.AIFlagIsIndefensible)
            {
                return;
            }

            bool OpenLaneFrontRowPiece;
            byte i, FromX;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultLoseAttack:
                    case globals.MoveResultSet.MoveResultDrawAttack:
                        continue;
                }

                if (Node.Move[i - 1].MCFromPerceivedState == globals.PerceivedSet.PerceivedKnown)
                {
                    continue;
                }

                if (!VulnerableToAttackByAnyMobilePiece.__Global.VulnerableToAttackByAnyMobilePiece(Node.Move[i - 1].MCFromActualRank, 1))
                {
                    continue;
                }

                OpenLaneFrontRowPiece = false;
                // Unmoved row-7 pieces in columns 1, 2, 5, 6, 9 and 10 move without penalty unless
                // the move is a scout-range move.
                if (Node.Move[i - 1].MCFromMoveCount == 0 && Node.Move[i - 1].MCFromY == 7)
                {
                    FromX = Node.Move[i - 1].MCFromX;
                    OpenLaneFrontRowPiece = FromX == 1 || FromX == 2 || FromX == 5 || FromX == 6 || FromX == 9 || FromX == 10;
                }

                if (OpenLaneFrontRowPiece && !ScoutRangeMove.__Global.ScoutRangeMove(Node.Move[i - 1].MCFromX, Node.Move[i - 1].MCFromY, Node.Move[i - 1].MCToX, Node.Move[i - 1].MCToY))
                {
                    continue;
                }

                if (Node.Move[i - 1].MCFromActualRank == 9 && ScoutRangeMove.__Global.ScoutRangeMove(Node.Move[i - 1].MCFromX, Node.Move[i - 1].MCFromY, Node.Move[i - 1].MCToX, Node.Move[i - 1].MCToY))
                {
                    Node.Move[i - 1].MRRevealMoverPenaltyRating = -(int)(Node.Move[i - 1].MCFromPieceValue * globals.__Global.AIRevealRankLostValueFactor[8] * globals.__Global.AIPieceAggressionFactor[(int)globals.__Global.GameSettings.AggressionLevel]);
                }
                else if (Node.Move[i - 1].MCFromActualRank == 10 && Node.Move[i - 1].MCFromMoveCount == 0 && globals.__Global.ScannerResults.OnboardPieceCount[0, 1] != 0)
                {
                    // Rank 10's first move is charged only while the opponent still has a rank 1
                    // piece.
                    Node.Move[i - 1].MRRevealMoverPenaltyRating = -globals.__Global.RevealFirstMovePenaltyValue[Node.Move[i - 1].MCFromActualRank - 1];
                }
                else if (globals.__Global.InprogressMove.CurrentPly == 1 && ProtectorMoveExposesPiece(ref Node, Node.Move[i - 1].MCFromX, Node.Move[i - 1].MCFromY, Node.Move[i - 1].MCToX, Node.Move[i - 1].MCToY))
                {
                    Node.Move[i - 1].MRRevealMoverPenaltyRating = -globals.__Global.RevealProtectMovePenaltyValue[Node.Move[i - 1].MCFromActualRank - 1];
                }
                else if (Node.Move[i - 1].MCFromMoveCount == 0 && Node.Move[i - 1].MCFromPerceivedState != globals.PerceivedSet.PerceivedKnown && (globals.__Global.ScannerResults.WeightedOdds[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].WeightedOddsFlag >= 5 || globals.__Global.ScannerResults.WeightedOdds[Node.Move[i - 1].MCFromY - 1, Node.Move[i - 1].MCFromX - 1].WeightedOddsBomb >= 10))
                {
                    // Applies to unmoved unknown pieces on squares with flag odds of 5 or more or
                    // bomb odds of 10 or more.
                    Node.Move[i - 1].MRRevealMoverPenaltyRating = -globals.__Global.RevealFirstMovePenaltyValue[Node.Move[i - 1].MCFromActualRank - 1];
                }
                else if (Node.Move[i - 1].MCFromMoveCount == 0 && Node.Move[i - 1].MCFromPerceivedState != globals.PerceivedSet.PerceivedKnown && DiagonalToAIFlag(ref Node, Node.Move[i - 1].MCFromX, Node.Move[i - 1].MCFromY))
                {
                    Node.Move[i - 1].MRRevealMoverPenaltyRating = -globals.__Global.RevealFlagDiagonalPenaltyValue[Node.Move[i - 1].MCFromActualRank - 1];
                }
            }
        }

        /// <summary>
        /// True when one DiagonalOrder step from (X, Y) lands on the AI flag.
        /// </summary>
        private static bool DiagonalToAIFlag(ref NodeState Node, byte X, byte Y)
        {
            bool retValue = false;
            byte i;
            for (i = 1; i <= 4; i += 1)
            {
                if (X + globals.__Global.GameBoard.DiagonalOrder[i - 1].DimensionX == globals.__Global.InprogressGame.AIFlagX && Y + globals.__Global.GameBoard.DiagonalOrder[i - 1].DimensionY == globals.__Global.InprogressGame.AIFlagY)
                {
                    retValue = true;
                    return retValue;
                }
            }

            return retValue;
        }

        /// <summary>
        /// True when an AI piece next to the destination, other than the mover's own square, is
        /// threatened by a stronger opponent piece and has at least one empty neighbour that is not
        /// threatened.
        /// </summary>
        private static bool ProtectorMoveExposesPiece(ref NodeState Node, byte FromX, byte FromY, byte ToX, byte ToY)
        {
            bool retValue = false;
            byte i, k, PieceX, PieceY, EscapeX, EscapeY;
            for (i = 1; i <= 4; i += 1)
            {
                PieceX = (byte)(ToX + globals.__Global.GameBoard.StandardOrder[i - 1].DimensionX);
                PieceY = (byte)(ToY + globals.__Global.GameBoard.StandardOrder[i - 1].DimensionY);
                if (!(PieceX == FromX && PieceY == FromY) && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PieceY, PieceX].SquareID == 1 && ThreatenedByStrongerPiece(ref Node, PieceX, PieceY, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PieceY, PieceX].ActualRank))
                {
                    for (k = 1; k <= 4; k += 1)
                    {
                        EscapeX = (byte)(PieceX + globals.__Global.GameBoard.StandardOrder[k - 1].DimensionX);
                        EscapeY = (byte)(PieceY + globals.__Global.GameBoard.StandardOrder[k - 1].DimensionY);
                        if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[EscapeY, EscapeX].SquareID == 3 && !ThreatenedByStrongerPiece(ref Node, EscapeX, EscapeY, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[PieceY, PieceX].ActualRank))
                        {
                            retValue = true;
                            return retValue;
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Only opponent pieces with a perceived state count. AttackerWins rejects ranks above 10,
        /// so unguessed ranks never threaten.
        /// </summary>
        private static bool ThreatenedByStrongerPiece(ref NodeState Node, byte PieceX, byte PieceY, byte PieceRank)
        {
            bool retValue = false;
            byte i, NeighbourX, NeighbourY;
            for (i = 1; i <= 4; i += 1)
            {
                NeighbourX = (byte)(PieceX + globals.__Global.GameBoard.StandardOrder[i - 1].DimensionX);
                NeighbourY = (byte)(PieceY + globals.__Global.GameBoard.StandardOrder[i - 1].DimensionY);
                if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[NeighbourY, NeighbourX].SquareID == 2 && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[NeighbourY, NeighbourX].PerceivedState != globals.PerceivedSet.PerceivedNone && AttackerWins.__Global.AttackerWins(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[NeighbourY, NeighbourX].PerceivedRank, PieceRank))
                {
                    retValue = true;
                    return retValue;
                }
            }

            return retValue;
        }

        /// <summary>
        /// AI only. Penalises moving next to UU risks: value × AdjacencyRiskFactor[risks - 1, rank
        /// - 1] × aggression factor. UUAttackRisks is used 1-based, so it must not exceed the
        /// table's rows.
        /// </summary>
        private static void AdjacencyUUsRiskRating(ref NodeState Node)
        {
            byte i, FromRank;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultLoseAttack:
                    case globals.MoveResultSet.MoveResultDrawAttack:
                        continue;
                }

                if (!VulnerableToAttackByUnknownMobilePiece.__Global.VulnerableToAttackByUnknownMobilePiece(Node.Move[i - 1].MCFromPieceRankToUse, Node.MoverSide))
                {
                    continue;
                }

                // Actual ranks 6, 7 and 9 are exempt.
                FromRank = Node.Move[i - 1].MCFromActualRank;
                if (FromRank == 6 || FromRank == 7 || FromRank == 9)
                {
                    continue;
                }

                if (Node.Move[i - 1].MCFromPieceRankToUse == 10 && Node.Move[i - 1].MCToPerceivedRank == 1)
                {
                    continue;
                }

                // When equal-rank attacks win, a mover whose strongest adjacent own piece is rank
                // 1 is exempt.
                if ((int)globals.__Global.GameSettings.EqualRankAttacksWinState == (int)globals.EqualRankAttacksWinSet.EqualRankAttacksWinEnabled && Node.Move[i - 1].MCFromStrAdjacentMoverPiece.StrongestPieceRank == 1)
                {
                    continue;
                }

                if (Node.Move[i - 1].MCToRiskToLose.UUAttackRisks != 0)
                {
                    Node.Move[i - 1].MRAdjacencyUUsRiskRating = -(int)(Node.Move[i - 1].MCFromPieceValue * globals.__Global.AdjacencyRiskFactor[Node.Move[i - 1].MCToRiskToLose.UUAttackRisks - 1, Node.Move[i - 1].MCFromPieceRankToUse - 1] * globals.__Global.AIPieceAggressionFactor[(int)globals.__Global.GameSettings.AggressionLevel]);
                }
            }
        }

        /// <summary>
        /// Same penalty applied to GPAttackRisks. A rank 8 winning on an unknown unmoved piece is
        /// also exempt.
        /// </summary>
        private static void AdjacencyGPRiskRating(ref NodeState Node)
        {
            byte i, FromRank;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultLoseAttack:
                    case globals.MoveResultSet.MoveResultDrawAttack:
                        continue;
                }

                FromRank = Node.Move[i - 1].MCFromActualRank;
                if (FromRank == 6 || FromRank == 7 || FromRank == 9)
                {
                    continue;
                }

                if (Node.Move[i - 1].MCMoveResult == globals.MoveResultSet.MoveResultWinAttack && Node.Move[i - 1].MCFromPieceRankToUse == 8 && Node.Move[i - 1].MCToPerceivedRank == 13)
                {
                    continue;
                }

                if (Node.Move[i - 1].MCFromPieceRankToUse == 10 && Node.Move[i - 1].MCToPerceivedRank == 1)
                {
                    continue;
                }

                if (Node.Move[i - 1].MCToRiskToLose.GPAttackRisks != 0)
                {
                    Node.Move[i - 1].MRAdjacencyGPRiskRating = -(int)(Node.Move[i - 1].MCFromPieceValue * globals.__Global.AdjacencyRiskFactor[Node.Move[i - 1].MCToRiskToLose.GPAttackRisks - 1, Node.Move[i - 1].MCFromPieceRankToUse - 1] * globals.__Global.AIPieceAggressionFactor[(int)globals.__Global.GameSettings.AggressionLevel]);
                }
            }
        }

        /// <summary>
        /// Deepest ply only. No reply is searched, so ending next to a known, unprotected stronger
        /// piece costs the mover's full value. Rank 10 on rank 1, and rank 8 winning on rank 12 or
        /// 13, are exempt.
        /// </summary>
        private static void AdjacencyKnownStrongerLastPlyRating(ref NodeState Node)
        {
            byte i, ToRank;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultLoseAttack:
                    case globals.MoveResultSet.MoveResultDrawAttack:
                        continue;
                }

                if (Node.Move[i - 1].MCFromPieceRankToUse == 10 && Node.Move[i - 1].MCToPerceivedRank == 1)
                {
                    continue;
                }

                if (Node.Move[i - 1].MCMoveResult == globals.MoveResultSet.MoveResultWinAttack && Node.Move[i - 1].MCFromPieceRankToUse == 8)
                {
                    ToRank = Node.Move[i - 1].MCToPerceivedRank;
                    if (ToRank == 12 || ToRank == 13)
                    {
                        continue;
                    }
                }

                if (Node.Move[i - 1].MCToRiskToLose.RiskStrongerMobileAttacked && Node.Move[i - 1].MCToRiskToLose.StrongerIsKnown && !Node.Move[i - 1].MCToRiskToLose.ProtectedFromStrongerAttack)
                {
                    Node.Move[i - 1].MRAdjacencyKnownStrongerLastPlyRating = -Node.Move[i - 1].MCFromPieceValue;
                }
            }
        }

        /// <summary>
        /// Below the root only. A moved piece within distance 1 of the parent's destination that
        /// escapes a stronger attacker earns value × MobileThreatRouteFactor[1]. The AI needs that
        /// attacker to be known; the opponent's view does not.
        /// </summary>
        private static void AdjacencyKnownStrongerFleeRating(ref NodeState Node)
        {
            bool FromStronger, ToStronger;
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultLoseAttack:
                    case globals.MoveResultSet.MoveResultDrawAttack:
                        continue;
                }

                if (Node.Move[i - 1].MCFromMoveCount == 0)
                {
                    continue;
                }

                if (Distance.__Global.Distance(Node.Move[i - 1].MCFromY, Node.Move[i - 1].MCFromX, Node.ParentToY, Node.ParentToX) > 1)
                {
                    continue;
                }

                switch (Node.MoverSide)
                {
                    case 1:
                        FromStronger = Node.Move[i - 1].MCFromRiskToLose.RiskStrongerMobileAttacked && Node.Move[i - 1].MCFromRiskToLose.StrongerIsKnown && !Node.Move[i - 1].MCFromRiskToLose.ProtectedFromStrongerAttack;
                        ToStronger = Node.Move[i - 1].MCToRiskToLose.RiskStrongerMobileAttacked && Node.Move[i - 1].MCToRiskToLose.StrongerIsKnown && !Node.Move[i - 1].MCToRiskToLose.ProtectedFromStrongerAttack;
                        if (FromStronger && !ToStronger)
                        {
                            Node.Move[i - 1].MRAdjacencyKnownStrongerFleeRating = (int)(Node.Move[i - 1].MCFromPieceValue * globals.__Global.MobileThreatRouteFactor[1]);
                        }

                        break;
                    case 2:
                        FromStronger = Node.Move[i - 1].MCFromRiskToLose.RiskStrongerMobileAttacked && !Node.Move[i - 1].MCFromRiskToLose.ProtectedFromStrongerAttack;
                        ToStronger = Node.Move[i - 1].MCToRiskToLose.RiskStrongerMobileAttacked && !Node.Move[i - 1].MCToRiskToLose.ProtectedFromStrongerAttack;
                        if (FromStronger && !ToStronger)
                        {
                            Node.Move[i - 1].MRAdjacencyKnownStrongerFleeRating = (int)(Node.Move[i - 1].MCFromPieceValue * globals.__Global.MobileThreatRouteFactor[1]);
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Root only. The same escape is charged a tenth of the value of moved AI mobiles next to
        /// the destination that the threatener beats. Neighbours worth 100 and 200 give -30.
        /// </summary>
        private static void AdjacencyKnownStrongerFreeRangeRating(ref NodeState Node)
        {
            bool FromStronger, ToStronger;
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultLoseAttack:
                    case globals.MoveResultSet.MoveResultDrawAttack:
                        continue;
                }

                if (Node.Move[i - 1].MCFromMoveCount == 0)
                {
                    continue;
                }

                FromStronger = Node.Move[i - 1].MCFromRiskToLose.RiskStrongerMobileAttacked && Node.Move[i - 1].MCFromRiskToLose.StrongerIsKnown && !Node.Move[i - 1].MCFromRiskToLose.ProtectedFromStrongerAttack;
                ToStronger = Node.Move[i - 1].MCToRiskToLose.RiskStrongerMobileAttacked && Node.Move[i - 1].MCToRiskToLose.StrongerIsKnown && !Node.Move[i - 1].MCToRiskToLose.ProtectedFromStrongerAttack;
                if (FromStronger && !ToStronger)
                {
                    Node.Move[i - 1].MRAdjacencyKnownStrongerFreeRangeRating = -(int)(KnownStrongerMaybeRouteFreeRangeRating(ref Node, Node.Move[i - 1].MCFromX, Node.Move[i - 1].MCFromY, Node.Move[i - 1].MCToX, Node.Move[i - 1].MCToY, Node.Move[i - 1].MCFromStrAdjacentDefenderPiece.StrongestPieceRank) / 10.0);
                }
            }
        }

        /// <summary>
        /// Sums the side-1 MobilePieceValue of each moved AI mobile beside (ToX, ToY) that
        /// ThreatenerPieceRank beats, excluding the from square.
        /// </summary>
        private static int KnownStrongerMaybeRouteFreeRangeRating(ref NodeState Node, byte FromX, byte FromY, byte ToX, byte ToY, byte ThreatenerPieceRank)
        {
            int retValue = 0;
            bool MobilePiece;
            byte i, X, Y, Rank;

            for (i = 1; i <= 4; i += 1)
            {
                X = (byte)(ToX + globals.__Global.GameBoard.StandardOrder[i - 1].DimensionX);
                Y = (byte)(ToY + globals.__Global.GameBoard.StandardOrder[i - 1].DimensionY);
                if (!(X == FromX && Y == FromY) && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[Y, X].SquareID == 1)
                {
                    Rank = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[Y, X].ActualRank;
                    MobilePiece = Rank >= 1 && Rank <= 10;
                }
                else
                {
                    MobilePiece = false;
                }

                if (MobilePiece && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[Y, X].MoveCount != 0 && AttackerWins.__Global.AttackerWins(ThreatenerPieceRank, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[Y, X].ActualRank))
                {
                    retValue += globals.__Global.ScannerResults.MobilePieceValue[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[Y, X].ActualRank - 1, 0];
                }
            }

            return retValue;
        }

        /// <summary>
        /// Root only. Gives a bonus from NotRevealProtectorValue when the mover's square is guarded
        /// by a protector or ProtectorSpy that is not yet known.
        /// </summary>
        private static void AdjacencyNoRevealProtectorRating(ref NodeState Node)
        {
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultLoseAttack:
                    case globals.MoveResultSet.MoveResultDrawAttack:
                        continue;
                }

                if ((Node.Move[i - 1].MCFromRiskToLose.ProtectedFromStrongerAttack && !Node.Move[i - 1].MCFromRiskToLose.ProtectorFromStrongerIsKnown) || (Node.Move[i - 1].MCFromRiskToLose.ProtectorSpy && !Node.Move[i - 1].MCFromRiskToLose.ProtectorSpyIsKnown))
                {
                    Node.Move[i - 1].MRAdjacencyNoRevealProtectorRating = globals.__Global.NotRevealProtectorValue[Node.Move[i - 1].MCFromPieceRankToUse - 1];
                }
            }
        }

        /// <summary>
        /// AI only. A move to smaller Y earns 3, to larger Y costs 3, and sideways scores 0. Rank
        /// 10 instead costs 3 for smaller Y and scores 0 otherwise.
        /// </summary>
        private static void MoveDirectionRating(ref NodeState Node)
        {
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                switch (Node.Move[i - 1].MCMoveResult)
                {
                    case globals.MoveResultSet.MoveResultLoseAttack:
                    case globals.MoveResultSet.MoveResultDrawAttack:
                        continue;
                }

                if (Node.Move[i - 1].MCFromActualRank == 10)
                {
                    if (Node.Move[i - 1].MCToY < Node.Move[i - 1].MCFromY)
                    {
                        Node.Move[i - 1].MRMoveDirectionRating = -3;
                    }
                }
                else if (Node.Move[i - 1].MCToY < Node.Move[i - 1].MCFromY)
                {
                    Node.Move[i - 1].MRMoveDirectionRating = 3;
                }
                else if (Node.Move[i - 1].MCToY > Node.Move[i - 1].MCFromY)
                {
                    Node.Move[i - 1].MRMoveDirectionRating = -3;
                }
            }
        }

        /// <summary>
        /// Contingent leaves out the attack and no-reveal-protector parts. AttackRating adds it
        /// when this piece is captured later in the line.
        /// </summary>
        private static void NetAndContingentRatings(ref NodeState Node)
        {
            byte i;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                Node.Move[i - 1].MRMoveNetRating = Node.Move[i - 1].MRAttackRating + Node.Move[i - 1].MRFlagThreatRating + Node.Move[i - 1].MRBombThreatRating + Node.Move[i - 1].MRMobileThreatRating + Node.Move[i - 1].MRFlagProtectRating + Node.Move[i - 1].MRBombProtectRating + Node.Move[i - 1].MRRevealMoverPenaltyRating + Node.Move[i - 1].MRRevealPieceRankAttackRating + Node.Move[i - 1].MRAdjacencyUUsRiskRating + Node.Move[i - 1].MRAdjacencyGPRiskRating + Node.Move[i - 1].MRAdjacencyKnownStrongerLastPlyRating + Node.Move[i - 1].MRAdjacencyKnownStrongerFleeRating + Node.Move[i - 1].MRAdjacencyKnownStrongerFreeRangeRating + Node.Move[i - 1].MRAdjacencyNoRevealProtectorRating + Node.Move[i - 1].MRMoveDirectionRating + Node.Move[i - 1].MRNullifyMobileThreatRating;
                Node.Move[i - 1].MRContingentRating = Node.Move[i - 1].MRFlagThreatRating + Node.Move[i - 1].MRBombThreatRating + Node.Move[i - 1].MRMobileThreatRating + Node.Move[i - 1].MRFlagProtectRating + Node.Move[i - 1].MRBombProtectRating + Node.Move[i - 1].MRRevealMoverPenaltyRating + Node.Move[i - 1].MRRevealPieceRankAttackRating + Node.Move[i - 1].MRAdjacencyUUsRiskRating + Node.Move[i - 1].MRAdjacencyGPRiskRating + Node.Move[i - 1].MRAdjacencyKnownStrongerLastPlyRating + Node.Move[i - 1].MRAdjacencyKnownStrongerFleeRating + Node.Move[i - 1].MRAdjacencyKnownStrongerFreeRangeRating + Node.Move[i - 1].MRMoveDirectionRating + Node.Move[i - 1].MRNullifyMobileThreatRating;
            }
        }

        /// <summary>
        /// Removes moves that break the chase, repetition and square rules, but never the last
        /// remaining one. The index advances only when nothing was removed, since removal shifts
        /// the next move into place. Works on Move directly, so it must run before sorting.
        /// </summary>
        private static void ExcludedOrPruneRiskyNoGoes(ref NodeState Node)
        {
            var ThisMove = default(MoveScan);
            ThisMove.Highest = Node.NodeMoveCount;
            ThisMove.ThisMove_I = 1;

            while (ThisMove.ThisMove_I <= ThisMove.Highest && ThisMove.Highest > 1)
            {
                if (ContinuousChaseViolation.__Global.ContinuousChaseViolation(Node.Move[ThisMove.ThisMove_I - 1].MCFromX, Node.Move[ThisMove.ThisMove_I - 1].MCFromY, Node.Move[ThisMove.ThisMove_I - 1].MCToX, Node.Move[ThisMove.ThisMove_I - 1].MCToY, Node.Move[ThisMove.ThisMove_I - 1].MCFromRiskToLose.RiskStrongerMobileAttacked))
                {
                    RemoveMoveAtThisMove_I(ref Node, ref ThisMove);
                }
                else if (ResumedChaseViolation.__Global.ResumedChaseViolation(Node.Move[ThisMove.ThisMove_I - 1].MCFromX, Node.Move[ThisMove.ThisMove_I - 1].MCFromY, Node.Move[ThisMove.ThisMove_I - 1].MCToX, Node.Move[ThisMove.ThisMove_I - 1].MCToY, Node.Move[ThisMove.ThisMove_I - 1].MCFromRiskToLose.RiskStrongerMobileAttacked))
                {
                    RemoveMoveAtThisMove_I(ref Node, ref ThisMove);
                }
                else if (PositionRepetitionViolation.__Global.PositionRepetitionViolation(Node.Move[ThisMove.ThisMove_I - 1].MCFromX, Node.Move[ThisMove.ThisMove_I - 1].MCFromY, Node.Move[ThisMove.ThisMove_I - 1].MCToX, Node.Move[ThisMove.ThisMove_I - 1].MCToY, Node.Move[ThisMove.ThisMove_I - 1].MCFromRiskToLose.RiskStrongerMobileAttacked))
                {
                    RemoveMoveAtThisMove_I(ref Node, ref ThisMove);
                }
                else if (TwoSquaresViolation.__Global.TwoSquaresViolation(Node.Move[ThisMove.ThisMove_I - 1].MCFromX, Node.Move[ThisMove.ThisMove_I - 1].MCFromY, Node.Move[ThisMove.ThisMove_I - 1].MCToX, Node.Move[ThisMove.ThisMove_I - 1].MCToY) || MoreSquaresViolation.__Global.MoreSquaresViolation(Node.Move[ThisMove.ThisMove_I - 1].MCFromX, Node.Move[ThisMove.ThisMove_I - 1].MCFromY, Node.Move[ThisMove.ThisMove_I - 1].MCToX, Node.Move[ThisMove.ThisMove_I - 1].MCToY))
                {
                    RemoveMoveAtThisMove_I(ref Node, ref ThisMove);
                }
                else
                {
                    ThisMove.ThisMove_I = (byte)(ThisMove.ThisMove_I + 1);
                }
            }

            Node.NodeMoveCount = ThisMove.Highest;
        }

        /// <summary>
        /// Shifts later moves down one slot, resets the freed last slot, and lowers both Highest
        /// and NodeMoveCount by one.
        /// </summary>
        private static void RemoveMoveAtThisMove_I(ref NodeState Node, ref MoveScan ThisMove)
        {
            byte i;
            for (i = ThisMove.ThisMove_I; i < ThisMove.Highest; i += 1)
            {
                Node.Move[i - 1] = Node.Move[i + 1 - 1];
            }

            Node.Move[ThisMove.Highest - 1] = defaultrecords.__Global.GetDefaultMoveRecord();
            ThisMove.Highest = (byte)(ThisMove.Highest - 1);
            Node.NodeMoveCount = (byte)(Node.NodeMoveCount - 1);
        }

        /// <summary>
        /// Drops scout moves to empty squares whose net rating is exactly 0, always keeping at
        /// least one move.
        /// </summary>
        private static void ExcludeScoutMoves(ref NodeState Node)
        {
            var ThisMove = default(MoveScan);
            ThisMove.Highest = Node.NodeMoveCount;
            ThisMove.ThisMove_I = 1;

            while (ThisMove.ThisMove_I <= ThisMove.Highest && ThisMove.Highest > 1)
            {
                if (Node.Move[Node.SortedMovesIndex[ThisMove.ThisMove_I - 1] - 1].MCScoutMove && Node.Move[Node.SortedMovesIndex[ThisMove.ThisMove_I - 1] - 1].MCMoveResult == globals.MoveResultSet.MoveResultToVacantSquare && Node.Move[Node.SortedMovesIndex[ThisMove.ThisMove_I - 1] - 1].MRMoveNetRating == 0)
                {
                    globals.__Global.InprogressMove.DebugExcludedScoutMoves = globals.__Global.InprogressMove.DebugExcludedScoutMoves + 1;
                    RemoveMoveAtThisMove_I(ref Node, ref ThisMove);
                }
                else
                {
                    ThisMove.ThisMove_I = (byte)(ThisMove.ThisMove_I + 1);
                }
            }

            Node.NodeMoveCount = ThisMove.Highest;
        }

        /// <summary>
        /// Opponent only. Moves with a positive rating, from a risky square, or ending next to an
        /// AI piece are kept. Of the rest, the first three stay and later ones are removed, so five
        /// neutral moves leave three.
        /// </summary>
        private static void ExcludeNeutralOppMoves(ref NodeState Node)
        {
            var ThisMove = default(MoveScan);
            byte NeutralExclusionRating = 0;
            ThisMove.Highest = Node.NodeMoveCount;
            ThisMove.ThisMove_I = 1;

            while (ThisMove.ThisMove_I <= ThisMove.Highest && ThisMove.Highest > 1)
            {
                if (Node.Move[Node.SortedMovesIndex[ThisMove.ThisMove_I - 1] - 1].MRMoveNetRating > 0)
                {
                    ThisMove.ThisMove_I = (byte)(ThisMove.ThisMove_I + 1);
                }
                else if (Node.Move[Node.SortedMovesIndex[ThisMove.ThisMove_I - 1] - 1].MCFromRiskToLose.RiskStrongerMobileAttacked || Node.Move[Node.SortedMovesIndex[ThisMove.ThisMove_I - 1] - 1].MCFromRiskToLose.GPAttackRisks != 0 || Node.Move[Node.SortedMovesIndex[ThisMove.ThisMove_I - 1] - 1].MCFromRiskToLose.UUAttackRisks != 0)
                {
                    ThisMove.ThisMove_I = (byte)(ThisMove.ThisMove_I + 1);
                }
                else if (AdjacentToAIPiece(ref Node, Node.Move[Node.SortedMovesIndex[ThisMove.ThisMove_I - 1] - 1].MCToX, Node.Move[Node.SortedMovesIndex[ThisMove.ThisMove_I - 1] - 1].MCToY))
                {
                    ThisMove.ThisMove_I = (byte)(ThisMove.ThisMove_I + 1);
                }
                else
                {
                    if (NeutralExclusionRating <= 2)
                    {
                        ThisMove.ThisMove_I = (byte)(ThisMove.ThisMove_I + 1);
                    }
                    else
                    {
                        RemoveMoveAtThisMove_I(ref Node, ref ThisMove);
                        globals.__Global.InprogressMove.DebugExcludedNeutralOpponentMoves = globals.__Global.InprogressMove.DebugExcludedNeutralOpponentMoves + 1;
                    }

                    NeutralExclusionRating = (byte)(NeutralExclusionRating + 1);
                }
            }

            Node.NodeMoveCount = ThisMove.Highest;
        }

        private static bool AdjacentToAIPiece(ref NodeState Node, byte ThisX, byte ThisY)
        {
            bool retValue = false;
            byte i, NeighbourX, NeighbourY;

            for (i = 1; i <= 4; i += 1)
            {
                NeighbourX = (byte)(ThisX + globals.__Global.GameBoard.StandardOrder[i - 1].DimensionX);
                NeighbourY = (byte)(ThisY + globals.__Global.GameBoard.StandardOrder[i - 1].DimensionY);
                if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[NeighbourY, NeighbourX].SquareID == 1)
                {
                    retValue = true;
                    return retValue;
                }
            }

            return retValue;
        }

        /// <summary>
        /// The sort key is the net rating, lowered for moves to risky empty squares: -2000 for a
        /// stronger attacker and -1000 for GP or UU risks. Attacks are not adjusted.
        /// </summary>
        private static void SetMoveSortValues(ref NodeState Node)
        {
            byte i;
            int SortValTmp;
            for (i = 1; i <= Node.NodeMoveCount; i += 1)
            {
                SortValTmp = 0;
                if (Node.Move[Node.SortedMovesIndex[i - 1] - 1].MCMoveResult != globals.MoveResultSet.MoveResultToVacantSquare)
                {
                    SortValTmp = 0;
                }
                else if (Node.Move[Node.SortedMovesIndex[i - 1] - 1].MCToRiskToLose.RiskStrongerMobileAttacked)
                {
                    SortValTmp = -2000;
                }
                else if (Node.Move[Node.SortedMovesIndex[i - 1] - 1].MCToRiskToLose.GPAttackRisks != 0 || Node.Move[Node.SortedMovesIndex[i - 1] - 1].MCToRiskToLose.UUAttackRisks != 0)
                {
                    SortValTmp = -1000;
                }

                Node.Move[Node.SortedMovesIndex[i - 1] - 1].MRSortValue = Node.Move[Node.SortedMovesIndex[i - 1] - 1].MRMoveNetRating + SortValTmp;
            }
        }

        /// <summary>
        /// Reorders SortedMovesIndex, not Move, into descending sort value, so higher-rated moves
        /// are searched first.
        /// </summary>
        private static void SortMoves(ref NodeState Node)
        {
            if (Node.NodeMoveCount == 1)
            {
                return;
            }

            QuickSortMoves(ref Node, 1, Node.NodeMoveCount);
        }

        private static void QuickSortMoves(ref NodeState Node, byte Start, byte Stop)
        {
            byte mid;
            if (Start < Stop)
            {
                mid = PartitionMoves(ref Node, Start, Stop);
                QuickSortMoves(ref Node, Start, (byte)(mid - 1));
                QuickSortMoves(ref Node, (byte)(mid + 1), Stop);
            }
        }

        /// <summary>
        /// Uses the first entry as pivot and puts larger values to the left, so the order is
        /// descending. Byte indexes suffice for at most 100 moves.
        /// </summary>
        private static byte PartitionMoves(ref NodeState Node, byte Start, byte Stop)
        {
            byte retValue;
            int pivot = Node.Move[Node.SortedMovesIndex[Start - 1] - 1].MRSortValue;
            byte i = (byte)(Start + 1);
            byte j = Stop;

            while (i <= j)
            {
                while (i <= Stop && Node.Move[Node.SortedMovesIndex[i - 1] - 1].MRSortValue > pivot)
                {
                    i = (byte)(i + 1);
                }
                while (j > Start && Node.Move[Node.SortedMovesIndex[j - 1] - 1].MRSortValue <= pivot)
                {
                    j = (byte)(j - 1);
                }
                if (i < j)
                {
                    Exchange(ref Node.SortedMovesIndex[i - 1], ref Node.SortedMovesIndex[j - 1]);
                }
            }

            // Puts the pivot at j, its final place.
            Exchange(ref Node.SortedMovesIndex[Start - 1], ref Node.SortedMovesIndex[j - 1]);
            retValue = j;

            return retValue;
        }

        private static void Exchange(ref byte A, ref byte B)
        {
            byte Temp;
            Temp = A;
            A = B;
            B = Temp;
        }

        /// <summary>
        /// Highest is fixed before the loop, but the time check divides by the current
        /// NodeMoveCount.
        /// </summary>
        private static void SearchMoves(ref NodeState Node)
        {
            byte ThisMoveIndex;
            var Highest = Node.NodeMoveCount;
            for (ThisMoveIndex = 1; ThisMoveIndex <= Highest; ThisMoveIndex += 1)
            {
                // The time limit applies at the root once a move has been chosen. Stopping before
                // 66.7% of moves counts as a terminated search at this depth: with 30 moves,
                // stopping at 15 counts, at 21 it does not.
                if (globals.__Global.InprogressMove.CurrentPly == 1 && Node.AtLeastOneMoveFound)
                {
                    globals.__Global.InprogressMove.MoveElapsedTime = DateTime.Now - globals.__Global.InprogressMove.MoveStartTime;
                    if (globals.__Global.InprogressMove.MoveElapsedTime.TotalSeconds >= globals.__Global.GameSettings.AIMoveTimeLimit)
                    {
                        if (ThisMoveIndex / (double)Node.NodeMoveCount < 0.667)
                        {
                            globals.__Global.InprogressGame.LastSearchWasTerminated = true;
                            globals.__Global.InprogressGame.SearchPliesTerminations[globals.__Global.InprogressGame.TimeLimitSearchPlies - 1] = (byte)(globals.__Global.InprogressGame.SearchPliesTerminations[globals.__Global.InprogressGame.TimeLimitSearchPlies - 1] + 1);
                        }

                        return;
                    }
                }

                if (globals.__Global.InprogressMove.CurrentPly < globals.__Global.InprogressGame.TimeLimitSearchPlies)
                {
                    SearchChildNode(ref Node, ref ThisMoveIndex);
                    // A pruned node skips its remaining moves.
                    if (Node.Prune) return;
                }
                else
                {
                    // At the last ply the sequence rating is just the move's net rating.
                    Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRChildBestRating = 0;
                    Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRSequenceToHereRating = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRMoveNetRating;
                    UpdateNodeBest(ref Node, ref ThisMoveIndex);
                }
            }
        }

        /// <summary>
        /// A move becomes best if it is the first, has a higher sequence rating, ties with a higher
        /// net rating, or ties on both with a smaller MCFromLastMove.
        /// </summary>
        private static void UpdateNodeBest(ref NodeState Node, ref byte ThisMoveIndex)
        {
            if (ThisMoveIndex == 1 || Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRSequenceToHereRating > Node.ThisNodeBestRating || (Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRSequenceToHereRating == Node.ThisNodeBestRating && Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRMoveNetRating > Node.Move[Node.SortedMovesIndex[Node.ThisNodeBestIndex - 1] - 1].MRMoveNetRating) || (Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRSequenceToHereRating == Node.ThisNodeBestRating && Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRMoveNetRating == Node.Move[Node.SortedMovesIndex[Node.ThisNodeBestIndex - 1] - 1].MRMoveNetRating && Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCFromLastMove < Node.ThisNodeBestLastMove))
            {
                globals.__Global.InprogressMove.DebugNodeRatingsBetter++;
                Node.ThisNodeBestRating = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRSequenceToHereRating;
                Node.ThisNodeBestIndex = ThisMoveIndex;
                Node.ThisNodeBestLastMove = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCFromLastMove;

                var StopIterativeDeepeningVar = globals.__Global.InprogressMove.CurrentPly;
                // Prunes only from ply 2 up to one before the last. The parent receives
                // ParentMoveNetRating minus this node's best, and that best only rises, so once
                // the difference falls to the parent's best, nothing left can help. For example,
                // parent best 100, parent net 150 and best here 60 give 90, so prune.
                if ((StopIterativeDeepeningVar >= 2) & (StopIterativeDeepeningVar <= (byte)(globals.__Global.InprogressGame.TimeLimitSearchPlies - 1)))
                {
                    if (Node.ParentNodeBestRating >= Node.ParentMoveNetRating - Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRSequenceToHereRating)
                    {
                        Node.Prune = true;
                        globals.__Global.InprogressMove.DebugPrunes = globals.__Global.InprogressMove.DebugPrunes + 1;
                    }
                    else
                    {
                        globals.__Global.InprogressMove.DebugRejectedPrunes = globals.__Global.InprogressMove.DebugRejectedPrunes + 1;
                    }
                }

                // The root records the chosen move, and setting AtLeastOneMoveFound enables the
                // time limit in SearchMoves.
                if (globals.__Global.InprogressMove.CurrentPly == 1)
                {
                    globals.__Global.InprogressMove.BestMoveFromActualRank = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCFromActualRank;
                    globals.__Global.InprogressMove.BestMoveFromX = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCFromX;
                    globals.__Global.InprogressMove.BestMoveFromY = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCFromY;
                    globals.__Global.InprogressMove.BestMoveToX = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCToX;
                    globals.__Global.InprogressMove.BestMoveToY = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCToY;
                    Node.AtLeastOneMoveFound = true;
                }
            }
            else
            {
                globals.__Global.InprogressMove.DebugNodeRatingsWorse++;
            }

            if (globals.__Global.InprogressMove.CurrentPly == 1)
            {
                DebugCode.__Global.WriteDebugMove(ThisMoveIndex, Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1], Node.Prune);
            }
        }

        /// <summary>
        /// Stores this move's info in the current ply's node before recursing. Deeper plies read it
        /// in AttackRating, the protect ratings and NullifyMobileThreatRating.
        /// </summary>
        private static void SearchChildNode(ref NodeState Node, ref byte ThisMoveIndex)
        {
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].ThisNodeMovedInfo.BombProtectMove = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRBombProtectRating > 0;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].ThisNodeMovedInfo.FlagProtectMove = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRFlagProtectRating > 0;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].ThisNodeMovedInfo.MobileThreatMove = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRMobileThreatRating > 0;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].ThisNodeMovedInfo.MoverPieceID = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCFromPieceID;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].ThisNodeMovedInfo.MobileThreatTargetX = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCMobileThreatTargetX;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].ThisNodeMovedInfo.MobileThreatTargetY = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCMobileThreatTargetY;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].ThisNodeMovedInfo.MobileThreatTargetFreeRange = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCMobileThreatTargetFreeRange;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].ThisNodeMovedInfo.MobileThreatRating = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRMobileThreatRating;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].ThisNodeMovedInfo.ContingentRating = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRContingentRating;

            globals.__Global.InprogressMove.DebugNodesRecursed++;
            // The child searches for the other side, with this node's current best as its pruning
            // bound.
            Node.ThisMoveChildNodeBestRating = FindBestMove(Node.OSide, Node.ThisNodeBestRating, ThisMoveIndex, Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCFromX, Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCFromY, Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCToX, Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCToY, Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCMoveResult, Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCScoutMove, Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRMoveNetRating, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCFromY, Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MCFromX]);
            Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRChildBestRating = Node.ThisMoveChildNodeBestRating;
            // Net rating minus the other side's best reply.
            Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRSequenceToHereRating = Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRMoveNetRating - Node.Move[Node.SortedMovesIndex[ThisMoveIndex - 1] - 1].MRChildBestRating;

            UpdateNodeBest(ref Node, ref ThisMoveIndex);
        }

        /// <summary>
        /// Per-call search state, passed by ref through the helpers; board data per ply lives in
        /// InprogressNode.
        /// </summary>
        private struct NodeState
        {
            public byte OSide;
            public byte MoverSide;
            public int ThisNodeBestRating;
            public byte ThisNodeBestIndex;
            public int ThisNodeBestLastMove;
            public int ThisMoveChildNodeBestRating;
            public bool Prune;
            public bool AtLeastOneMoveFound;
            public byte NodeMoveCount;
            public globals.MoveResultSet ParentMoveResult;
            public byte ParentToY;
            public byte ParentToX;
            public globals.SquareInfoRecord ParentFromSquare;
            public bool ParentScoutMove;
            public byte ParentFromY;
            public byte ParentFromX;
            public byte[] SortedMovesIndex;
            public globals.MoveRecord[] Move;
            public int ParentNodeBestRating;
            public int ParentMoveNetRating;
        }

        /// <summary>
        /// Cursor and live count for removing moves in place.
        /// </summary>
        private struct MoveScan
        {
            public byte ThisMove_I, Highest;
        }
    }
}
