/*
 * Scans the four neighbours of a square in the search node one ply back and summarises those whose
 * SquareID equals SideToUse. It reports the strongest rank among ranks 1 to 10, taken as the
 * lowest number, together with its perceived state. It also reports whether a rank 10 piece is
 * adjacent, how many ranked neighbours are not perceived as known, and how many are rank 13. The
 * result is reset first, then a nested helper folds each matching neighbour into it, so the
 * StandardOrder sequence decides ties.
 */
using globals;
using static globals.__Global;

namespace AdjacentStrongestPiecesInfoAsSeenByAI
{
    public static class __Global
    {
        public static AdjacentPiecesRecord AdjacentStrongestPiecesInfoAsSeenByAI(byte PieceX, byte PieceY, byte SideToUse)
        {
            byte direction;
            byte adjacentX;
            byte adjacentY;
            const byte pieceRankSpy = 10;
            var result = new AdjacentPiecesRecord();

            void UpdateAdjacentPieceInfo(byte ThisX, byte ThisY)
            {
                byte thesePiecesRank = 0;
                // Side 1 reads the true rank and side 2 the perceived rank; any other SideToUse
                // leaves 0, which matches no case below, so that neighbour adds nothing.
                switch (SideToUse)
                {
                    case 1:
                        {
                            thesePiecesRank = InprogressNode[InprogressMove.CurrentPly - 1].NodeSquareInfo[ThisY, ThisX].ActualRank;
                            break;
                        }
                    case 2:
                        {
                            thesePiecesRank = InprogressNode[InprogressMove.CurrentPly - 1].NodeSquareInfo[ThisY, ThisX].PerceivedRank;
                            break;
                        }
                }

                switch (thesePiecesRank)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                        {
                            // Strict less-than keeps the first neighbour seen when two share the
                            // strongest rank, so its perceived state is the one reported.
                            if (thesePiecesRank < result.StrongestPieceRank)
                            {
                                result.StrongestPieceRank = thesePiecesRank;
                                result.StrongestPerceivedState =
                                    InprogressNode[InprogressMove.CurrentPly - 1].NodeSquareInfo[ThisY, ThisX].PerceivedState;
                            }
                            if (thesePiecesRank == pieceRankSpy)
                                {
                                result.AdjacentSpy = true;
                                result.SpyPerceivedState = InprogressNode[InprogressMove.CurrentPly - 1].NodeSquareInfo[ThisY, ThisX].PerceivedState;
                            }
                            if (InprogressNode[InprogressMove.CurrentPly-1].NodeSquareInfo[ThisY, ThisX].PerceivedState !=
                                PerceivedSet.PerceivedKnown)
                            {
                                result.AdjacentGuessedPieces =
                                    (byte)(result.AdjacentGuessedPieces + 1);
                            }
                            break;
                        }
                    // Rank 13 only bumps the UU count; ranks 0, 11, 12 and above 13 fall through
                    // untouched.
                    case 13:
                        {
                            result.AdjacentUUs = (byte)(result.AdjacentUUs + 1);
                            break;
                        }
                }
            }

            result.AdjacentSpy = false;
            result.AdjacentGuessedPieces = 0;
            result.AdjacentUUs = 0;
            // 255 marks that no ranked neighbour was found; neighbours ranked 4, 10 and 13 give
            // StrongestPieceRank 4, AdjacentSpy true and AdjacentUUs 1.
            result.StrongestPieceRank = 255;
            result.SpyPerceivedState = PerceivedSet.PerceivedNone;
            result.StrongestPerceivedState = PerceivedSet.PerceivedNone;

            for (direction = 1; direction <= 4; direction++)
            {
                adjacentX = (byte)(PieceX + GameBoard.StandardOrder[direction - 1].DimensionX);
                adjacentY = (byte)(PieceY + GameBoard.StandardOrder[direction - 1].DimensionY);
                // CurrentPly must be at least 1, because CurrentPly - 1 selects the node; SquareID
                // is compared directly with the side number.
                if (InprogressNode[InprogressMove.CurrentPly - 1].NodeSquareInfo[adjacentY, adjacentX].SquareID ==
                        SideToUse)
                {
                    UpdateAdjacentPieceInfo(adjacentX, adjacentY);
                }
            }

            return result;
        }
    }
}
