/*
 * Returns the other side, 2 for side 1 and 1 for side 2, and returns 0 for any other value.
 */
namespace otherside {
    public static class __Global {
        public static byte OtherSide(byte ThisSide) {
            byte OtherSideReturnValue = 0;
            switch (ThisSide) {
            case 1:
                OtherSideReturnValue = 2;
                break;
            case 2:
                OtherSideReturnValue = 1;
                break;
            }
            return OtherSideReturnValue;
        }
    }
}
