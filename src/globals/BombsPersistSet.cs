/*
 * Two-valued setting: bombs persisting disabled or enabled.
 */
namespace globals
{
    public enum BombsPersistSet
    {
        BombsPersistDisabled = 0,
        BombsPersistEnabled = 1,
    }
}
