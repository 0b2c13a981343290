/*
 * Reports whether square (X, Y), read as [Y, X], has a SquareID other than 3, a zero move count,
 * and a perceived state other than known.
 */
using globals;

namespace IsAUU
{
    public static class __Global
    {
        public static bool IsAUU(byte X, byte Y)
        {
            bool result = globals.__Global.InprogressGame.GameSquareInfo[Y, X].SquareID != 3 &&
                   globals.__Global.InprogressGame.GameSquareInfo[Y, X].MoveCount == 0 &&
                   globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedState != 
                        globals.PerceivedSet.PerceivedKnown;
            return result;
        }
    }
}
