using System;
namespace Distance {
    public static class __Global {
        public static byte Distance(byte Y, byte X, byte Y1, byte X1) {
            byte Distance = (byte)(Math.Abs(Y1 - Y) + Math.Abs(X1 - X));
            var zone1 = globals.__Global.GameBoard.DistanceZones[Y - 1, X - 1];
            switch(zone1)
            {
                case 1:
                    {
                        var zone2 = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(zone2 == 2 || zone2 == 3)
                            Distance += 2;
                        break;
                    }
                case 2:
                    {
                        var zone22 = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(zone22 == 1 || zone22 == 3)
                            Distance += 2;
                        break;
                    }
                case 3:
                    {
                        var zone23 = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(zone23 == 1 || zone23 == 2)
                            Distance += 2;
                        break;
                    }
                case 4:
                    {
                        var zone24 = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(zone24 == 5)
                            Distance += 2;
                        break;
                    }
                case 5:
                    {
                        var zone25 = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(zone25 == 4)
                            Distance += 2;
                        break;
                    }
                case 7:
                    {
                        var zone26 = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(zone26 == 6)
                            Distance += 2;
                        break;
                    }
                case 6:
                    {
                        var zone27 = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(zone27 == 7)
                            Distance += 2;
                        break;
                    }
            }
            return Distance;
        }
    }
}
