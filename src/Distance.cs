/*
 * Returns the row and column step count between two 1-based squares. Two is added when the start
 * and end squares sit in certain different DistanceZones groups. Zones 1, 2 and 3 add 2 between
 * any two of them. Zones 4 and 5 add 2 only between each other, and so do zones 6 and 7. Any other
 * pairing adds nothing, including the same zone, a pair across groups such as 1 to 4, or a zone
 * value outside 1 to 7.
 */
using System;
namespace Distance {
    public static class __Global {
        public static byte Distance(byte Y, byte X, byte Y1, byte X1) {
            // The subtraction and Math.Abs work on int, so a negative difference causes no byte
            // wrap before the cast. For example, (1,1) to (3,4) gives 2 + 3 = 5.
            byte Distance = (byte)(Math.Abs(Y1 - Y) + Math.Abs(X1 - X));
            // Board coordinates are 1-based, while DistanceZones is indexed from 0, which is why 1
            // is subtracted here and in each ToZone lookup.
            var FromZone = globals.__Global.GameBoard.DistanceZones[Y - 1, X - 1];
            switch(FromZone)
            {
                case 1:
                    {
                        var ToZone = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        // Tracing the case above: if the start square is in zone 1 and the end
                        // square is in zone 2, the result becomes 5 + 2 = 7.
                        if(ToZone == 2 || ToZone == 3)
                            Distance += 2;
                        break;
                    }
                case 2:
                    {
                        var ToZone = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(ToZone == 1 || ToZone == 3)
                            Distance += 2;
                        break;
                    }
                case 3:
                    {
                        var ToZone = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(ToZone == 1 || ToZone == 2)
                            Distance += 2;
                        break;
                    }
                case 4:
                    {
                        var ToZone = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(ToZone == 5)
                            Distance += 2;
                        break;
                    }
                case 5:
                    {
                        var ToZone = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(ToZone == 4)
                            Distance += 2;
                        break;
                    }
                case 7:
                    {
                        var ToZone = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(ToZone == 6)
                            Distance += 2;
                        break;
                    }
                case 6:
                    {
                        var ToZone = globals.__Global.GameBoard.DistanceZones[Y1 - 1, X1 - 1];
                        if(ToZone == 7)
                            Distance += 2;
                        break;
                    }
            }
            return Distance;
        }
    }
}
