/*
 * Three access outcomes: not evaluated yet, continue, or stop.
 */
namespace globals
{
    public enum AccessSet
    {
        AccessNotEvaluated = 0,
        AccessContinue = 1,
        AccessStop = 2,
    }
}
