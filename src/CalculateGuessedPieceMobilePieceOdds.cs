/*
 * For each side in turn, builds raw rank weights for every square whose SquareID equals that side
 * and whose perceived state is not PerceivedNone, along with each square's sum of weights. A
 * weight starts as the side's count of unknown pieces of that rank. When the side's setup was
 * generated or a super setup, that count is scaled by PieceSetupWeightCombined at the square its
 * piece ID encodes. PieceIDToX and PieceIDToY decode that ID. The weights and sums are held in
 * local arrays that are cleared at the start of each side's pass.
 */
namespace CalculateGuessedPieceMobilePieceOdds
{
    using globals;
    using static globals.__Global;

    public static class __Global
    {
        private const byte FIRST_SIDE = 1;
        private const byte MAX_SIDES = 2;
        private const byte MIN_X_COORDINATE = 1;
        private const byte MAX_X_COORDINATE = 10;
        private const byte MIN_Y_COORDINATE = 1;
        private const byte MAX_Y_COORDINATE = 10;
        private const byte FIRST_RANK = 1;
        private const byte LAST_MOBILE_RANK = 10;

        static public void CalculateGuessedPieceMobilePieceOdds ()
        { 
            bool ThisOppPiece = false;
            byte Side = 0;
            byte ThisX = 0;
            byte ThisY = 0;
            byte PossibleRank = 0;
            // Local arrays are 0-based and indexed [y-1, x-1, rank-1], while GameSquareInfo is
            // read with the 1-based coordinates directly.
            double[,,] ThisRawOdds = new double[MAX_Y_COORDINATE,MAX_X_COORDINATE,LAST_MOBILE_RANK];
            double[,] ThisRawOddsSum = new double[MAX_Y_COORDINATE,MAX_X_COORDINATE];
            for (Side = FIRST_SIDE; Side <= MAX_SIDES; Side++) {
                switch (Side) {
                    case 1:
                        // Side 1 checks the AI setup state and side 2 the opponent setup state;
                        // only these two setup kinds turn on setup weighting.
                        ThisOppPiece = (GameSettings.AISetupState == SetupSet.SetupGenerated | GameSettings.AISetupState == SetupSet.SetupSuperSetup);
                        break;
                    case 2:
                        ThisOppPiece = (GameSettings.OpponentSetupState == SetupSet.SetupGenerated | GameSettings.OpponentSetupState == SetupSet.SetupSuperSetup);
                        break;
                }
                for (ThisY = MIN_Y_COORDINATE; ThisY <= MAX_Y_COORDINATE; ThisY++) {
                    for (ThisX = MIN_X_COORDINATE; ThisX <= MAX_X_COORDINATE; ThisX++) {
                        for (PossibleRank = FIRST_RANK; PossibleRank <= LAST_MOBILE_RANK; PossibleRank++) {
                            // Every weight is cleared before each side's pass. The second pass
                            // reuses the same arrays and would otherwise keep the first side's
                            // values on squares it skips.
                            ThisRawOdds[ThisY - 1,ThisX - 1,PossibleRank - 1] = 0.0;
                        }
                        ThisRawOddsSum[ThisY - 1,ThisX - 1] = 0.0;
                    }
                    
                }
                
                for (ThisY = MIN_Y_COORDINATE; ThisY <= MAX_Y_COORDINATE; ThisY++) {
                    for (ThisX = MIN_X_COORDINATE; ThisX <= MAX_X_COORDINATE; ThisX++) {
                        if (InprogressGame.GameSquareInfo[ThisY,ThisX].SquareID == Side & InprogressGame.GameSquareInfo[ThisY,ThisX].PerceivedState != PerceivedSet.PerceivedNone) {
                            for (PossibleRank = FIRST_RANK; PossibleRank <= LAST_MOBILE_RANK; PossibleRank++) {
                                // A rank with no unknown pieces left is skipped, so its weight
                                // stays 0 and adds nothing to the square's sum.
                                if (ScannerResults.UnknownPieces[PossibleRank - 1,Side - 1] != 0) {
                                    ThisRawOdds[ThisY - 1,ThisX - 1,PossibleRank - 1] = ((double)(ScannerResults.UnknownPieces[PossibleRank - 1,Side - 1]));
                                    if (ThisOppPiece) {
                                        // The setup square comes from the piece ID, not from where
                                        // the piece stands now. It is mapped through OpponentSideX
                                        // and OpponentSideY with the side before indexing the
                                        // [rank, y, x] weight table.
                                        byte SetupX = OpponentSideX.__Global.OpponentSideX (PieceIDToX (InprogressGame.GameSquareInfo[ThisY,ThisX].PieceID), Side);
                                        byte SetupY = OpponentSideY.__Global.OpponentSideY (PieceIDToY (InprogressGame.GameSquareInfo[ThisY,ThisX].PieceID), Side);
                                        ThisRawOdds[ThisY - 1,ThisX - 1,PossibleRank - 1] = ThisRawOdds[ThisY - 1,ThisX - 1,PossibleRank - 1] * PieceSetupWeightCombined[PossibleRank - 1,SetupY - 1,SetupX - 1];
                                    }
                                    ThisRawOddsSum[ThisY - 1,ThisX - 1] = (ThisRawOddsSum[ThisY - 1,ThisX - 1] + ThisRawOdds[ThisY - 1,ThisX - 1,PossibleRank - 1]);
                                }
                                
                            }
                            
                        }
                        
                    }
                    
                }
                
                
            }
            
        }
        
        static byte PieceIDToX (byte PieceID)
        {
            // IDs run ten per row from 1; ID 37 gives column (36 % 10) + 1 = 7 and, below, row 36
            // / 10 + 1 = 4.
            byte Result = ((byte)((PieceID - 1) % 10 + 1));
            return Result;
        }
        
        static byte PieceIDToY (byte PieceID)
        {
            byte Result = ((byte)((PieceID - 1) / 10 + 1));
            return Result;
        }
    }
}
