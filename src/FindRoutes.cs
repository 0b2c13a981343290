/*
 * Builds, for the search node at the current ply, the lists of pieces whose routes are examined,
 * then runs the route searches over those lists. FindRoutes first clears that node's threat tables
 * and adjacency grid. It then collects side 2's pieces and, when the mover is side 1, side 1's
 * pieces too, storing each piece's rank, ID, value, perceived state and coordinates after
 * FindDistancesFromSquares has filled its route data. The lists then drive the per-piece flag and
 * bomb threat searches, plus the protect, mobile-threat and ply-1 searches for side 1. All state
 * is shared through the globals node indexed by CurrentPly - 1.
 */
namespace FindRoutes {
    public static class __Global {
        /// <summary>
        /// The collection calls must come before the loops, because the loops read the
        /// RoutePieceCount entries and piece arrays they fill. When MoverSide is not 1, only side 2
        /// is collected and searched, and side 1's list is neither rebuilt nor read.
        /// </summary>
        public static void FindRoutes(byte MoverSide) {
            ResetThreatRecords();
            CollectRoutePieces(2);
            if (MoverSide == 1) {
                CollectRoutePieces(1);
            }

            byte pieceIndex;
            // Every loop in this file follows one pattern: the index runs from 1 to the count
            // inclusive, the limit is raised by one so the do-while stops after the last item, and
            // a count of 0 skips the loop. For example, a count of 3 gives a limit of 4 and
            // indices 1, 2, 3. Arrays are 0-based, hence pieceIndex - 1.
            byte pieceLimit = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[1];
            pieceIndex = 1;
            if (pieceIndex <= pieceLimit) {
                pieceLimit++;
                do {
                    // Each side-2 piece is passed with side argument 2 and its stored rank, ID,
                    // coordinates, value and perceived state. The flag search runs before the bomb
                    // search for every piece.
                    SearchForFlagThreatRoutes.__Global.SearchForFlagThreatRoutes(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePieceRank, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePieceID, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePieceX, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePieceY, 2, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePieceValue, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePiecePerceivedState);
                    SearchForBombThreatRoutes.__Global.SearchForBombThreatRoutes(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePieceRank, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePieceID, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePieceX, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePieceY, 2, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePieceValue, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[pieceIndex - 1].RoutePiecePerceivedState);
                    pieceIndex++;
                } while (pieceIndex != pieceLimit);
            }

            if (MoverSide == 1) {
                // The two protect searches run once, before the per-piece loop over side 1's list.
                SearchForAIFlagProtectRoutes.__Global.SearchForAIFlagProtectRoutes();
                SearchForAIBombProtectRoutes.__Global.SearchForAIBombProtectRoutes();
                // pieceLimit is reused here for side 1's count, which is kept in slot 0 of
                // RoutePieceCount.
                pieceLimit = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[0];
                pieceIndex = 1;
                if (pieceIndex <= pieceLimit) {
                    pieceLimit++;
                    do {
                        SearchForFlagThreatRoutes.__Global.SearchForFlagThreatRoutes(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceRank, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceID, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceX, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceY, 1, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceValue, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePiecePerceivedState);
                        SearchForBombThreatRoutes.__Global.SearchForBombThreatRoutes(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceRank, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceID, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceX, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceY, 1, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceValue, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePiecePerceivedState);
                        // Only side-1 pieces get the mobile threat search, and this call takes no
                        // side argument.
                        SearchForAIMobileThreatRoutes.__Global.SearchForAIMobileThreatRoutes(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceRank, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceID, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceX, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceY, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePieceValue, globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[pieceIndex - 1].RoutePiecePerceivedState);
                        pieceIndex++;
                    } while (pieceIndex != pieceLimit);
                }

                // This search runs only at the first ply, after all other side-1 searches.
                if (globals.__Global.InprogressMove.CurrentPly == 1) {
                    SearchForIndefensibleAIFlagRoutes.__Global.SearchForIndefensibleAIFlagRoutes();
                }
            }
        }

        /// <summary>
        /// Clears this ply's node before new results are recorded. It zeroes both threat counts,
        /// replaces the first 40 entries of each threat array with default records, and sets all
        /// 100 cells of the adjacency grid to false, so entries left from an earlier use of this
        /// node are not read as current.
        /// </summary>
        private static void ResetThreatRecords() {
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreatCount = 0;
            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIBombThreatCount = 0;
            byte threatIndex, column, row;
            // Indices 1 to 40 map to array slots 0 to 39.
            byte limit = 40;
            threatIndex = 1;
            if (threatIndex <= limit) {
                limit++;
                do {
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIFlagThreat[threatIndex - 1] = defaultrecords.__Global.GetDefaultThreatRecord();
                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIBombThreat[threatIndex - 1] = defaultrecords.__Global.GetDefaultThreatRecord();
                    threatIndex++;
                } while (threatIndex != limit);
            }

            // This grid is indexed 0-based through row - 1 and column - 1, unlike NodeSquareInfo,
            // which is indexed with y and x directly.
            limit = 10;
            row = 1;
            if (row <= limit) {
                limit++;
                do {
                    byte columnLimit = 10;
                    column = 1;
                    if (column <= columnLimit) {
                        columnLimit++;
                        do {
                            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AdjacentPiecesFound[row - 1, column - 1] = false;
                            column++;
                        } while (column != columnLimit);
                    }

                    row++;
                } while (row != limit);
            }
        }

        /// <summary>
        /// Rebuilds one side's route-piece list by scanning a 10 by 10 board, row by row and column
        /// by column within each row. Side 1 selects squares with SquareID 1 and an ActualRank of 1
        /// to 10. Side 2 selects squares with SquareID 2 and a PerceivedRank of 1 to 10, and may
        /// change a piece's perceived rank on the way. Other MoverSide values do nothing.
        /// </summary>
        private static void CollectRoutePieces(byte MoverSide) {
            // FindDistancesFromSquares writes these flags through ref. Side 1 ignores them. Side 2
            // uses them to decide whether to trial another rank and whether to keep it.
            bool flagRouteFound = false;
            bool bombRouteFound = false;
            bool otherRouteFound = false;
            bool considerGuess;
            byte rank, x, y, savedRank;
            int pieceValue;
            globals.PerceivedSet perceivedState;
            byte rowLimit;
            switch (MoverSide) {
            case 1:
                // Resetting the count rebuilds the list from its first slot. Entries beyond the
                // new count are not cleared.
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[0] = 0;
                rowLimit = 10;
                y = 1;
                if (y <= rowLimit) {
                    rowLimit++;
                    do {
                        byte columnLimit = 10;
                        x = 1;
                        if (x <= columnLimit) {
                            columnLimit++;
                            do {
                                bool isOwnPiece;
                                // NodeSquareInfo is indexed with y and x from 1 to 10 directly,
                                // while SquareRoutesInfo below is indexed with y - 1 and x - 1.
                                if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].SquareID == 1) {
                                    byte squareRank = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].ActualRank;
                                    // Side 1 is judged by ActualRank, whereas side 2 below is
                                    // judged by PerceivedRank.
                                    isOwnPiece = squareRank >= 1 & squareRank <= 10;
                                } else {
                                    isOwnPiece = false;
                                }

                                if (isOwnPiece) {
                                    // The square's route record is reset before
                                    // FindDistancesFromSquares computes fresh routes into it.
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[y - 1, x - 1] = defaultrecords.__Global.GetDefaultRoutesInfoRecord();
                                    rank = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].ActualRank;
                                    perceivedState = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedState;
                                    // The rank range checked above keeps rank - 1 within 0 to 9.
                                    // Column 0 of MobilePieceValue holds side 1's values, and
                                    // column 1 holds side 2's values below.
                                    pieceValue = globals.__Global.ScannerResults.MobilePieceValue[rank - 1, 0];
                                    FindDistancesFromSquares.__Global.FindDistancesFromSquares(rank, x, y, MoverSide, perceivedState, ref flagRouteFound, ref bombRouteFound, ref otherRouteFound);
                                    // The count is raised first and then used minus one as the
                                    // slot, so pieces are appended in scan order.
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[0] = (byte)(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[0] + 1);
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[0] - 1].RoutePieceRank = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].ActualRank;
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[0] - 1].RoutePieceID = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PieceID;
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[0] - 1].RoutePieceValue = pieceValue;
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[0] - 1].RoutePiecePerceivedState = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedState;
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[0] - 1].RoutePieceX = x;
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].AIRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[0] - 1].RoutePieceY = y;
                                }

                                x++;
                            } while (x != columnLimit);
                        }

                        y++;
                    } while (y != rowLimit);
                }

                break;
            case 2:
                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[1] = 0;
                rowLimit = 10;
                y = 1;
                if (y <= rowLimit) {
                    rowLimit++;
                    do {
                        byte columnLimit = 10;
                        x = 1;
                        if (x <= columnLimit) {
                            columnLimit++;
                            do {
                                bool isOpponentPiece;
                                if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].SquareID == 2) {
                                    byte squareRank = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedRank;
                                    isOpponentPiece = squareRank >= 1 & squareRank <= 10;
                                } else {
                                    isOpponentPiece = false;
                                }

                                // A side-2 piece is left out of the list entirely if its perceived
                                // state is PerceivedProtector and its MoveCount is 0.
                                if (isOpponentPiece && !(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedState == globals.PerceivedSet.PerceivedProtector && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].MoveCount == 0)) {
                                    rank = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedRank;
                                    perceivedState = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedState;
                                    byte ply;
                                    // considerGuess allows a rank trial only on plies 1 and 2. A
                                    // PerceivedSpeculative piece always qualifies there. A
                                    // PerceivedThreatIgnorer qualifies under the rules below, and
                                    // every other state never qualifies.
                                    if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedState != globals.PerceivedSet.PerceivedSpeculative) {
                                        switch (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedState) {
                                        case globals.PerceivedSet.PerceivedThreatIgnorer:
                                            ply = globals.__Global.InprogressMove.CurrentPly;
                                            if (ply >= 1 & ply <= 2) {
                                                // A ThreatIgnorer within distance 5 of the AI flag
                                                // with a rank outside 1 to 4 qualifies at once,
                                                // regardless of when it was last guessed.
                                                if (Distance.__Global.Distance(y, x, globals.__Global.InprogressGame.AIFlagY, globals.__Global.InprogressGame.AIFlagX) <= 5 && !(rank >= 1 & rank <= 4)) {
                                                    considerGuess = true;
                                                } else if (globals.__Global.InprogressGame.CurrentMove - globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].GuessMove <= 2) {
                                                    considerGuess = false;
                                                } else {
                                                    considerGuess = true;
                                                }
                                            } else {
                                                considerGuess = false;
                                            }

                                            break;
                                        default:
                                            considerGuess = false;
                                            break;
                                        }
                                    } else {
                                        ply = globals.__Global.InprogressMove.CurrentPly;
                                        considerGuess = ply >= 1 & ply <= 2;
                                    }

                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[y - 1, x - 1] = defaultrecords.__Global.GetDefaultRoutesInfoRecord();
                                    // First pass, using the piece's current perceived rank. Its
                                    // flags decide whether a trial is needed.
                                    FindDistancesFromSquares.__Global.FindDistancesFromSquares(rank, x, y, MoverSide, perceivedState, ref flagRouteFound, ref bombRouteFound, ref otherRouteFound);
                                    if (considerGuess && !flagRouteFound && !bombRouteFound) {
                                        bool inNearRows;
                                        // The rank-9 trial applies only to pieces not already at
                                        // rank 9 and standing in rows 1 to 4.
                                        if (globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedRank != 9) {
                                            inNearRows = y >= 1 & y <= 4;
                                        } else {
                                            inNearRows = false;
                                        }

                                        // The trial also needs either the AI flag not to be
                                        // bombed, or both OnboardPieceCount entries [9,0] and
                                        // [0,1] to be nonzero.
                                        if (inNearRows && (!globals.__Global.InprogressGame.AIFlagIsBombed || (globals.__Global.ScannerResults.OnboardPieceCount[9, 0] != 0 && globals.__Global.ScannerResults.OnboardPieceCount[0, 1] != 0))) {
                                            savedRank = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedRank;
                                            // Both the square and the local rank are changed, so a
                                            // kept trial carries through to the value lookup and
                                            // the stored entry.
                                            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedRank = 9;
                                            rank = 9;
                                            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[y - 1, x - 1] = defaultrecords.__Global.GetDefaultRoutesInfoRecord();
                                            FindDistancesFromSquares.__Global.FindDistancesFromSquares(rank, x, y, MoverSide, perceivedState, ref flagRouteFound, ref bombRouteFound, ref otherRouteFound);
                                            // The rank-9 trial is kept if it yields a flag route
                                            // or an other route. The rank-8 trial below instead
                                            // requires a flag route or a bomb route.
                                            if (flagRouteFound || otherRouteFound) {
                                                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedState = globals.PerceivedSet.PerceivedRouteThreatener;
                                                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].GuessMove = globals.__Global.InprogressGame.CurrentMove;
                                                // When kept, the square is marked
                                                // PerceivedRouteThreatener and stamped with the
                                                // current move, which starts the two-move wait
                                                // checked above.
                                                GuessPiece.__Global.GuessPiece(9, 9, x, y, globals.PerceivedSet.PerceivedRouteThreatener);
                                            } else {
                                                // On rejection, the rank is restored and routes are
                                                // recomputed with it, so the flags tested next
                                                // reflect the restored rank rather than the trial.
                                                globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedRank = savedRank;
                                                rank = savedRank;
                                                FindDistancesFromSquares.__Global.FindDistancesFromSquares(rank, x, y, MoverSide, perceivedState, ref flagRouteFound, ref bombRouteFound, ref otherRouteFound);
                                            }
                                        }
                                    }

                                    // The rank-8 trial runs for any piece not already at rank 8
                                    // that still lacks a flag route and a bomb route. This
                                    // includes a piece just kept at rank 9 through an other route
                                    // only; in that case a failed trial restores it to 9.
                                    if (considerGuess && !flagRouteFound && !bombRouteFound && globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedRank != 8) {
                                        savedRank = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedRank;
                                        globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedRank = 8;
                                        rank = 8;
                                        globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].SquareRoutesInfo[y - 1, x - 1] = defaultrecords.__Global.GetDefaultRoutesInfoRecord();
                                        // The perceivedState passed here is the value read before
                                        // any trial, even if the square was just marked
                                        // PerceivedRouteThreatener.
                                        FindDistancesFromSquares.__Global.FindDistancesFromSquares(rank, x, y, MoverSide, perceivedState, ref flagRouteFound, ref bombRouteFound, ref otherRouteFound);
                                        if (flagRouteFound || bombRouteFound) {
                                            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedState = globals.PerceivedSet.PerceivedRouteThreatener;
                                            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].GuessMove = globals.__Global.InprogressGame.CurrentMove;
                                            GuessPiece.__Global.GuessPiece(8, 8, x, y, globals.PerceivedSet.PerceivedRouteThreatener);
                                        } else {
                                            globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedRank = savedRank;
                                            rank = savedRank;
                                            FindDistancesFromSquares.__Global.FindDistancesFromSquares(rank, x, y, MoverSide, perceivedState, ref flagRouteFound, ref bombRouteFound, ref otherRouteFound);
                                        }
                                    }

                                    // rank now holds the final perceived rank, whether original, 9
                                    // or 8, so the value matches the rank stored below.
                                    pieceValue = globals.__Global.ScannerResults.MobilePieceValue[rank - 1, 1];
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[1] = (byte)(globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[1] + 1);
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[1] - 1].RoutePieceRank = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedRank;
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[1] - 1].RoutePieceID = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PieceID;
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[1] - 1].RoutePieceValue = pieceValue;
                                    // The stored state is read back from the square, so it is
                                    // PerceivedRouteThreatener if a trial was kept.
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[1] - 1].RoutePiecePerceivedState = globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].NodeSquareInfo[y, x].PerceivedState;
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[1] - 1].RoutePieceX = x;
                                    globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].OpponentRoutePiece[globals.__Global.InprogressNode[globals.__Global.InprogressMove.CurrentPly - 1].RoutePieceCount[1] - 1].RoutePieceY = y;
                                }

                                x++;
                            } while (x != columnLimit);
                        }

                        y++;
                    } while (y != rowLimit);
                }

                break;
            }
        }
    }
}
