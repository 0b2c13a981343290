/*
 * Decides whether moving a piece from one square to another would continue a chase long enough to
 * break the continuous-chase setting.
 */
namespace ContinuousChaseViolation
{
    using globals;
    using static globals.__Global;

    public static class __Global
    {
        private const byte FREE_SQUARE = 3;

        static public bool ContinuousChaseViolation (byte FromX,byte FromY,byte ToX,byte ToY,bool AtRiskPiece)
        { 
            byte FromPieceID = 0;
            byte ThreshHold = 0;
            byte EvaderY = 0;
            byte EvaderX = 0;
            byte EvaderPieceID = 0;
            int NumMoves = 0;
            bool Result = false;
            // Returns false when the rule is off, the target is not a free square, the piece is
            // flagged at risk, or the piece has never moved.
            if (GameSettings.ContinuousChaseState == ContinuousChaseSet.ContinuousChaseDisabled) {
                return Result;
            }
            
            if (InprogressGame.GameSquareInfo[ToY,ToX].SquareID != FREE_SQUARE) {
                return Result;
            }
            
            if (AtRiskPiece) {
                return Result;
            }
            
            if (InprogressGame.GameSquareInfo[FromY,FromX].MoveCount == 0) {
                return Result;
            }
            
            ThreshHold = 0;
            // The five-move and ten-move settings give thresholds of 5 and 10; a move number at or
            // below the threshold cannot violate.
            switch (GameSettings.ContinuousChaseState) {
                case ContinuousChaseSet.ContinuousChaseFiveMoves:
                    ThreshHold = 5;
                    break;
                case ContinuousChaseSet.ContinuousChaseTenMoves:
                    ThreshHold = 10;
                    break;
            }
            if (InprogressGame.CurrentMove - ThreshHold <= 0) {
                return Result;
            }
            
            FromPieceID = InprogressGame.GameSquareInfo[FromY,FromX].PieceID;
            // The entries at CurrentMove - 3 and CurrentMove - 2 must form a chase and an evasion.
            // The evader ID is then read from the board at the evader's landing square.
            if (!ChaseEvadePair.__Global.ChaseEvadePair (InprogressGame.CurrentMove - 2,ref EvaderX,ref EvaderY,ref EvaderPieceID)) {
                return Result;
            }
            
            EvaderPieceID = InprogressGame.GameSquareInfo[EvaderY,EvaderX].PieceID;
            // A violation needs at least the threshold number of unbroken pairs of this piece
            // chasing that evader.
            NumMoves = ChaseEvadePairedMoveCount.__Global.ChaseEvadePairedMoveCount (FromPieceID,EvaderPieceID,InprogressGame.CurrentMove,true);
            if (NumMoves >= ThreshHold) {
                Result = true;
            }
            
            return Result;
        }
    }
}
