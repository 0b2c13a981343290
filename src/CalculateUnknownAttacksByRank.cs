/*
 * For each defending side, counts how many of the other side's unknown pieces each of its mobile
 * ranks beats according to AttackerWins. It then scales that count into
 * PercentUnknownUnmovedIBeat.
 */
namespace CalculateUnknownAttacksByRank
{
    using globals;
    using static globals.__Global;

    public static class __Global
    {
        private const byte FIRST_SIDE = 1;
        private const byte MAX_SIDES = 2;
        private const byte FIRST_RANK = 1;
        private const byte LAST_MOBILE_RANK = 10;
        private const byte MINER_RANK = 8;
        private const byte BOMB_RANK = 12;

        static public void CalculateUnknownAttacksByRank ()
        {
            byte Defender = 0;
            byte PossibleRank = 0;
            byte PossibleMobileRank = 0;
            for (Defender = FIRST_SIDE; Defender <= MAX_SIDES; Defender++) {
                byte Attacker = otherside.__Global.OtherSide (Defender);
                for (PossibleMobileRank = FIRST_RANK; PossibleMobileRank <= LAST_MOBILE_RANK; PossibleMobileRank++) {
                    for (PossibleRank = FIRST_RANK; PossibleRank <= LAST_MOBILE_RANK; PossibleRank++) {
                        if (AttackerWins.__Global.AttackerWins (PossibleMobileRank,PossibleRank)) {
                            // Adds to the existing count rather than resetting it, so
                            // UnknownMobilesIBeat must start at zero.
                            ScannerResults.UnknownMobilesIBeat[PossibleMobileRank - 1,Defender - 1] = ((byte)(ScannerResults.UnknownMobilesIBeat[PossibleMobileRank - 1,Defender - 1] + ScannerResults.UnknownPieces[PossibleRank - 1,Attacker - 1]));
                        }
                        
                    }
                    
                    if (ScannerResults.TotalUnknownMobiles[Attacker - 1] > 0) {
                        // Scales the beaten count by the share of unmoved mobiles, using integer
                        // division; e.g. 6 unmoved of 8 unknown mobiles with 4 beaten gives 6 * 4
                        // / 8 = 3. A miner also counts every unknown bomb.
                        byte PercentUnmoved = ((byte)(ScannerResults.TotalUnknownUnmovedMobiles[Attacker - 1] * ScannerResults.UnknownMobilesIBeat[PossibleMobileRank - 1,Defender - 1] / ScannerResults.TotalUnknownMobiles[Attacker - 1]));
                        if (PossibleMobileRank == MINER_RANK) {
                            PercentUnmoved = ((byte)(PercentUnmoved + ScannerResults.UnknownPieces[BOMB_RANK - 1,Attacker - 1]));
                        }
                        
                        if (ScannerResults.TotalUnknownUnmovedPieces[Attacker - 1] > 0) {
                            // Continuing the example, 3 against a TotalUnknownUnmovedPieces of 12
                            // gives 300 / 12 = 25; a zero divisor leaves the old value in place.
                            ScannerResults.PercentUnknownUnmovedIBeat[PossibleMobileRank - 1,Defender - 1] = ((byte)(PercentUnmoved * 100 / ScannerResults.TotalUnknownUnmovedPieces[Attacker - 1]));
                        }
                        
                    }
                    
                }
                
            }
            
        }
    }
}
