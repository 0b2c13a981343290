namespace otherside {
    public static class __Global {
        public static byte OtherSide(byte ThisSide) {
            byte OtherSideReturnValue = default;
            OtherSideReturnValue = (byte)(0);
            switch (ThisSide) {
            case 1:
                OtherSideReturnValue = (byte)(2);
                break;
            case 2:
                OtherSideReturnValue = (byte)(1);
                break;
            }
            return OtherSideReturnValue;
        }
    }
}
