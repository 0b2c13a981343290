/*
 * Tallies the pieces on the 10×10 board into the shared ScannerResults tables, then works out, for
 * each side and mobile rank, how many enemy mobiles that rank defeats. A first pass walks every
 * square, row by row. Each square whose SquareID is 1 or 2 holds a piece of that side. It is
 * counted by rank, by whether its rank is known, by whether it has moved, and toward the side's
 * strongest (lowest-numbered) mobile. The second pass reads only the finished OnboardPieceCount,
 * so it must run after the first. Counters are only added to here and never cleared.
 */
using globals;
namespace CountPieces
{
    public static class __Global
    {
        /// <summary>
        /// Counters are bytes indexed [rank - 1, side - 1] or [side - 1]. Each increment is cast
        /// back to byte, so a count past 255 would wrap to 0. Every occupied square needs an
        /// ActualRank of at least 1, since rank 0 would index -1 and throw.
        /// </summary>
        public static void CountPieces()
        {
            byte MySquare;
            byte MySide;
            byte EnemySide;
            byte MyRank;
            byte EnemyRank;
            byte MyX;
            byte MyY;
            for (MyY = 1; MyY <= 10; MyY++)
            {
                for (MyX = 1; MyX <= 10; MyX++)
                {
                    MySquare = globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID;
                    // Any other SquareID is skipped, so empty or non-piece squares add nothing to
                    // any table.
                    if (MySquare == 1 ||
                        MySquare == 2)
                    {
                        // counting the pieces of each side

                        globals.__Global.ScannerResults.OnboardPieceCount[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank - 1, globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] = (byte)(globals.__Global.ScannerResults.OnboardPieceCount[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank - 1, globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] + 1);
                        // Only ranks 1 to 10 count as mobiles. Higher ranks are still tallied in
                        // OnboardPieceCount above, but not here.
                        if (globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank >= 1 && globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank <= 10)
                        {
                            globals.__Global.ScannerResults.TotalMobiles[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] = (byte)(globals.__Global.ScannerResults.TotalMobiles[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] + 1);
                            // Keeps the lowest rank seen, so the stored starting value must be
                            // higher than the ranks present or it is never replaced. For example,
                            // starting at 11, mobiles of rank 4 then 2 leave it at 4 and then 2.
                            if (globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank < globals.__Global.ScannerResults.StrongestMobile[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1])
                            {
                                globals.__Global.ScannerResults.StrongestMobile[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] = globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank;
                            }
                        }

                        // A piece is unknown whenever its PerceivedState is anything but
                        // PerceivedKnown. So for each rank and side, KnownPieces plus
                        // UnknownPieces equals OnboardPieceCount.
                        if (globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].PerceivedState == PerceivedSet.PerceivedKnown)
                        {
                            globals.__Global.ScannerResults.KnownPieces[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank - 1, globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] = (byte)(globals.__Global.ScannerResults.KnownPieces[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank - 1, globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] + 1);
                        }
                        else
                        {
                            globals.__Global.ScannerResults.UnknownPieces[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank - 1, globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] = (byte)(globals.__Global.ScannerResults.UnknownPieces[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank - 1, globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] + 1);
                            if (globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank >= 1 && globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank <= 10)
                            {
                                globals.__Global.ScannerResults.TotalUnknownMobiles[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] = (byte)(globals.__Global.ScannerResults.TotalUnknownMobiles[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] + 1);
                            }

                            // Unmoved unknown pieces of every rank are counted here.
                            // TotalUnknownUnmovedMobiles below applies the same test only to ranks
                            // 1 to 10.
                            if (globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].MoveCount == 0)
                            {
                                globals.__Global.ScannerResults.TotalUnknownUnmovedPieces[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] = (byte)(globals.__Global.ScannerResults.TotalUnknownUnmovedPieces[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] + 1);
                            }

                            if (globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank >= 1 && globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank <= 10)
                            {
                                if (globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].MoveCount == 0)
                                {
                                    globals.__Global.ScannerResults.TotalUnknownUnmovedMobiles[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] = (byte)(globals.__Global.ScannerResults.TotalUnknownUnmovedMobiles[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] + 1);
                                }

                                // Same lowest-rank rule as StrongestMobile, applied only to
                                // unknown mobiles.
                                if (globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank < globals.__Global.ScannerResults.StrongestUnknownMobile[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1])
                                {
                                    globals.__Global.ScannerResults.StrongestUnknownMobile[globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].SquareID - 1] = globals.__Global.InprogressGame.GameSquareInfo[MyY, MyX].ActualRank;
                                }
                            }
                        }
                    }
                }
            }


            // counting the enemy mobiles that each of my mobile ranks beats

            for (MySide = 1; MySide <= 2; MySide++)
            {
                // Sides are numbered 1 and 2, and OtherSide supplies the opposing side whose
                // counts are read.
                EnemySide = otherside.__Global.OtherSide(MySide);
                for (MyRank = 1; MyRank <= 10; MyRank++)
                {
                    for (EnemyRank = 1; EnemyRank <= 10; EnemyRank++)
                    {
                        // Each win adds the whole enemy count at that rank. For example, if rank 3
                        // beats rank 5 and the enemy has 2 rank-5 pieces, MobilesIBeat[2, MySide -
                        // 1] rises by 2. Only enemy ranks 1 to 10 are included, and nothing checks
                        // whether MySide actually has a piece of MyRank.
                        if (AttackerWins.__Global.AttackerWins(MyRank, EnemyRank))
                        {
                            globals.__Global.ScannerResults.MobilesIBeat[MyRank - 1, MySide - 1] = (byte)(globals.__Global.ScannerResults.MobilesIBeat[MyRank - 1, MySide - 1] + globals.__Global.ScannerResults.OnboardPieceCount[EnemyRank - 1, EnemySide - 1]);
                        }
                    }
                }
            }
        }
    }
}
