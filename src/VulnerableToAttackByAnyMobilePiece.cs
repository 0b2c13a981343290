using globals;
using System;
using static globals.__Global;

namespace VulnerableToAttackByAnyMobilePiece
{
    public static class __Global
    {
        public static bool VulnerableToAttackByAnyMobilePiece(byte DefenderPieceRank, byte DefenderSide)
        {
            // ScannerResults arrays are indexed as Side - 1, so the attacker side must be at least
            // 1.
            byte AttackerSide = otherside.__Global.OtherSide(DefenderSide);

            // Note: Returns true when the strongest mobile piece of the other side can win against this piece

            bool ReturnVulnerableToAttack;

            // A lower rank number wins here: attacker 3 beats defender 5. At equal rank the
            // attacker wins only when the setting is enabled. Rank 1 also falls when exactly one
            // rank 10 remains.
            if ((ScannerResults.StrongestMobile[AttackerSide - 1] < DefenderPieceRank || (ScannerResults.StrongestMobile[AttackerSide - 1] == DefenderPieceRank && GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinEnabled)) // Note: Most common outcome
                || (ScannerResults.OnboardPieceCount[9, AttackerSide - 1] == 1 && DefenderPieceRank == 1)) // Note: Outcome for tapeworm defender // Note: Array element 9 is rank 10
            {
                ReturnVulnerableToAttack = true;
            }
            else
            {
                ReturnVulnerableToAttack = false;
            }

            return ReturnVulnerableToAttack;
        }
    }
}
