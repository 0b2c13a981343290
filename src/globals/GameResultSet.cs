/*
 * Game outcome codes: none yet, A wins, A loses, or draw.
 */
namespace globals
{
    public enum GameResultSet
    {
        GameResultNone = 0,
        GameResultAWins = 1,
        GameResultALoses = 2,
        GameResultDraw = 3,
    }
}
