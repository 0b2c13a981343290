/*
 * Two-valued setting: the more-squares rule disabled or enabled.
 */
namespace globals
{
    public enum MoreSquaresSet
    {
        MoreSquaresDisabled = 0,
        MoreSquaresEnabled = 1,
    }
}
