/*
 * Continuous chase rule choice: disabled, five-move or ten-move variant.
 */
namespace globals
{
    public enum ContinuousChaseSet
    {
        ContinuousChaseDisabled = 0,
        ContinuousChaseFiveMoves = 1,
        ContinuousChaseTenMoves = 2,
    }
}
