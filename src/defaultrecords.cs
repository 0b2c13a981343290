/*
 * Supplies factory functions that build each game record with neutral starting values, plus two
 * functions that copy a SquareInfoRecord or a MoveRecord field by field. Most fields start at
 * false, 0 or PerceivedNone. The exceptions are FirstMove and MCFromFirstMove at 1000, three
 * MoveRecord ratings at -5000, MCMoveResult at MoveResultToVacantSquare, and Access at
 * AccessNotEvaluated. Larger defaults call the smaller factories, so every nested record and array
 * element is built fresh on each call. Code that compares against a default must allow for the
 * non-zero starting values.
 */
using globals;
namespace defaultrecords
{
    public static class __Global
    {
        /// <summary>
        /// The three move-kind flags start false, and both the mover id and the contingent rating
        /// start at 0.
        /// </summary>
        public static SequenceMoveRecord GetDefaultSequenceMoveRecord()
        {
            SequenceMoveRecord s = new SequenceMoveRecord {BombProtectMove = false, FlagProtectMove = false, MobileThreatMove = false, MoverPieceID = 0, ContingentRating = 0};
            return s;
        }

        public static ThreatRecord GetDefaultThreatRecord()
        {
            // Threatener and target coordinates of 0 fall outside the 1-to-10 range the board
            // loops use, so a fresh record names no square. ThreatIntercepted starts false.
            ThreatRecord s = new ThreatRecord {ThreatIntercepted = false, ThreatenerPieceID = 0, ThreatenerPieceRank = 0, ThreatenerX = 0, ThreatenerY = 0, ThreatTargetX = 0, ThreatTargetY = 0, ThreatInterceptValue = 0, ThreatInterceptValueNeg = 0};
            return s;
        }

        public static DimensionRecord GetDefaultDimensionRecord()
        {
            DimensionRecord s = new DimensionRecord {DimensionX = 0, DimensionY = 0};
            return s;
        }

        public static ShieldingSquareRecord GetDefaultShieldingSquareRecord()
        {
            // Shielded coordinates of 0 likewise name no board square. LikelyFlagProtector starts
            // false and the strength starts at 0.
            ShieldingSquareRecord s = new ShieldingSquareRecord {LikelyFlagProtector = false, ShieldingStrength = 0, ShieldingShieldedX = 0, ShieldingShieldedY = 0};
            return s;
        }

        public static ShieldedSquareRecord GetDefaultShieldedSquareRecord()
        {
            ShieldedSquareRecord s = new ShieldedSquareRecord {ShieldedStrength = 0};
            return s;
        }

        public static WeightedOddsRecord GetDefaultWeightedOddsRecord()
        {
            WeightedOddsRecord s = new WeightedOddsRecord {WeightedOddsBomb = 0, WeightedOddsFlag = 0, WeightedOddsMobile = 0};
            return s;
        }

        public static UUScoreRecord GetDefaultUUScoreRecord()
        {
            UUScoreRecord s = new UUScoreRecord {UUScoreBomb = 0.0d, UUScoreFlag = 0.0d, UUScoreMobile = 0.0d};
            return s;
        }

        /// <summary>
        /// Each of the six route arrays has exactly three slots, indexed 0 to 2 through Looper - 1.
        /// Every slot gets its own RouteSquareRecord at 0,0, so no element is left unset.
        /// </summary>
        public static ToSquaresRecord GetDefaultToSquaresRecord()
        {
            byte Looper;
            // PriorSquare is allocated inside the initializer, while the other five arrays are
            // allocated after it. All six are filled by the loops that follow.
            ToSquaresRecord s = new ToSquaresRecord {BombProtectNextSquares = 0, BombThreatNextSquares = 0, FlagProtectNextSquares = 0, FlagThreatNextSquares = 0, MobileThreatNextSquares = 0, PriorSquares = 0, ToSquareDistance = 0, PriorSquare = new RouteSquareRecord[3]};
            for (Looper = 1; Looper <= 3; Looper++)
            {
                s.PriorSquare[Looper - 1] = new RouteSquareRecord {RouteSquareX = 0, RouteSquareY = 0};
            }

            s.BombProtectNextSquare = new RouteSquareRecord[3];
            for (Looper = 1; Looper <= 3; Looper++)
            {
                s.BombProtectNextSquare[Looper - 1] = new RouteSquareRecord {RouteSquareX = 0, RouteSquareY = 0};
            }

            s.BombThreatNextSquare = new RouteSquareRecord[3];
            for (Looper = 1; Looper <= 3; Looper++)
            {
                s.BombThreatNextSquare[Looper - 1] = new RouteSquareRecord {RouteSquareX = 0, RouteSquareY = 0};
            }

            s.FlagProtectNextSquare = new RouteSquareRecord[3];
            for (Looper = 1; Looper <= 3; Looper++)
            {
                s.FlagProtectNextSquare[Looper - 1] = new RouteSquareRecord {RouteSquareX = 0, RouteSquareY = 0};
            }

            s.FlagThreatNextSquare = new RouteSquareRecord[3];
            for (Looper = 1; Looper <= 3; Looper++)
            {
                s.FlagThreatNextSquare[Looper - 1] = new RouteSquareRecord {RouteSquareX = 0, RouteSquareY = 0};
            }

            s.MobileThreatNextSquare = new RouteSquareRecord[3];
            for (Looper = 1; Looper <= 3; Looper++)
            {
                s.MobileThreatNextSquare[Looper - 1] = new RouteSquareRecord {RouteSquareX = 0, RouteSquareY = 0};
            }

            // Access is set only after every array is filled, so the finished record reads as not
            // yet evaluated.
            s.Access = AccessSet.AccessNotEvaluated;
            return s;
        }

        public static MoveHistoryRecord GetDefaultMoveHistoryRecord()
        {
            // Piece ids and coordinates all start at 0, which matches no square on the 1-to-10
            // board.
            MoveHistoryRecord s = new MoveHistoryRecord {MHFromPieceID = 0, MHFromX = 0, MHFromY = 0, MHToPieceID = 0, MHToX = 0, MHToY = 0};
            return s;
        }

        public static SquareInfoRecord GetDefaultSquareInfoRecord()
        {
            // FirstMove starts at 1000, while GuessMove, LastMove and MoveCount start at 0. A
            // MoveCount of 0 is what CountPieces and DiscardGuessesAfterMoveLimit treat as
            // unmoved. SquareID 0 is neither side 1 nor side 2, so CountPieces skips a default
            // square.
            SquareInfoRecord s = new SquareInfoRecord
            {
                CapturedBomb = false,
                ShieldBomb = false,
                ActualRank = 0,
                FreeRange = 0,
                PerceivedRank = 0,
                PieceID = 0,
                SquareID = 0,
                FirstMove = 1000,
                GuessMove = 0,
                LastMove = 0,
                MoveCount = 0,
                PerceivedState = PerceivedSet.PerceivedNone
            };
            return s;
        }

        public static AdjacentPiecesRecord GetDefaultAdjacentPiecesRecord()
        {
            // Both perceived states start at PerceivedNone rather than PerceivedKnown, and the spy
            // flag and both counts start cleared.
            AdjacentPiecesRecord s = new AdjacentPiecesRecord {AdjacentSpy = false, AdjacentGuessedPieces = 0, AdjacentUUs = 0, StrongestPieceRank = 0, StrongestPerceivedState = PerceivedSet.PerceivedNone, SpyPerceivedState = PerceivedSet.PerceivedNone};
            return s;
        }

        public static AdjacentRiskRecord GetDefaultAdjacentRiskRecord()
        {
            // All seven flags start false and both risk counts start at 0.
            AdjacentRiskRecord s = new AdjacentRiskRecord {RiskDrawAttacked = false, RiskStrongerMobileAttacked = false, ProtectedFromStrongerAttack = false, ProtectorFromStrongerIsKnown = false, ProtectorSpy = false, ProtectorSpyIsKnown = false, StrongerIsKnown = false, GPAttackRisks = 0, UUAttackRisks = 0};
            return s;
        }

        public static MoveRecord GetDefaultMoveRecord()
        {
            // MRChildBestRating, MRMoveNetRating and MRSequenceToHereRating start at -5000, while
            // every other rating starts at 0. MCFromFirstMove matches the 1000 used for
            // SquareInfoRecord.FirstMove. Each of the four adjacency records and the two risk
            // records comes from its own factory call.
            MoveRecord s = new MoveRecord
            {
                MCScoutMove = false,
                MCTrappedPiece = false,
                MCTrappedPieceAttack = false,
                MCFromActualRank = 0,
                MCFromPieceID = 0,
                MCFromPieceRankToUse = 0,
                MCFromSquareID = 0,
                MCFromX = 0,
                MCFromY = 0,
                MCMobileThreatTargetFreeRange = 0,
                MCMobileThreatTargetPieceID = 0,
                MCMobileThreatTargetX = 0,
                MCMobileThreatTargetY = 0,
                MCToPieceID = 0,
                MCToPerceivedRank = 0,
                MCToSquareID = 0,
                MCToX = 0,
                MCToY = 0,
                MCFromMoveCount = 0,
                MCFromFirstMove = 1000,
                MCFromLastMove = 0,
                MCFromPieceValue = 0,
                MCToMoveCount = 0,
                MCToPieceValue = 0,
                MCFromPerceivedState = PerceivedSet.PerceivedNone,
                MCToPerceivedState = PerceivedSet.PerceivedNone,
                MCFromRiskToLose = GetDefaultAdjacentRiskRecord(),
                MCToRiskToLose = GetDefaultAdjacentRiskRecord(),
                MCFromStrAdjacentDefenderPiece = GetDefaultAdjacentPiecesRecord(),
                MCFromStrAdjacentMoverPiece = GetDefaultAdjacentPiecesRecord(),
                MCToStrAdjacentDefenderPiece = GetDefaultAdjacentPiecesRecord(),
                MCToStrAdjacentMoverPiece = GetDefaultAdjacentPiecesRecord(),
                MCMoveResult = MoveResultSet.MoveResultToVacantSquare,
                MRAdjacencyGPRiskRating = 0,
                MRAdjacencyKnownStrongerLastPlyRating = 0,
                MRAdjacencyKnownStrongerFleeRating = 0,
                MRAdjacencyKnownStrongerFreeRangeRating = 0,
                MRAdjacencyNoRevealProtectorRating = 0,
                MRAdjacencyUUsRiskRating = 0,
                MRAttackRating = 0,
                MRBombProtectRating = 0,
                MRBombThreatRating = 0,
                MRChildBestRating = -5000,
                MRContingentRating = 0,
                MRFlagProtectRating = 0,
                MRFlagThreatRating = 0,
                MRMobileThreatRating = 0,
                MRMoveDirectionRating = 0,
                MRMoveNetRating = -5000,
                MRNullifyMobileThreatRating = 0,
                MRRevealPieceRankAttackRating = 0,
                MRRevealMoverPenaltyRating = 0,
                MRSequenceToHereRating = -5000,
                MRSortValue = 0
            };
            return s;
        }

        public static RoutesInfoRecord GetDefaultRoutesInfoRecord()
        {
            // Each of the five route kinds has a flag, a piece id, and a value with its Neg
            // counterpart, all starting false or 0. Only the mobile threat route also carries
            // target coordinates.
            RoutesInfoRecord s = new RoutesInfoRecord
            {
                BombProtectRoute = false,
                BombThreatRoute = false,
                FlagProtectRoute = false,
                FlagThreatRoute = false,
                MobileThreatRoute = false,
                BombProtectThreatenerPieceID = 0,
                BombThreatTargetPieceID = 0,
                FlagProtectThreatenerPieceID = 0,
                FlagThreatTargetPieceID = 0,
                MobileThreatTargetPieceID = 0,
                MobileThreatTargetX = 0,
                MobileThreatTargetY = 0,
                BombProtectValue = 0,
                BombProtectValueNeg = 0,
                BombThreatValue = 0,
                BombThreatValueNeg = 0,
                FlagProtectValue = 0,
                FlagProtectValueNeg = 0,
                FlagThreatValue = 0,
                FlagThreatValueNeg = 0,
                MobileThreatValue = 0,
                MobileThreatValueNeg = 0
            };
            return s;
        }

        public static RoutePieceRecord GetDefaultRoutePieceRecord()
        {
            // A piece id of 0 and coordinates of 0,0 name no board square, and the perceived state
            // starts as PerceivedNone.
            RoutePieceRecord s = new RoutePieceRecord {RoutePieceID = 0, RoutePieceRank = 0, RoutePieceX = 0, RoutePieceY = 0, RoutePieceValue = 0, RoutePiecePerceivedState = PerceivedSet.PerceivedNone};
            return s;
        }

        /// <summary>
        /// Copies the twelve fields that GetDefaultSquareInfoRecord sets, one by one, into the
        /// existing ToRecord instead of replacing it. Any field not listed here keeps its old value
        /// in ToRecord.
        /// </summary>
        public static void AssignSquareInfoRecord(SquareInfoRecord FromRecord, ref SquareInfoRecord ToRecord)
        {
            ToRecord.CapturedBomb = FromRecord.CapturedBomb;
            ToRecord.ShieldBomb = FromRecord.ShieldBomb;
            ToRecord.ActualRank = FromRecord.ActualRank;
            ToRecord.FreeRange = FromRecord.FreeRange;
            ToRecord.PerceivedRank = FromRecord.PerceivedRank;
            ToRecord.PieceID = FromRecord.PieceID;
            ToRecord.SquareID = FromRecord.SquareID;
            ToRecord.FirstMove = FromRecord.FirstMove;
            ToRecord.GuessMove = FromRecord.GuessMove;
            ToRecord.LastMove = FromRecord.LastMove;
            ToRecord.MoveCount = FromRecord.MoveCount;
            ToRecord.PerceivedState = FromRecord.PerceivedState;
        }

        /// <summary>
        /// Copies each field that GetDefaultMoveRecord sets, one assignment at a time; fields not
        /// listed keep their old values in ToRecord. The six adjacency and risk records are
        /// assigned whole. Whether ToRecord then shares them with FromRecord depends on whether
        /// those types are classes or structs.
        /// </summary>
        public static void AssignMoveRecord(MoveRecord FromRecord, ref MoveRecord ToRecord)
        {
            ToRecord.MCTrappedPieceAttack = FromRecord.MCTrappedPieceAttack;
            ToRecord.MCTrappedPiece = FromRecord.MCTrappedPiece;
            ToRecord.MCScoutMove = FromRecord.MCScoutMove;
            ToRecord.MCFromActualRank = FromRecord.MCFromActualRank;
            ToRecord.MCFromPieceID = FromRecord.MCFromPieceID;
            ToRecord.MCFromPieceRankToUse = FromRecord.MCFromPieceRankToUse;
            ToRecord.MCFromSquareID = FromRecord.MCFromSquareID;
            ToRecord.MCFromX = FromRecord.MCFromX;
            ToRecord.MCFromY = FromRecord.MCFromY;
            ToRecord.MCMobileThreatTargetFreeRange = FromRecord.MCMobileThreatTargetFreeRange;
            ToRecord.MCMobileThreatTargetPieceID = FromRecord.MCMobileThreatTargetPieceID;
            ToRecord.MCMobileThreatTargetX = FromRecord.MCMobileThreatTargetX;
            ToRecord.MCMobileThreatTargetY = FromRecord.MCMobileThreatTargetY;
            ToRecord.MCToPieceID = FromRecord.MCToPieceID;
            ToRecord.MCToPerceivedRank = FromRecord.MCToPerceivedRank;
            ToRecord.MCToSquareID = FromRecord.MCToSquareID;
            ToRecord.MCToX = FromRecord.MCToX;
            ToRecord.MCToY = FromRecord.MCToY;
            ToRecord.MCFromMoveCount = FromRecord.MCFromMoveCount;
            ToRecord.MCFromFirstMove = FromRecord.MCFromFirstMove;
            ToRecord.MCFromLastMove = FromRecord.MCFromLastMove;
            ToRecord.MCFromPieceValue = FromRecord.MCFromPieceValue;
            ToRecord.MCToMoveCount = FromRecord.MCToMoveCount;
            ToRecord.MCToPieceValue = FromRecord.MCToPieceValue;
            ToRecord.MCFromPerceivedState = FromRecord.MCFromPerceivedState;
            ToRecord.MCToPerceivedState = FromRecord.MCToPerceivedState;
            ToRecord.MCFromRiskToLose = FromRecord.MCFromRiskToLose;
            ToRecord.MCToRiskToLose = FromRecord.MCToRiskToLose;
            ToRecord.MCFromStrAdjacentDefenderPiece = FromRecord.MCFromStrAdjacentDefenderPiece;
            ToRecord.MCFromStrAdjacentMoverPiece = FromRecord.MCFromStrAdjacentMoverPiece;
            ToRecord.MCToStrAdjacentDefenderPiece = FromRecord.MCToStrAdjacentDefenderPiece;
            ToRecord.MCToStrAdjacentMoverPiece = FromRecord.MCToStrAdjacentMoverPiece;
            ToRecord.MCMoveResult = FromRecord.MCMoveResult;
            ToRecord.MRAdjacencyGPRiskRating = FromRecord.MRAdjacencyGPRiskRating;
            ToRecord.MRAdjacencyKnownStrongerLastPlyRating = FromRecord.MRAdjacencyKnownStrongerLastPlyRating;
            ToRecord.MRAdjacencyKnownStrongerFreeRangeRating = FromRecord.MRAdjacencyKnownStrongerFreeRangeRating;
            ToRecord.MRAdjacencyKnownStrongerFleeRating = FromRecord.MRAdjacencyKnownStrongerFleeRating;
            ToRecord.MRAdjacencyNoRevealProtectorRating = FromRecord.MRAdjacencyNoRevealProtectorRating;
            ToRecord.MRAdjacencyUUsRiskRating = FromRecord.MRAdjacencyUUsRiskRating;
            ToRecord.MRAttackRating = FromRecord.MRAttackRating;
            ToRecord.MRBombProtectRating = FromRecord.MRBombProtectRating;
            ToRecord.MRBombThreatRating = FromRecord.MRBombThreatRating;
            ToRecord.MRChildBestRating = FromRecord.MRChildBestRating;
            ToRecord.MRContingentRating = FromRecord.MRContingentRating;
            ToRecord.MRFlagProtectRating = FromRecord.MRFlagProtectRating;
            ToRecord.MRFlagThreatRating = FromRecord.MRFlagThreatRating;
            ToRecord.MRMobileThreatRating = FromRecord.MRMobileThreatRating;
            ToRecord.MRMoveDirectionRating = FromRecord.MRMoveDirectionRating;
            ToRecord.MRMoveNetRating = FromRecord.MRMoveNetRating;
            ToRecord.MRNullifyMobileThreatRating = FromRecord.MRNullifyMobileThreatRating;
            ToRecord.MRRevealPieceRankAttackRating = FromRecord.MRRevealPieceRankAttackRating;
            ToRecord.MRRevealMoverPenaltyRating = FromRecord.MRRevealMoverPenaltyRating;
            ToRecord.MRSequenceToHereRating = FromRecord.MRSequenceToHereRating;
            ToRecord.MRSortValue = FromRecord.MRSortValue;
        }
    }
}
