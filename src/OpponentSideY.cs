/*
 * Mirrors a Y coordinate for side 1 as 11 - Y, so 1 becomes 10 and 4 becomes 7, returns it
 * unchanged for side 2, and returns 0 for any other side.
 */
namespace OpponentSideY {
    public static class __Global {
        public static byte OpponentSideY(byte Y, byte PieceSide) {
            byte OpponentSideYReturnValue = 0;
            switch (PieceSide) {
            case 1:
                OpponentSideYReturnValue = (byte)(11 - Y);
                break;
            case 2:
                OpponentSideYReturnValue = Y;
                break;
            }
            return OpponentSideYReturnValue;
        }
    }
}
