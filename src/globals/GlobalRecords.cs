/*
 * Declares the data records behind the AI's global state: board geometry and setup buffers, game
 * settings, the live game and its history, the move being searched, per-ply search nodes and
 * scanner statistics. None of the classes has methods or constructors; each holds only internal
 * fields, so only code in this assembly reads or writes them. Array fields are allocated by their
 * initialisers whenever a record is created. Arrays of record types start with null elements that
 * must be filled before any field is read through them. System is imported for the DateTime and
 * TimeSpan fields.
 */
using System;

namespace globals
{
    /// <summary>
    /// One square on a route, held as a pair of byte coordinates; ToSquaresRecord keeps up to three
    /// of these per route kind.
    /// </summary>
    public class RouteSquareRecord
    {
        internal byte RouteSquareX;
        internal byte RouteSquareY;
    }

    /// <summary>
    /// Filled by AdjacentStrongestPiecesInfoAsSeenByAI. StrongestPieceRank holds the lowest rank
    /// found among ranks 1 to 10, or 255 when there is none. AdjacentUUs counts rank 13 neighbours,
    /// and AdjacentGuessedPieces counts ranked neighbours whose PerceivedState is not
    /// PerceivedKnown.
    /// </summary>
    public class AdjacentPiecesRecord
    {
        internal bool AdjacentSpy;
        internal byte AdjacentGuessedPieces;
        internal byte AdjacentUUs;
        internal byte StrongestPieceRank;
        internal PerceivedSet SpyPerceivedState;
        internal PerceivedSet StrongestPerceivedState;
    }

    /// <summary>
    /// Held twice per MoveRecord, once for the from square and once for the to square.
    /// </summary>
    public class AdjacentRiskRecord
    {
        internal bool ProtectedFromStrongerAttack;
        internal bool ProtectorFromStrongerIsKnown;
        internal bool ProtectorSpy;
        internal bool ProtectorSpyIsKnown;
        internal bool RiskDrawAttacked;
        internal bool RiskStrongerMobileAttacked;
        internal bool StrongerIsKnown;
        internal byte GPAttackRisks;
        internal byte UUAttackRisks;
    }

    /// <summary>
    /// InprogressNodeRecord holds two 40-entry arrays of these, AIRoutePiece and
    /// OpponentRoutePiece.
    /// </summary>
    public class RoutePieceRecord
    {
        internal byte RoutePieceID;
        internal byte RoutePieceRank;
        internal byte RoutePieceX;
        internal byte RoutePieceY;
        internal int RoutePieceValue;
        internal PerceivedSet RoutePiecePerceivedState;
    }

    public class ReadWriteListRecord
    {
        internal byte ReadWriteX;
        internal byte ReadWriteY;
    }

    /// <summary>
    /// Each instance allocates six three-element arrays, indices 0 to 2. SquareToSquares in
    /// InprogressNodeRecord has 10 x 10 x 10 x 10 = 10,000 slots of this type, so every entry
    /// filled there brings its own object plus six arrays.
    /// </summary>
    public class ToSquaresRecord
    {
        internal byte BombProtectNextSquares;
        internal byte BombThreatNextSquares;
        internal byte FlagProtectNextSquares;
        internal byte FlagThreatNextSquares;
        internal byte MobileThreatNextSquares;
        internal byte PriorSquares;
        internal byte ToSquareDistance;
        internal AccessSet Access;
        internal RouteSquareRecord[] BombProtectNextSquare = new RouteSquareRecord[3];
        internal RouteSquareRecord[] BombThreatNextSquare = new RouteSquareRecord[3];
        internal RouteSquareRecord[] FlagProtectNextSquare = new RouteSquareRecord[3];
        internal RouteSquareRecord[] FlagThreatNextSquare = new RouteSquareRecord[3];
        internal RouteSquareRecord[] MobileThreatNextSquare = new RouteSquareRecord[3];
        internal RouteSquareRecord[] PriorSquare = new RouteSquareRecord[3];
    }

    /// <summary>
    /// Each int value field is paired with a Neg twin; one record per cell of the 10 by 10
    /// SquareRoutesInfo grid.
    /// </summary>
    public class RoutesInfoRecord
    {
        internal bool BombProtectRoute;
        internal bool BombThreatRoute;
        internal bool FlagProtectRoute;
        internal bool FlagThreatRoute;
        internal bool MobileThreatRoute;
        internal byte BombProtectThreatenerPieceID;
        internal byte BombThreatTargetPieceID;
        internal byte FlagProtectThreatenerPieceID;
        internal byte FlagThreatTargetPieceID;
        internal byte MobileThreatTargetFreeRange;
        internal byte MobileThreatTargetPieceID;
        internal byte MobileThreatTargetX;
        internal byte MobileThreatTargetY;
        internal int BombProtectValue;
        internal int BombProtectValueNeg;
        internal int BombThreatValue;
        internal int BombThreatValueNeg;
        internal int FlagProtectValue;
        internal int FlagProtectValueNeg;
        internal int FlagThreatValue;
        internal int FlagThreatValueNeg;
        internal int MobileThreatValue;
        internal int MobileThreatValueNeg;
    }

    /// <summary>
    /// Three byte odds, for the bomb, flag and mobile cases, stored in the 10 by 10 WeightedOdds
    /// grid.
    /// </summary>
    public class WeightedOddsRecord
    {
        internal byte WeightedOddsBomb;
        internal byte WeightedOddsFlag;
        internal byte WeightedOddsMobile;
    }

    /// <summary>
    /// Double-valued counterpart of WeightedOddsRecord, kept twice in ScannerResultsRecord as
    /// UUScore and UUScoreScratch.
    /// </summary>
    public class UUScoreRecord
    {
        internal double UUScoreBomb;
        internal double UUScoreFlag;
        internal double UUScoreMobile;
    }

    /// <summary>
    /// AdjacentStrongestPiecesInfoAsSeenByAI compares SquareID with a side number, 1 or 2, and
    /// AdjacentOpponentUUCount tests it for being above zero. ActualRank is read for side 1 and
    /// PerceivedRank for side 2, and ranks 1 to 10 and 13 are the values those readers act on.
    /// </summary>
    public class SquareInfoRecord
    {
        internal bool CapturedBomb;
        internal bool ShieldBomb;
        internal byte ActualRank;
        internal byte FreeRange;
        internal byte PerceivedRank;
        internal byte PieceID;
        internal byte SquareID;
        internal int FirstMove;
        internal int GuessMove;
        internal int LastMove;
        internal int MoveCount;
        internal PerceivedSet PerceivedState;
    }

    public class ThreatRecord
    {
        internal bool ThreatIntercepted;
        internal byte ThreatenerPieceID;
        internal byte ThreatenerPieceRank;
        internal byte ThreatenerX;
        internal byte ThreatenerY;
        internal byte ThreatTargetX;
        internal byte ThreatTargetY;
        internal int ThreatInterceptValue;
        internal int ThreatInterceptValueNeg;
    }

    /// <summary>
    /// Signed int components let an offset step in either direction; neighbour scans add them to
    /// byte coordinates and cast the sum back to byte.
    /// </summary>
    public class DimensionRecord
    {
        internal int DimensionX;
        internal int DimensionY;
    }

    /// <summary>
    /// From and to coordinates and piece IDs of one move; InprogressGameRecord.MoveHistory holds
    /// 1000 of these.
    /// </summary>
    public class MoveHistoryRecord
    {
        internal byte MHFromPieceID;
        internal byte MHFromX;
        internal byte MHFromY;
        internal byte MHToPieceID;
        internal byte MHToX;
        internal byte MHToY;
    }

    /// <summary>
    /// Candidate move in the search: fields prefixed MC carry from and to squares, ranks, IDs and
    /// states, while fields prefixed MR are integer ratings. The four AdjacentPiecesRecord and two
    /// AdjacentRiskRecord references are null until assigned.
    /// </summary>
    public class MoveRecord
    {
        internal bool MCScoutMove;
        internal bool MCTrappedPiece;
        internal bool MCTrappedPieceAttack;
        internal byte MCFromActualRank;
        internal byte MCFromPieceID;
        internal byte MCFromPieceRankToUse;
        internal byte MCFromSquareID;
        internal byte MCFromX;
        internal byte MCFromY;
        internal byte MCMobileThreatTargetFreeRange;
        internal byte MCMobileThreatTargetPieceID;
        internal byte MCMobileThreatTargetX;
        internal byte MCMobileThreatTargetY;
        internal byte MCToPerceivedRank;
        internal byte MCToPieceID;
        internal byte MCToSquareID;
        internal byte MCToX;
        internal byte MCToY;
        internal int MCFromFirstMove;
        internal int MCFromLastMove;
        internal int MCFromMoveCount;
        internal int MCFromPieceValue;
        internal int MCToMoveCount;
        internal int MCToPieceValue;
        internal PerceivedSet MCFromPerceivedState;
        internal PerceivedSet MCToPerceivedState;
        internal AdjacentPiecesRecord MCFromStrAdjacentDefenderPiece;
        internal AdjacentPiecesRecord MCFromStrAdjacentMoverPiece;
        internal AdjacentPiecesRecord MCToStrAdjacentDefenderPiece;
        internal AdjacentPiecesRecord MCToStrAdjacentMoverPiece;
        internal AdjacentRiskRecord MCFromRiskToLose;
        internal AdjacentRiskRecord MCToRiskToLose;
        internal MoveResultSet MCMoveResult;
        internal int MRAdjacencyGPRiskRating;
        internal int MRAdjacencyKnownStrongerFleeRating;
        internal int MRAdjacencyKnownStrongerFreeRangeRating;
        internal int MRAdjacencyKnownStrongerLastPlyRating;
        internal int MRAdjacencyNoRevealProtectorRating;
        internal int MRAdjacencyUUsRiskRating;
        internal int MRAttackRating;
        internal int MRBombProtectRating;
        internal int MRBombThreatRating;
        internal int MRChildBestRating;
        internal int MRContingentRating;
        internal int MRFlagProtectRating;
        internal int MRFlagThreatRating;
        internal int MRMobileThreatRating;
        internal int MRMoveDirectionRating;
        internal int MRMoveNetRating;
        internal int MRNullifyMobileThreatRating;
        internal int MRRevealMoverPenaltyRating;
        internal int MRRevealPieceRankAttackRating;
        internal int MRSequenceToHereRating;
        internal int MRSortValue;
    }

    public class ShieldedSquareRecord
    {
        internal byte ShieldedStrength;
    }

    /// <summary>
    /// Stores the X and Y of the shielded square alongside its strength; both shielding and
    /// shielded records live in 10 by 10 grids in ScannerResultsRecord.
    /// </summary>
    public class ShieldingSquareRecord
    {
        internal bool LikelyFlagProtector;
        internal byte ShieldingStrength;
        internal byte ShieldingShieldedX;
        internal byte ShieldingShieldedY;
    }

    /// <summary>
    /// StandardOrder holds the four offsets that neighbour scans walk as direction 1 to 4 at index
    /// direction - 1; DiagonalOrder and SurroundingBoxOrder hold 4 and 8 offsets. BufferedSetup is
    /// 4 rows by 10 columns, 40 squares, matching the 40 rows of PieceSet. ReturnBufferedSetupPiece
    /// reads it at [Y - 1, X - 1].
    /// </summary>
    public class GameBoardRecord
    {
        internal bool BufferedSetupShielded;
        internal double BufferedSetupDeductions;
        internal DimensionRecord[] DiagonalOrder = new DimensionRecord[4];
        internal DimensionRecord[] StandardOrder = new DimensionRecord[4];
        internal DimensionRecord[] SurroundingBoxOrder = new DimensionRecord[8];
        internal byte[,] PieceSet = new byte[40, 2];
        internal byte[] MobilesCount = new byte[10];
        internal byte[,] BufferedSetup = new byte[4, 10];
        internal byte[,] DistanceZones = new byte[10, 10];
    }

    /// <summary>
    /// The API's SetFirstMover and GetFirstMover write and read ProbeMovedFirst directly; the
    /// remaining settings are byte values and enum states.
    /// </summary>
    public class GameSettingsRecord
    {
        internal bool ProbeMovedFirst;
        internal byte AggressionLevel;
        internal byte AIMoveTimeLimit;
        internal byte OddsBluffShieldShieldedSetup;
        internal byte OddsBluffShieldOpenSetup;
        internal byte OddsProtectOpenFlag;
        internal byte OddsShieldedFlag;
        internal byte MaxSetupDeductions;
        internal EqualRankAttacksWinSet EqualRankAttacksWinState;
        internal BombsPersistSet BombsPersistState;
        internal ContinuousChaseSet ContinuousChaseState;
        internal MoreSquaresSet MoreSquaresState;
        internal PositionRepetitionSet PositionRepetitionState;
        internal ScoutRangeAttacksSet ScoutRangeAttacksState;
        internal SkillLevelSet SkillLevelState;
        internal ResumedChaseSet ResumedChaseState;
        internal SetupSet AISetupState;
        internal SetupSet OpponentSetupState;
        internal TwoSquaresSet TwoSquaresState;
    }

    /// <summary>
    /// GameSquareInfo is 12 by 12, indices 0 to 11, while OriginalPosition and each PositionHistory
    /// layer are 10 by 10. MoveHistory and PositionHistory both have 1000 entries, PositionHistory
    /// taking 1000 x 10 x 10 = 100,000 bytes. CurrentMove is what the API's GetCurrentMove reports.
    /// </summary>
    public class InprogressGameRecord
    {
        internal bool AIFlagIsBombed;
        internal bool AISetupWasBombed;
        internal bool LastSearchWasTerminated;
        internal byte AIFlagX;
        internal byte AIFlagY;
        internal byte TimeLimitSearchPlies;
        internal int CurrentMove;
        internal double LastMoveTimeSeconds;
        internal double LongestMoveTimeSeconds;
        internal MoveHistoryRecord[] MoveHistory = new MoveHistoryRecord[1000];
        internal byte[,] OriginalPosition = new byte[10, 10];
        internal byte[,,] PositionHistory = new byte[1000, 10, 10];
        internal SquareInfoRecord[,] GameSquareInfo = new SquareInfoRecord[12, 12];
        internal byte[] SearchPliesTerminations = new byte[6];
    }

    /// <summary>
    /// CurrentPly selects the search node at index CurrentPly - 1, so readers need it to be at
    /// least 1. AIWillAcceptDraw is what SubmitOpponentMove answers a draw offer with, and
    /// DummySquare is null until assigned.
    /// </summary>
    public class InprogressMoveRecord
    {
        internal bool AIFlagIsIndefensible;
        internal bool AIResigns;
        internal bool AIWillAcceptDraw;
        internal bool AtLeastOneStrongFlagThreat;
        internal bool OpponentFlagIsKnown;
        internal byte BestMoveFromActualRank;
        internal byte BestMoveFromX;
        internal byte BestMoveFromY;
        internal byte BestMoveToX;
        internal byte BestMoveToY;
        internal byte CurrentPly;
        internal int DebugExcludedNeutralOpponentMoves;
        internal int DebugExcludedScoutMoves;
        internal int DebugMovesEvaluated;
        internal int DebugNodeRatingsBetter;
        internal int DebugNodeRatingsWorse;
        internal int DebugNodesRecursed;
        internal int DebugPrunes;
        internal int DebugRejectedPrunes;
        internal int MoveBestRating;
        internal SquareInfoRecord DummySquare;
        internal DateTime MoveStartTime;
        internal TimeSpan MoveElapsedTime;
    }

    public class SequenceMoveRecord
    {
        internal bool BombProtectMove;
        internal bool FlagProtectMove;
        internal bool MobileThreatMove;
        internal byte MobileThreatTargetFreeRange;
        internal byte MobileThreatTargetX;
        internal byte MobileThreatTargetY;
        internal byte MoverPieceID;
        internal int ContingentRating;
        internal int MobileThreatRating;
    }

    /// <summary>
    /// NodeSquareInfo uses the same 12 by 12 layout as GameSquareInfo and is what
    /// AdjacentStrongestPiecesInfoAsSeenByAI reads; the per-square grids here are 10 by 10.
    /// SquareToSquares alone reserves 10,000 references, about 80,000 bytes on a 64-bit runtime,
    /// for every node created.
    /// </summary>
    public class InprogressNodeRecord
    {
        internal byte AIBombThreatCount;
        internal byte AIFlagThreatCount;
        internal SequenceMoveRecord ThisNodeMovedInfo;
        internal SquareInfoRecord[,] NodeSquareInfo = new SquareInfoRecord[12, 12];
        internal ToSquaresRecord[,,,] SquareToSquares = new ToSquaresRecord[10, 10, 10, 10];
        internal RoutesInfoRecord[,] SquareRoutesInfo = new RoutesInfoRecord[10, 10];
        internal RoutePieceRecord[] AIRoutePiece = new RoutePieceRecord[40];
        internal RoutePieceRecord[] OpponentRoutePiece = new RoutePieceRecord[40];
        internal byte[] RoutePieceCount = new byte[2];
        internal ThreatRecord[] AIBombThreat = new ThreatRecord[40];
        internal ThreatRecord[] AIFlagThreat = new ThreatRecord[40];
        internal AdjacentPiecesRecord[,,] AdjacentPieces = new AdjacentPiecesRecord[10, 10, 2];
        internal bool[,] AdjacentPiecesFound = new bool[10, 10];
    }

    /// <summary>
    /// Most arrays carry a final dimension of 2, and the per-rank tables have 12 rows, indices 0 to
    /// 11. DefenderUUAttackedValue is 10 x 10 x 10 x 2 = 2,000 ints, and UUMobilePieceOdds is 10 x
    /// 10 x 10 = 1,000 bytes.
    /// </summary>
    public class ScannerResultsRecord
    {
        internal byte[] AverageUnknownMobilePieceRank = new byte[2];
        internal byte[] StrongestMobile = new byte[2];
        internal byte[] StrongestUnknownMobile = new byte[2];
        internal byte[] TotalMobiles = new byte[2];
        internal byte[] TotalUnknownMobiles = new byte[2];
        internal byte[] TotalUnknownUnmovedMobiles = new byte[2];
        internal byte[] TotalUnknownUnmovedPieces = new byte[2];
        internal int[] AverageUnknownMobilePieceValue = new int[2];
        internal int[] TotalMobilePieceValue = new int[2];
        internal double[] MobilesCountRatio = new double[2];
        internal double[] MobilesValueRatio = new double[2];
        internal int[,,] DefenderUUBombValue = new int[10, 10, 2];
        internal int[,,] DefenderUUFlagValue = new int[10, 10, 2];
        internal byte[,] KnownPieces = new byte[12, 2];
        internal byte[,] MobilesIBeat = new byte[12, 2];
        internal byte[,] OnboardPieceCount = new byte[12, 2];
        internal byte[,] PercentUnknownUnmovedIBeat = new byte[12, 2];
        internal byte[,] UnknownMobilesIBeat = new byte[12, 2];
        internal byte[,] UnknownPieces = new byte[12, 2];
        internal int[,] MobilePieceValue = new int[12, 2];
        internal WeightedOddsRecord[,] WeightedOdds = new WeightedOddsRecord[10, 10];
        internal ShieldedSquareRecord[,] ShieldedSquare = new ShieldedSquareRecord[10, 10];
        internal ShieldingSquareRecord[,] ShieldingSquare = new ShieldingSquareRecord[10, 10];
        internal byte[,,] UUMobilePieceOdds = new byte[10, 10, 10];
        internal int[,,,] DefenderUUAttackedValue = new int[10, 10, 10, 2];
        internal UUScoreRecord[,] UUScore = new UUScoreRecord[10, 10];
        internal UUScoreRecord[,] UUScoreScratch = new UUScoreRecord[10, 10];
    }
}
