/*
 * Returns true when the attacker's rank number is greater than the other side's strongest unknown
 * mobile rank. A lower number counts as stronger, so an attacker of rank 6 against a strongest
 * unknown of 4 gives true.
 */
using globals;
using static globals.__Global;

namespace VulnerableToAttackOnUnknownMobilePiece
{
    public static class __Global
    {
        public static bool VulnerableToAttackOnUnknownMobilePiece(byte AttackerPieceRank, byte AttackerSide)
        {
            byte DefenderSide = otherside.__Global.OtherSide(AttackerSide);
            bool ReturnVulnerableToUnknownMobile = (AttackerPieceRank > ScannerResults.StrongestUnknownMobile[DefenderSide - 1]); // Note: True when unknown is possibly stronger than attacker

            return ReturnVulnerableToUnknownMobile;
        }
    }
}
