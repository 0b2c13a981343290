using globals;
using static globals.__Global;

namespace VulnerableToAttackOnUnknownUnmovedPiece
{
    public static class __Global
    {
        public static bool VulnerableToAttackOnUnknownUnmovedPiece(byte AttackerPieceRank, byte AttackerSide)
        {
            byte DefenderSide = otherside.__Global.OtherSide(AttackerSide);

            // Any rank but 8 is vulnerable while the defender's UnknownPieces element 11 is
            // non-zero, even when no unknown mobile piece outranks it.
            bool ReturnVulnerableToAttackOnUnknownUnmovedPiece = VulnerableToAttackOnUnknownMobilePiece.__Global.VulnerableToAttackOnUnknownMobilePiece(AttackerPieceRank, AttackerSide)
                || (AttackerPieceRank != 8 && ScannerResults.UnknownPieces[11, DefenderSide - 1] != 0);
            // Note: True when possibly weaker than unknown mobile OR not a miner attacker and unknown bombs remain

            return ReturnVulnerableToAttackOnUnknownUnmovedPiece;
        }
    }
}
