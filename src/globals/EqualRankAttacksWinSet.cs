/*
 * Setting read by attack checks: whether an equal-rank attacker wins.
 */
namespace globals
{
    public enum EqualRankAttacksWinSet
    {
        EqualRankAttacksWinDisabled = 0,
        EqualRankAttacksWinEnabled = 1,
    }
}
