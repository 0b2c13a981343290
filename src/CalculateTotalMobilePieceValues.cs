/*
 * Fills each side's per-rank mobile piece values from MobilePieceValuation and adds count times
 * value into that side's total. It then derives each side's count and value ratios against the
 * other. A last pass finds, per side, the lowest rank number the other side still has on board and
 * counts this side's pieces with rank numbers below it.
 */
namespace CalculateTotalMobilePieceValues
{
    using globals;
    using static globals.__Global;

    public static class __Global
    {
        private const byte FIRST_SIDE = 1;
        private const byte SECOND_SIDE = 2;
        private const byte MAX_SIDES = 2;
        private const byte FIRST_RANK = 1;
        private const byte LAST_MOBILE_RANK = 10;

        static public void CalculateTotalMobilePieceValues ()
        {
            int ThisPieceValue = 0;
            byte Side = 0;
            byte PieceRank = 0;
            byte StrongestOtherRank = 0;
            for (Side = FIRST_SIDE; Side <= MAX_SIDES; Side++) {
                byte OtherSide = otherside.__Global.OtherSide (Side);
                for (PieceRank = FIRST_RANK; PieceRank <= LAST_MOBILE_RANK; PieceRank++) {
                    ThisPieceValue = MobilePieceValuation.__Global.MobilePieceValuation (PieceRank,Side);
                    ScannerResults.MobilePieceValue[PieceRank - 1,Side - 1] = ThisPieceValue;
                    // The total is added onto its current value, so it must start at zero for a
                    // fresh sum; e.g. 3 pieces of value 50 add 150.
                    ScannerResults.TotalMobilePieceValue[Side - 1] = (ScannerResults.TotalMobilePieceValue[Side - 1] + (ScannerResults.OnboardPieceCount[PieceRank - 1,Side - 1] * ThisPieceValue));
                }
                
            }
            
            // Each ratio is written only when its divisor is positive; otherwise the previous
            // ratio is left in place. For example, 30 mobiles against 20 gives 1.5.
            if (ScannerResults.TotalMobiles[SECOND_SIDE - 1] > 0) {
                ScannerResults.MobilesCountRatio[FIRST_SIDE - 1] = (((double)(ScannerResults.TotalMobiles[FIRST_SIDE - 1])) / ScannerResults.TotalMobiles[SECOND_SIDE - 1]);
            }
            
            if (ScannerResults.TotalMobiles[FIRST_SIDE - 1] > 0) {
                ScannerResults.MobilesCountRatio[SECOND_SIDE - 1] = (((double)(ScannerResults.TotalMobiles[SECOND_SIDE - 1])) / ScannerResults.TotalMobiles[FIRST_SIDE - 1]);
            }
            
            if (ScannerResults.TotalMobilePieceValue[SECOND_SIDE - 1] > 0) {
                ScannerResults.MobilesValueRatio[FIRST_SIDE - 1] = (((double)(ScannerResults.TotalMobilePieceValue[FIRST_SIDE - 1])) / ScannerResults.TotalMobilePieceValue[SECOND_SIDE - 1]);
            }
            
            if (ScannerResults.TotalMobilePieceValue[FIRST_SIDE - 1] > 0) {
                ScannerResults.MobilesValueRatio[SECOND_SIDE - 1] = (((double)(ScannerResults.TotalMobilePieceValue[SECOND_SIDE - 1])) / ScannerResults.TotalMobilePieceValue[FIRST_SIDE - 1]);
            }
            
            for (Side = FIRST_SIDE; Side <= MAX_SIDES; Side++) {
                byte OtherSide = otherside.__Global.OtherSide (Side);
                StrongestOtherRank = LAST_MOBILE_RANK;
                // Counting down and overwriting on each non-zero count leaves the lowest rank
                // number present; if the other side has none, it stays at LAST_MOBILE_RANK. The
                // byte loop ends because FIRST_RANK is 1, so decrementing to 0 fails the test
                // without wrapping.
                for (PieceRank = LAST_MOBILE_RANK; PieceRank >= FIRST_RANK; PieceRank--) {
                    if (ScannerResults.OnboardPieceCount[PieceRank - 1,OtherSide - 1] != 0) {
                        StrongestOtherRank = PieceRank;
                    }
                    
                }
                
                byte Total = 0;
                // Sums this side's pieces with rank numbers below that rank, e.g. ranks 1 and 2
                // when the other side's lowest is 3.
                for (PieceRank = FIRST_RANK; PieceRank < StrongestOtherRank; PieceRank++) {
                    Total = ((byte)(Total + ScannerResults.OnboardPieceCount[PieceRank - 1,Side - 1]));
                }
                
            }
            
        }
    }
}
