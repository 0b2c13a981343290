/*
 * Turns unknown-piece counts into per-rank percent odds for each IsAUU square in a side's rows and
 * writes them to UUMobilePieceOdds. Every entry is zeroed first, so squares outside those rows, or
 * that IsAUU rejects, end at 0. For each side, a raw weight is the side's unknown count of a rank,
 * optionally scaled by the setup weight at the square, and each square's weights are summed. A
 * second pass divides each weight by that sum and scales it by the square's WeightedOddsMobile, so
 * a square's odds add up to roughly that mobile percentage.
 */
namespace CalculateUUMobilePieceOdds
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

        static public void CalculateUUMobilePieceOdds ()
        {
            bool ThisOppPiece = false;
            byte Side = 0;
            byte ThisX = 0;
            byte ThisY = 0;
            byte PieceRank = 0;
            byte StopY = 0;
            byte StartY = 0;
            double[,,] ThisRawOdds = new double[MAX_Y_COORDINATE,MAX_X_COORDINATE,LAST_MOBILE_RANK];
            double[,] ThisRawOddsSum = new double[MAX_Y_COORDINATE,MAX_X_COORDINATE];
            for (ThisY = MIN_Y_COORDINATE; ThisY <= MAX_Y_COORDINATE; ThisY++) {
                for (ThisX = MIN_X_COORDINATE; ThisX <= MAX_X_COORDINATE; ThisX++) {
                    for (PieceRank = FIRST_RANK; PieceRank <= LAST_MOBILE_RANK; PieceRank++) {
                        // Needed because the later passes only write squares in rows 1–4 and 7–10
                        // that IsAUU accepts.
                        ScannerResults.UUMobilePieceOdds[ThisY - 1,ThisX - 1,PieceRank - 1] = 0;
                    }
                    
                }
                
            }
            
            StartY = 0;
            StopY = 0;
            for (Side = FIRST_SIDE; Side <= MAX_SIDES; Side++) {
                switch (Side) {
                    case 1:
                        // Side 1's pieces are looked for in rows 7–10 and side 2's in rows 1–4,
                        // the same rows where CalculateUUAttackedValue has the other side attack
                        // them.
                        StartY = 7;
                        StopY = 10;
                        // Setup weighting applies only when that side's setup was generated or a
                        // super setup.
                        ThisOppPiece = (GameSettings.AISetupState == SetupSet.SetupGenerated | GameSettings.AISetupState == SetupSet.SetupSuperSetup);
                        break;
                    case 2:
                        StartY = 1;
                        StopY = 4;
                        ThisOppPiece = (GameSettings.OpponentSetupState == SetupSet.SetupGenerated | GameSettings.OpponentSetupState == SetupSet.SetupSuperSetup);
                        break;
                }
                for (ThisY = MIN_Y_COORDINATE; ThisY <= MAX_Y_COORDINATE; ThisY++) {
                    for (ThisX = MIN_X_COORDINATE; ThisX <= MAX_X_COORDINATE; ThisX++) {
                        for (PieceRank = FIRST_RANK; PieceRank <= LAST_MOBILE_RANK; PieceRank++) {
                            // Local weights are cleared per side so the normalising pass reads
                            // only this side's values.
                            ThisRawOdds[ThisY - 1,ThisX - 1,PieceRank - 1] = 0.0;
                        }
                        
                        ThisRawOddsSum[ThisY - 1,ThisX - 1] = 0.0;
                    }
                    
                }
                
                for (ThisY = StartY; ThisY <= StopY; ThisY++) {
                    for (ThisX = MIN_X_COORDINATE; ThisX <= MAX_X_COORDINATE; ThisX++) {
                        if (IsAUU.__Global.IsAUU (ThisX,ThisY)) {
                            for (PieceRank = FIRST_RANK; PieceRank <= LAST_MOBILE_RANK; PieceRank++) {
                                if (ScannerResults.UnknownPieces[PieceRank - 1,Side - 1] != 0) {
                                    ThisRawOdds[ThisY - 1,ThisX - 1,PieceRank - 1] = ((double)(ScannerResults.UnknownPieces[PieceRank - 1,Side - 1]));
                                    if (ThisOppPiece) {
                                        // Here the setup square is the current square itself,
                                        // mapped through OpponentSideX and OpponentSideY with the
                                        // side.
                                        byte SetupX = OpponentSideX.__Global.OpponentSideX (ThisX,Side);
                                        byte SetupY = OpponentSideY.__Global.OpponentSideY (ThisY,Side);
                                        ThisRawOdds[ThisY - 1,ThisX - 1,PieceRank - 1] = (ThisRawOdds[ThisY - 1,ThisX - 1,PieceRank - 1] * PieceSetupWeightCombined[PieceRank - 1,SetupY - 1,SetupX - 1]);
                                    }
                                    
                                    ThisRawOddsSum[ThisY - 1,ThisX - 1] = (ThisRawOddsSum[ThisY - 1,ThisX - 1] + ThisRawOdds[ThisY - 1,ThisX - 1,PieceRank - 1]);
                                }
                                
                            }
                            
                        }
                        
                    }
                    
                }
                
                for (ThisY = StartY; ThisY <= StopY; ThisY++) {
                    for (ThisX = MIN_X_COORDINATE; ThisX <= MAX_X_COORDINATE; ThisX++) {
                        if (IsAUU.__Global.IsAUU (ThisX,ThisY)) {
                            for (PieceRank = FIRST_RANK; PieceRank <= LAST_MOBILE_RANK; PieceRank++) {
                                // A zero sum, as when all weights are 0, skips the division and
                                // leaves the odds at 0.
                                if (ScannerResults.UnknownPieces[PieceRank - 1,Side - 1] != 0 && ThisRawOddsSum[ThisY - 1,ThisX - 1] != 0) {
                                    // The product is truncated to byte; e.g. two ranks with 2
                                    // unknowns each, unweighted, and mobile odds 60 give 2/4 * 60
                                    // = 30 per rank.
                                    ScannerResults.UUMobilePieceOdds[ThisY - 1,ThisX - 1,PieceRank - 1] = (byte)((ThisRawOdds[ThisY - 1,ThisX - 1,PieceRank - 1] / ThisRawOddsSum[ThisY - 1,ThisX - 1]) * ScannerResults.WeightedOdds[ThisY - 1,ThisX - 1].WeightedOddsMobile);
                                }
                                
                            }
                            
                        }
                        
                    }
                    
                }
                
            }
            
        }
    }
}
