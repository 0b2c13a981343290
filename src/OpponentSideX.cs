/*
 * Mirrors an X coordinate for side 1 as 11 - X, so 1 becomes 10 and 3 becomes 8, returns it
 * unchanged for side 2, and returns 0 for any other side.
 */
namespace OpponentSideX {
    public static class __Global {
        public static byte OpponentSideX(byte X, byte PieceSide) {
            byte OpponentSideXReturnValue = 0;
            switch (PieceSide) {
            case 1:
                OpponentSideXReturnValue = (byte)(11 - X);
                break;
            case 2:
                OpponentSideXReturnValue = X;
                break;
            }
            return OpponentSideXReturnValue;
        }
    }
}
