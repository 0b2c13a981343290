/*
 * Estimates, for each attacking side and each of its mobile ranks, the value of attacking each
 * square that IsAUU accepts in rows 1–4 or 7–10, and stores it in DefenderUUAttackedValue. The
 * estimate mixes three outcomes weighted by the square's WeightedOdds percentages: a flag, a bomb,
 * and a mobile piece. For the mobile outcome, CalculateValueLost sums the expected result over
 * every defender rank. AttackScope carries the attacker, defender, attacking rank and current
 * reveal factor between the two methods. MobilePieceValue, UUMobilePieceOdds and the defender's UU
 * flag and bomb values must already be filled.
 */
namespace CalculateUUAttackedValue
{
    using globals;
    using static globals.__Global;

    public static class __Global
    {
        private const byte FIRST_SIDE = 1;
        private const byte SECOND_SIDE = 2;
        private const byte MAX_SIDES = 2;
        private const byte MIN_X_COORDINATE = 1;
        private const byte MAX_X_COORDINATE = 10;
        private const byte FIRST_RANK = 1;
        private const byte LAST_MOBILE_RANK = 10;
        private const byte MARSHAL_RANK = 1;
        private const byte MINER_RANK = 8;
        private const byte SPY_RANK = 10;
        private const byte BOMB_RANK = 12;

        static public void CalculateUUAttackedValue ()
        {
            AttackScope Scope = new AttackScope ();
            int PieceValue = 0;
            byte StopY = 0;
            byte StartY = 0;
            double ValueLost = 0.0;
            byte ThisX = 0;
            byte ThisY = 0;
            for (Scope.Attacker = FIRST_SIDE; Scope.Attacker <= MAX_SIDES; Scope.Attacker++) {
                Scope.Defender = otherside.__Global.OtherSide (Scope.Attacker);
                switch (Scope.Attacker) {
                    case FIRST_SIDE:
                        // Side 1 attacks squares in rows 1–4 and side 2 attacks squares in rows
                        // 7–10.
                        StartY = 1;
                        StopY = 4;
                        break;
                    case SECOND_SIDE:
                        StartY = 7;
                        StopY = 10;
                        break;
                }
                for (Scope.PieceRank = FIRST_RANK; Scope.PieceRank <= LAST_MOBILE_RANK; Scope.PieceRank++) {
                    PieceValue = ScannerResults.MobilePieceValue[Scope.PieceRank - 1,Scope.Attacker - 1];
                    for (ThisY = StartY; ThisY <= StopY; ThisY++) {
                        for (ThisX = MIN_X_COORDINATE; ThisX <= MAX_X_COORDINATE; ThisX++) {
                            if (IsAUU.__Global.IsAUU (ThisX,ThisY)) {
                                int FlagValue = ScannerResults.DefenderUUFlagValue[ThisY - 1,ThisX - 1,Scope.Defender - 1];
                                double FlagValueWon = FlagValue;
                                int BombValue = ScannerResults.DefenderUUBombValue[ThisY - 1,ThisX - 1,Scope.Defender - 1];
                                double BombValueWon;
                                // A miner gains the bomb's full value. With non-persistent bombs,
                                // the attacker's own piece value is subtracted from it. With
                                // persistent bombs, the gain is scaled by the chance the square is
                                // not a bomb and by the bomb rank's reveal factor: bomb 200, piece
                                // 50, bomb odds 40, factor 1 gives -50 + 200 * 0.6 = 70.
                                if (Scope.PieceRank == MINER_RANK) {
                                    BombValueWon = BombValue;
                                }
                                else if (GameSettings.BombsPersistState == BombsPersistSet.BombsPersistDisabled) {
                                    BombValueWon = (BombValue - PieceValue);
                                }
                                else {
                                    // Attacker side 1 draws its factor from the Opp tables and
                                    // side 2 from the AI tables, each scaled by the aggression
                                    // level.
                                    if (Scope.Attacker == FIRST_SIDE) {
                                        Scope.RevealRankFactor = (OppRevealRankLostValueFactor[BOMB_RANK - 1] * OppPieceAggressionFactor[GameSettings.AggressionLevel]);
                                    }
                                    else {
                                        Scope.RevealRankFactor = (AIRevealRankLostValueFactor[BOMB_RANK - 1] * AIPieceAggressionFactor[GameSettings.AggressionLevel]);
                                    }
                                    
                                    // Only the scaled bomb term is truncated to int before the
                                    // piece value is subtracted.
                                    BombValueWon = (-(PieceValue) + (int)(BombValue * (((double)(100 - ScannerResults.WeightedOdds[ThisY - 1,ThisX - 1].WeightedOddsBomb)) / 100) * Scope.RevealRankFactor));
                                }
                                
                                // When TotalUnknownUnmovedMobiles for the defender is 0, the
                                // mobile outcome adds nothing.
                                if (ScannerResults.TotalUnknownUnmovedMobiles[Scope.Defender - 1] > 0) {
                                    ValueLost = ((double)(CalculateValueLost (ref Scope,ThisX,ThisY,Scope.PieceRank,PieceValue)));
                                }
                                else {
                                    ValueLost = 0.0;
                                }
                                
                                // Each outcome is weighted by its percent odds for the square;
                                // e.g. flag value 1000 at 10 percent gives 100. The sum is
                                // truncated to int when stored.
                                FlagValueWon = (FlagValueWon * (((double)(ScannerResults.WeightedOdds[ThisY - 1,ThisX - 1].WeightedOddsFlag)) / 100));
                                BombValueWon = (BombValueWon * (((double)(ScannerResults.WeightedOdds[ThisY - 1,ThisX - 1].WeightedOddsBomb)) / 100));
                                ValueLost = (ValueLost * (((double)(ScannerResults.WeightedOdds[ThisY - 1,ThisX - 1].WeightedOddsMobile)) / 100));
                                ScannerResults.DefenderUUAttackedValue[Scope.PieceRank - 1,ThisY - 1,ThisX - 1,Scope.Defender - 1] = ((int)((FlagValueWon + BombValueWon) + ValueLost));
                            }
                            
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Sums, over defender ranks 1 to 10, the value change of attacking the square with the
        /// given rank, each term weighted by UUMobilePieceOdds for that rank as a percent. Because
        /// Scope is passed by ref, its RevealRankFactor is overwritten and ends holding rank 10's
        /// factor. The bomb branch in the caller sets its own factor before using it.
        /// </summary>
        static int CalculateValueLost (ref AttackScope Scope,byte ThisX,byte ThisY,byte AttackerPieceRank,int AttackerPieceValue)
        {
            byte PieceRank = 0;
            double TotalValueLost = 0.0;
            for (PieceRank = FIRST_RANK; PieceRank <= LAST_MOBILE_RANK; PieceRank++) {
                if (Scope.Attacker == FIRST_SIDE) {
                    Scope.RevealRankFactor = (OppRevealRankLostValueFactor[PieceRank - 1] * OppPieceAggressionFactor[GameSettings.AggressionLevel]);
                }
                else {
                    Scope.RevealRankFactor = (AIRevealRankLostValueFactor[PieceRank - 1] * AIPieceAggressionFactor[GameSettings.AggressionLevel]);
                }
                
                // When the attacker's rank number is lower, the defender's value counts as gained,
                // scaled by UUAttackedChance; the marshal-against-spy pair adds nothing.
                if (AttackerPieceRank < PieceRank) {
                    if (!(AttackerPieceRank == MARSHAL_RANK & PieceRank == SPY_RANK)) {
                        TotalValueLost = (TotalValueLost + (ScannerResults.MobilePieceValue[PieceRank - 1,Scope.Defender - 1] * UUAttackedChance[Scope.PieceRank - 1,PieceRank - 1] * (((double)(ScannerResults.UUMobilePieceOdds[ThisY - 1,ThisX - 1,PieceRank - 1])) / 100)));
                    }
                    
                }
                else if (Scope.PieceRank == PieceRank) {
                    // For equal ranks, the same gain formula applies if equal-rank attacks win.
                    // Otherwise the term is defender value minus attacker value, weighted by the
                    // odds only.
                    if (GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinEnabled) {
                        TotalValueLost = (TotalValueLost + (ScannerResults.MobilePieceValue[PieceRank - 1,Scope.Defender - 1] * UUAttackedChance[Scope.PieceRank - 1,PieceRank - 1] * (((double)(ScannerResults.UUMobilePieceOdds[ThisY - 1,ThisX - 1,PieceRank - 1])) / 100)));
                    }
                    else {
                        TotalValueLost = (TotalValueLost + ((ScannerResults.MobilePieceValue[PieceRank - 1,Scope.Defender - 1] - AttackerPieceValue) * (((double)(ScannerResults.UUMobilePieceOdds[ThisY - 1,ThisX - 1,PieceRank - 1])) / 100)));
                    }
                    
                }
                else {
                    // When the attacker's rank number is higher, the attacker's value is
                    // subtracted and the defender's value, scaled by the reveal factor, is added.
                    // For example, attacker 50, defender 80, odds 20 and factor 0.5 give -10 + 8 =
                    // -2.
                    TotalValueLost = (TotalValueLost - (AttackerPieceValue * (((double)(ScannerResults.UUMobilePieceOdds[ThisY - 1,ThisX - 1,PieceRank - 1])) / 100)) + (ScannerResults.MobilePieceValue[PieceRank - 1,Scope.Defender - 1] * (((double)(ScannerResults.UUMobilePieceOdds[ThisY - 1,ThisX - 1,PieceRank - 1])) / 100)) * Scope.RevealRankFactor);
                }
                
            }
            
            // Truncation toward zero happens once, on the total.
            return (int)TotalValueLost;
        }

        /// <summary>
        /// Per-call working state shared with CalculateValueLost by ref; the loops in
        /// CalculateUUAttackedValue set Attacker and PieceRank directly.
        /// </summary>
        private struct AttackScope
        {
            public byte Attacker;
            public double RevealRankFactor;
            public byte Defender;
            public byte PieceRank;
        }
    }
}
