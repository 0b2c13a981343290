/*
 * Move outcomes: to a vacant square, or an attack's win, loss or draw.
 */
namespace globals
{
    public enum MoveResultSet
    {
        MoveResultToVacantSquare = 0,
        MoveResultWinAttack = 1,
        MoveResultLoseAttack = 2,
        MoveResultDrawAttack = 3,
    }
}
