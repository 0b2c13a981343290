/*
 * Decides whether a mobile piece attacking a defender of rank 1–10 wins, loses or draws, where a
 * lower rank number is stronger. Equal-rank results depend on EqualRankAttacksWinState and, for
 * one case, on the skill level.
 */
using globals;

namespace MobilePieceAttackResult
{
    public static class __Global
    {
        /// <summary>
        ///  <para>globals.GameSettings.EqualRankAttacksWinState (input)</para>
        ///  <para>Purpose:  This module determines the result of an attack between two mobile pieces.</para>
        /// </summary>
        public static MoveResultSet MobilePieceAttackResult(byte AttackerPieceRank, byte DefenderPieceRank, byte AttackerSide, PerceivedSet DefenderPerceivedState)
        {
            // Defender ranks outside 1–10 match no case, so such an attack is reported lost.
            MoveResultSet MRR = MoveResultSet.MoveResultLoseAttack;

            switch (DefenderPieceRank)
            {

                case 1:
                    // Rank 10 is the only attacker that beats a defending rank 1. Another rank 1
                    // draws or wins depending on EqualRankAttacksWinState, and every other
                    // attacker loses.
                    if (AttackerPieceRank == 10)
                    {
                        MRR = MoveResultSet.MoveResultWinAttack;
                    }
                    else if (AttackerPieceRank == 1)
                    {
                        if (globals.__Global.GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinDisabled)
                        {
                            MRR = MoveResultSet.MoveResultDrawAttack;
                        }
                        else
                        {
                            MRR = MoveResultSet.MoveResultWinAttack;
                        }
                    }
                    else
                    {
                        MRR = MoveResultSet.MoveResultLoseAttack;
                    }

                    break;
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    // For example, attacker 3 against defender 5 wins, while 6 against 5 loses.
                    if (AttackerPieceRank < DefenderPieceRank)
                    {
                        MRR = MoveResultSet.MoveResultWinAttack;
                    }
                    else if (AttackerPieceRank == DefenderPieceRank)
                    {
                        if (globals.__Global.GameSettings.EqualRankAttacksWinState == EqualRankAttacksWinSet.EqualRankAttacksWinDisabled)
                        {

                            // With equal-rank wins off, an equal-rank attack normally draws, but
                            // at intermediate skill it loses against a defender perceived as a
                            // route threatener.
                            if (DefenderPerceivedState == PerceivedSet.PerceivedRouteThreatener
                                && globals.__Global.GameSettings.SkillLevelState == SkillLevelSet.SkillLevelIntermediate)
                            {
                                MRR = MoveResultSet.MoveResultLoseAttack;
                            }
                            else
                            {
                                MRR = MoveResultSet.MoveResultDrawAttack;
                            }
                        }
                        else
                        {
                            MRR = MoveResultSet.MoveResultWinAttack;
                        }
                    }
                    else
                    {
                        MRR = MoveResultSet.MoveResultLoseAttack;
                    }

                    break;
            }

            return MRR;
        }
    }
}
