/*
 * Builds a random 4-by-10 starting setup in globals GameBoard.BufferedSetup and keeps rebuilding
 * it until a penalty score falls at or under a limit. GenerateDesignedSetup clears the grid and
 * places a flag, either inside a weighted shield design or on its own square. It then places the
 * remaining ranks one group at a time with PlacePieces and scores the result with CountDeductions.
 * PlacePieces picks each square by a weighted draw, and helper predicates raise or cut those
 * weights based on what is already on the grid. That makes the order of placement significant.
 * Every step reads and writes the same shared grid plus a SetupState that holds the fortress marks
 * and the flag column.
 */
using Distance;
using System;

namespace GenerateDesignedSetup
{
    /// <summary>
    /// Grid coordinates throughout are 1-based, with Y from 1 to 4 as rows and X from 1 to 10 as
    /// columns. They map to array index [Y - 1, X - 1], and a square value of 0 means empty.
    /// </summary>
    public static class __Global
    {

        /// <summary>
        /// Sets BufferedSetup, BufferedSetupShielded and BufferedSetupDeductions on the shared
        /// GameBoard, and returns nothing. The loop has no retry cap: it ends only when a complete
        /// draw scores at or under MaxDeductions.
        /// </summary>
        public static void GenerateDesignedSetup(byte MaxDeductions)
        {
            // FortressPiece must be allocated before the first ClearSetup, which writes into it.
            // The struct is passed by ref, so this one array is reused across every retry.
            SetupState State = default(SetupState);
            State.FortressPiece = new bool[4, 10];
            // Decided once, before the loop, so every retry keeps the same shielded or open
            // choice. A roll of 1 to 100 that is at or under OddsShieldedFlag means shielded; for
            // example, odds of 30 give rolls 1 to 30 a shielded setup.
            globals.__Global.GameBoard.BufferedSetupShielded = globals.__Global.Rnd.Next(100) + 1 <= globals.__Global.GameSettings.OddsShieldedFlag;
            do
            {
                ClearSetup(ref State);
                if (globals.__Global.GameBoard.BufferedSetupShielded)
                {
                    PlaceShieldedFlag(ref State);
                }
                else
                {
                    PlaceOpenFlag(ref State);
                }
                // The order of groups matters. Each call sees the squares filled by earlier calls,
                // through the neighbour, protection and behind checks. Rank 12 goes first, so the
                // later AvoidBehindBomb checks can see it. Ranks 1 to 3 share one call, so they
                // treat each other as conflicting neighbours.
                PlacePieces(ref State, 12, 12, false, true, false, false);
                PlacePieces(ref State, 4, 4, false, false, true, true);
                PlacePieces(ref State, 5, 5, false, false, true, true);
                PlacePieces(ref State, 1, 3, true, false, true, true);
                PlacePieces(ref State, 10, 10, true, false, true, false);
                PlacePieces(ref State, 8, 8, false, false, true, false);
                PlacePieces(ref State, 9, 9, false, false, true, false);
                PlacePieces(ref State, 6, 6, true, false, false, false);
                PlacePieces(ref State, 7, 7, false, false, false, false);
                // The double result is stored, and the loop condition compares it with
                // MaxDeductions widened to uint.
                globals.__Global.GameBoard.BufferedSetupDeductions = CountDeductions(ref State);
            }
            while (!(globals.__Global.GameBoard.BufferedSetupDeductions <= (uint)MaxDeductions));

        }
        /// <summary>
        /// Resets all 40 grid squares to 0 and clears every fortress mark. FlagX is not reset here;
        /// the flag placer that runs next overwrites it.
        /// </summary>
        private static void ClearSetup(ref SetupState State)
        {
            byte Y;
            byte X;
            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    globals.__Global.GameBoard.BufferedSetup[Y - 1, X - 1] = 0;
                    State.FortressPiece[Y - 1, X - 1] = false;
                }
            }
        }
        /// <summary>
        /// Scans the grid row by row and measures from (PieceX, PieceY) only to the first square
        /// holding PieceRank, even if more exist. It returns 255 when that rank is absent, so a
        /// caller testing "&gt; 1" treats a missing rank as far away.
        /// </summary>
        private static byte DistanceToPiece(ref SetupState State, byte PieceRank, byte PieceX, byte PieceY)
        {
            byte y;
            byte x;
            byte ReturnValue = 255;
            for (y = 1; y <= 4; y++)
            {
                for (x = 1; x <= 10; x++)
                {
                    if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == PieceRank)
                    {
                        ReturnValue = (byte)Distance.__Global.Distance(PieceY, PieceX, y, x);
                        return ReturnValue;
                    }
                }
            }
            return ReturnValue;
        }
        /// <summary>
        /// Returns true as soon as any square is non-zero in both shield designs. Design numbers
        /// are 1-based indexes into FlagShieldPieceRank.
        /// </summary>
        private static bool DesignsOverlap(ref SetupState State, byte Design1, byte Design2)
        {
            byte y;
            byte x;
            bool ReturnValue = false;
            for (y = 1; y <= 4; y++)
            {
                for (x = 1; x <= 10; x++)
                {
                    if (globals.__Global.FlagShieldPieceRank[Design1 - 1, y - 1, x - 1] != 0 && globals.__Global.FlagShieldPieceRank[Design2 - 1, y - 1, x - 1] != 0)
                    {
                        ReturnValue = true;
                        return ReturnValue;
                    }
                }
            }
            return ReturnValue;
        }
        /// <summary>
        /// Counts the four orthogonal sides of (X, Y) that are blocked. A side is blocked if it
        /// lies past the grid edge or its neighbour holds 11 or 12. The square's own value is not
        /// checked. Example: at X=1, Y=1 the left and Y-1 sides count as edges, so the square is
        /// enclosed when both (2,1) and (1,2) hold 11 or 12.
        /// </summary>
        private static bool IsSurrounded(ref SetupState State, byte X, byte Y)
        {
            byte Count = 0;
            byte h = Y;
            // The Y+1 side is an ordinary neighbour for rows 1 to 3. On row 4 it counts as blocked
            // only in columns 3, 4, 7 and 8.
            if (h >= 1 & h <= 3)
            {
                h = globals.__Global.GameBoard.BufferedSetup[Y + 1 - 1, X - 1];
                if (h == 11 || h == 12)
                {
                    Count++;
                }
            }
            else
            {
                if (Y == 4)
                {
                    h = X;
                    if (h == 3 || h == 4 || h == 7 || h == 8)
                    {
                        Count++;
                    }
                }
            }
            if (Y == 1)
            {
                Count++;
            }
            else
            {
                h = globals.__Global.GameBoard.BufferedSetup[Y - 1 - 1, X - 1];
                if (h == 11 || h == 12)
                {
                    Count++;
                }
            }
            if (X == 1)
            {
                Count++;
            }
            else
            {
                h = globals.__Global.GameBoard.BufferedSetup[Y - 1, X - 1 - 1];
                if (h == 11 || h == 12)
                {
                    Count++;
                }
            }
            if (X == 10)
            {
                Count++;
            }
            else
            {
                h = globals.__Global.GameBoard.BufferedSetup[Y - 1, X + 1 - 1];
                if (h == 11 || h == 12)
                {
                    Count++;
                }
            }
            bool ReturnValue = default;
            // All four sides must be blocked. Three blocked sides plus one open or empty neighbour
            // gives false.
            if (Count == 4)
            {
                ReturnValue = true;
            }
            return ReturnValue;
        }
        /// <summary>
        /// Puts a 12 at (BombX, BombY) as a trial, then tests every square of the grid with
        /// IsSurrounded. Both return paths write 0 back. This restores the grid only because the
        /// caller passes squares that were empty.
        /// </summary>
        private static bool BombWouldEnclose(ref SetupState State, byte BombX, byte BombY)
        {
            globals.__Global.GameBoard.BufferedSetup[BombY - 1, BombX - 1] = 12;
            byte y;
            byte x;
            for (y = 1; y <= 4; y++)
            {
                for (x = 1; x <= 10; x++)
                {
                    if (IsSurrounded(ref State, x, y))
                    {
                        var ReturnValue = true;
                        globals.__Global.GameBoard.BufferedSetup[BombY - 1, BombX - 1] = 0;
                        return ReturnValue;
                    }
                }
            }
            var ReturnValue2 = false;
            globals.__Global.GameBoard.BufferedSetup[BombY - 1, BombX - 1] = 0;
            return ReturnValue2;
        }
        /// <summary>
        /// "Up" here means Y+1 and "Down" means Y-1. Each enabled direction is tested only when
        /// that neighbour exists, and the first neighbour whose value lies in the inclusive range
        /// Low..High returns true. An empty neighbour (0) can match only if Low is 0.
        /// CountDeductions passes the square's own rank as both bounds to detect a same-rank
        /// neighbour.
        /// </summary>
        private static bool HasConflictingNeighbor(ref SetupState State, byte LowConflictingPieceRank, byte HighConflictingPieceRank, byte PieceX, byte PieceY, bool SquareUp, bool SquareDown, bool SquareLeft, bool SquareRight)
        {
            bool ReturnValue = false;
            byte Square;
            if (SquareUp && PieceY >= 1 && PieceY <= 3)
            {
                Square = globals.__Global.GameBoard.BufferedSetup[PieceY + 1 - 1, PieceX - 1];
                if (Square >= LowConflictingPieceRank && Square <= HighConflictingPieceRank)
                {
                    ReturnValue = true;
                    return ReturnValue;
                }
            }
            if (SquareDown && PieceY >= 2 && PieceY <= 4)
            {
                Square = globals.__Global.GameBoard.BufferedSetup[PieceY - 1 - 1, PieceX - 1];
                if (Square >= LowConflictingPieceRank && Square <= HighConflictingPieceRank)
                {
                    ReturnValue = true;
                    return ReturnValue;
                }
            }
            if (SquareLeft && PieceX >= 2 && PieceX <= 10)
            {
                Square = globals.__Global.GameBoard.BufferedSetup[PieceY - 1, PieceX - 1 - 1];
                if (Square >= LowConflictingPieceRank && Square <= HighConflictingPieceRank)
                {
                    ReturnValue = true;
                    return ReturnValue;
                }
            }
            if (SquareRight && PieceX >= 1 && PieceX <= 9)
            {
                Square = globals.__Global.GameBoard.BufferedSetup[PieceY - 1, PieceX + 1 - 1];
                if (Square >= LowConflictingPieceRank && Square <= HighConflictingPieceRank)
                {
                    ReturnValue = true;
                    return ReturnValue;
                }
            }
            return ReturnValue;
        }
        /// <summary>
        /// Only the square at ProtectorY+1 is examined, so a protector on row 4 always gets false.
        /// </summary>
        private static bool ProtectsWeakerPiece(ref SetupState State, byte ProtectorPieceRank, byte ProtectorX, byte ProtectorY)
        {
            byte offset;
            bool ReturnValue = false;
            // The margin is 1 when EqualRankAttacksWinState is 1 and 2 otherwise. Example: a
            // rank-3 protector with margin 2 needs a value of 5 or higher at Y+1.
            if ((int)globals.__Global.GameSettings.EqualRankAttacksWinState == 1)
            {
                offset = 1;
            }
            else
            {
                offset = 2;
            }
            byte o = ProtectorY;
            if (o >= 1 & o <= 3)
            {
                o = ProtectorPieceRank;
                // Applies only to ranks 1 to 7. Any non-zero value at or above rank plus margin
                // qualifies, including 11 and 12, while an empty square (0) never does.
                if (o >= 1 & o <= 7 && globals.__Global.GameBoard.BufferedSetup[ProtectorY + 1 - 1, ProtectorX - 1] >= ProtectorPieceRank + offset)
                {
                    ReturnValue = true;
                }
                else
                {
                    // Rank 10 uses a separate rule: it qualifies only when the square at Y+1 holds
                    // 2 or 3.
                    if (ProtectorPieceRank == 10)
                    {
                        o = globals.__Global.GameBoard.BufferedSetup[ProtectorY + 1 - 1, ProtectorX - 1];
                        if (o == 2 || o == 3)
                        {
                            ReturnValue = true;
                        }
                    }
                }
            }
            return ReturnValue;
        }
        /// <summary>
        /// True only for row 4 in columns 3, 4, 7 or 8, and only when that column is on the same
        /// half of the grid (1–5 or 6–10) as State.FlagX. Example: with FlagX=2, (4,4) gives true
        /// and (7,4) gives false. FlagX must therefore be set by a flag placer before PlacePieces
        /// uses this.
        /// </summary>
        private static bool IsLakeFlagSide(ref SetupState State, byte PieceX, byte PieceY)
        {
            bool ReturnValue;
            byte h = PieceX;
            if (h != 3 && h != 4 && h != 7 && h != 8 || PieceY != 4)
            {
                ReturnValue = false;
            }
            else
            {
                h = State.FlagX;
                if (h >= 1 & h <= 5 && (h = PieceX) >= 1 & h <= 5 || (h = State.FlagX) >= 6 & h <= 10 && (h = PieceX) >= 6 & h <= 10)
                {
                    ReturnValue = true;
                }
                else
                {
                    ReturnValue = false;
                }
            }
            return ReturnValue;
        }
        /// <summary>
        /// True if any square marked in FortressPiece is exactly distance 1 from the piece. Only
        /// PlaceShieldedFlag sets those marks, and only for its real design, so in an open setup
        /// this is always false.
        /// </summary>
        private static bool IsNearFlagFortress(ref SetupState State, byte PieceX, byte PieceY)
        {
            byte y;
            byte x;
            bool ReturnValue = false;
            for (y = 1; y <= 4; y++)
            {
                for (x = 1; x <= 10; x++)
                {
                    if (State.FortressPiece[y - 1, x - 1] && Distance.__Global.Distance(y, x, PieceY, PieceX) == 1)
                    {
                        ReturnValue = true;
                        return ReturnValue;
                    }
                }
            }
            return ReturnValue;
        }
        /// <summary>
        /// True when a 12 sits at Y+1 directly in front of the piece. Row 4 has no such square and
        /// always gives false.
        /// </summary>
        private static bool IsBehindBomb(ref SetupState State, byte PieceX, byte PieceY)
        {
            bool ReturnValue;
            byte h = PieceY;
            ReturnValue = h >= 1 & h <= 3 && globals.__Global.GameBoard.BufferedSetup[PieceY + 1 - 1, PieceX - 1] == 12;
            return ReturnValue;
        }
        /// <summary>
        /// Roulette pick over FlagShieldWeight. It draws 1 to 100, adds design weights in order,
        /// and returns the first design whose running total reaches the draw. Example: weights 30,
        /// 50, 20 with a draw of 45 give 30 (short), then 80 (reached), so design 2. The running
        /// total is a byte, and the table is assumed to reach the draw before its end.
        /// </summary>
        private static byte PickFlagShieldDesign(ref SetupState State)
        {
            bool Found;
            byte d;
            byte MaximumValue = (byte)(globals.__Global.Rnd.Next(100) + 1);
            d = 0;
            Found = false;
            byte StartDesign = 1;
            byte ReturnValue = default;
            while (!Found)
            {
                d += globals.__Global.FlagShieldWeight[StartDesign - 1];
                if (MaximumValue <= d)
                {
                    Found = true;
                    ReturnValue = StartDesign;
                }
                else
                {
                    StartDesign++;
                }
            }
            return ReturnValue;
        }
        /// <summary>
        /// Copies the picked design's non-zero squares onto the grid, marks them in FortressPiece,
        /// and takes FlagX from its 11. BombCount counts the design's 7 squares and is later
        /// compared with MobilesCount[6].
        /// </summary>
        private static void PlaceShieldedFlag(ref SetupState State)
        {
            byte Design;
            byte BluffDesign;
            byte FlagX = 0;
            byte FlagY = 0;
            byte BombCount = 0;
            byte y;
            byte x;
            byte PieceRank;
            bool[,] BackupFortressPiece = new bool[4, 10];
            Design = PickFlagShieldDesign(ref State);
            BombCount = 0;
            for (y = 1; y <= 4; y++)
            {
                for (x = 1; x <= 10; x++)
                {
                    PieceRank = globals.__Global.FlagShieldPieceRank[Design - 1, y - 1, x - 1];
                    if (PieceRank != 0)
                    {
                        State.FortressPiece[y - 1, x - 1] = true;
                        if (PieceRank == 11)
                        {
                            State.FlagX = x;
                        }
                        else if (PieceRank == 7)
                        {
                            BombCount++;
                        }
                        globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] = PieceRank;
                    }
                }
            }
            // With OddsBluffShieldShieldedSetup percent odds, a second design with no shared
            // square is laid out as a decoy. It is not marked in FortressPiece, so
            // IsNearFlagFortress ignores it.
            if (globals.__Global.Rnd.Next(100) + 1 <= globals.__Global.GameSettings.OddsBluffShieldShieldedSetup)
            {
                // Redraws until DesignsOverlap reports no common square. The decoy therefore never
                // overwrites the real design.
                do
                {
                    BluffDesign = PickFlagShieldDesign(ref State);
                }
                while (DesignsOverlap(ref State, Design, BluffDesign));
                for (y = 1; y <= 4; y++)
                {
                    for (x = 1; x <= 10; x++)
                    {
                        BackupFortressPiece[y - 1, x - 1] = false;
                    }
                }
                for (y = 1; y <= 4; y++)
                {
                    for (x = 1; x <= 10; x++)
                    {
                        PieceRank = globals.__Global.FlagShieldPieceRank[BluffDesign - 1, y - 1, x - 1];
                        if (PieceRank != 0)
                        {
                            // In the decoy, a 7 adds to BombCount. Its 11 is written as 7 and also
                            // counted, with its position saved in FlagX/FlagY. Its 12 squares are
                            // remembered as candidates for the later swap.
                            if (PieceRank == 7)
                            {
                                BombCount++;
                            }
                            else if (PieceRank == 11)
                            {
                                FlagX = x;
                                FlagY = y;
                                PieceRank = 7;
                                BombCount++;
                            }
                            else if (PieceRank == 12)
                            {
                                BackupFortressPiece[y - 1, x - 1] = true;
                            }
                            globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] = PieceRank;
                        }
                    }
                }
                // When the combined count of 7s exceeds MobilesCount[6], the decoy's converted 11
                // square becomes a 6 instead.
                if (BombCount > globals.__Global.GameBoard.MobilesCount[7 - 1])
                {
                    globals.__Global.GameBoard.BufferedSetup[FlagY - 1, FlagX - 1] = 6;
                }
                // Rejection sampling over random squares until one of the decoy's 12 squares is
                // hit, which then becomes a 7. This needs the decoy design to contain at least one
                // 12.
                do
                {
                    y = (byte)(globals.__Global.Rnd.Next(4) + 1);
                    x = (byte)(globals.__Global.Rnd.Next(10) + 1);
                }
                while (!BackupFortressPiece[y - 1, x - 1]);
                globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] = 7;
            }
        }
        /// <summary>
        /// Optionally lays a decoy design, then places the flag (11) by a weighted draw over empty
        /// squares, and may put one 12 next to it.
        /// </summary>
        private static void PlaceOpenFlag(ref SetupState State)
        {
            bool Found;
            byte Design;
            byte y;
            byte x;
            double TotalWeight;
            int d;
            int Count;
            int Random;
            byte PieceRank;
            int[,] FlagSetupWeight = new int[4, 10];
            PieceRank = default;
            bool[,] BackupFortressPiece = new bool[4, 10];
            // With OddsBluffShieldOpenSetup percent odds, the whole design is copied, zeros
            // included, which is harmless on the cleared grid. Its 11 becomes 7, and one randomly
            // chosen 12 from it becomes 7, the same way as in PlaceShieldedFlag.
            if (globals.__Global.Rnd.Next(100) + 1 <= globals.__Global.GameSettings.OddsBluffShieldOpenSetup)
            {
                Design = PickFlagShieldDesign(ref State);
                for (y = 1; y <= 4; y++)
                {
                    for (x = 1; x <= 10; x++)
                    {
                        BackupFortressPiece[y - 1, x - 1] = false;
                    }
                }
                for (y = 1; y <= 4; y++)
                {
                    for (x = 1; x <= 10; x++)
                    {
                        PieceRank = globals.__Global.FlagShieldPieceRank[Design - 1, y - 1, x - 1];
                        if (PieceRank == 11)
                        {
                            PieceRank = 7;
                        }
                        else if (PieceRank == 12)
                        {
                            BackupFortressPiece[y - 1, x - 1] = true;
                        }
                        globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] = PieceRank;
                    }
                }
                do
                {
                    y = (byte)(globals.__Global.Rnd.Next(4) + 1);
                    x = (byte)(globals.__Global.Rnd.Next(10) + 1);
                }
                while (!BackupFortressPiece[y - 1, x - 1]);
                globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] = 7;
            }
            // Normalises GeneratorOpenSetupFlagWeight over empty squares only, so squares taken by
            // a decoy get no share.
            TotalWeight = 0;
            for (y = 1; y <= 4; y++)
            {
                for (x = 1; x <= 10; x++)
                {
                    if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 0)
                    {
                        TotalWeight += globals.__Global.GeneratorOpenSetupFlagWeight[y - 1, x - 1];
                    }
                }
            }
            d = 0;
            for (y = 1; y <= 4; y++)
            {
                for (x = 1; x <= 10; x++)
                {
                    if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 0)
                    {
                        // Each empty square gets its share in thousandths, truncated to an
                        // integer. Example: two empty squares weighted 1 and 3 give 250 and 750,
                        // so d is 1000.
                        FlagSetupWeight[y - 1, x - 1] = (int)(globals.__Global.GeneratorOpenSetupFlagWeight[y - 1, x - 1] / TotalWeight * 1000);
                        d += FlagSetupWeight[y - 1, x - 1];
                    }
                    else
                    {
                        FlagSetupWeight[y - 1, x - 1] = 0;
                    }
                }
            }
            // Random is 1..d and the scan accumulates shares row by row. Continuing the example,
            // 300 passes the first square (250) and lands on the second (1000). Zero-share squares
            // can never be chosen.
            Random = globals.__Global.Rnd.Next(d) + 1;
            Count = 0;
            Found = false;
            for (y = 1; y <= 4 && !Found; y++)
            {
                for (x = 1; x <= 10 && !Found; x++)
                {
                    Count += FlagSetupWeight[y - 1, x - 1];
                    if (Random <= Count)
                    {
                        globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] = 11;
                        State.FlagX = x;
                        Found = true;
                    }
                }
            }
            // Tries three sides of the flag in order: Y+1, X-1, then X+1. Each side must be empty
            // and pass its own OddsProtectOpenFlag roll. The first success places one 12 and
            // returns, so at most one is added and the Y-1 side is never tried.
            for (y = 1; y <= 4; y++)
            {
                for (x = 1; x <= 10; x++)
                {
                    if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 11)
                    {
                        if (y < 4 && globals.__Global.GameBoard.BufferedSetup[y + 1 - 1, x - 1] == 0 && globals.__Global.Rnd.Next(100) + 1 <= globals.__Global.GameSettings.OddsProtectOpenFlag)
                        {
                            globals.__Global.GameBoard.BufferedSetup[y + 1 - 1, x - 1] = 12;
                            return;
                        }
                        if (x > 1 && globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1 - 1] == 0 && globals.__Global.Rnd.Next(100) + 1 <= globals.__Global.GameSettings.OddsProtectOpenFlag)
                        {
                            globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1 - 1] = 12;
                            return;
                        }
                        if (x < 10 && globals.__Global.GameBoard.BufferedSetup[y - 1, x + 1 - 1] == 0 && globals.__Global.Rnd.Next(100) + 1 <= globals.__Global.GameSettings.OddsProtectOpenFlag)
                        {
                            globals.__Global.GameBoard.BufferedSetup[y - 1, x + 1 - 1] = 12;
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Places every still-missing piece of ranks LowPieceRank..HighPieceRank, one piece at a
        /// time. Each piece gets a fresh weighted draw over the empty squares. The flags switch on
        /// extra weight changes for that group.
        /// </summary>
        private static void PlacePieces(ref SetupState State, byte LowPieceRank, byte HighPieceRank, bool ProtectNearbyWeakerPiece, bool AvoidLakeFlagSide, bool AvoidNearFlagFortress, bool AvoidBehindBomb)
        {
            byte y;
            byte x;
            byte PieceRank;
            double TotalWeight;
            int d;
            byte Count;
            int Sum;
            int Random;
            bool Found;
            int[,] OddsWeight = new int[4, 10];
            int h;
            double Weight;
            // Sized 12 so that rank 12 maps to index 11. The count for each rank starts from
            // PieceCount and drops by one for each copy already on the grid, such as ones written
            // by a shield design.
            byte[] RemainingMobilesCount = new byte[(11 + 1)];
            h = HighPieceRank;
            for (PieceRank = LowPieceRank; PieceRank <= h; PieceRank++)
            {
                RemainingMobilesCount[PieceRank - 1] = globals.__Global.PieceCount[PieceRank - 1];
            }
            for (y = 1; y <= 4; y++)
            {
                for (x = 1; x <= 10; x++)
                {
                    h = globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1];
                    if (h >= LowPieceRank & h <= HighPieceRank)
                    {
                        RemainingMobilesCount[globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] - 1] = (byte)(RemainingMobilesCount[globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] - 1] - 1);
                    }
                }
            }
            for (PieceRank = LowPieceRank; PieceRank <= HighPieceRank; PieceRank++)
            {
                for (Count = 1; Count <= RemainingMobilesCount[PieceRank - 1]; Count++)
                {
                    // The total is recomputed for each piece because the set of empty squares
                    // shrinks after every placement. Rank 12 uses its own weight table and all
                    // other ranks use per-rank tables.
                    TotalWeight = 0;
                    for (y = 1; y <= 4; y++)
                    {
                        for (x = 1; x <= 10; x++)
                        {
                            if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 0)
                            {
                                if (PieceRank == 12)
                                {
                                    TotalWeight += globals.__Global.GeneratorRemainingBombWeight[y - 1, x - 1];
                                }
                                else
                                {
                                    TotalWeight += globals.__Global.GeneratorMobilePiecesWeight[PieceRank - 1, y - 1, x - 1];
                                }
                            }
                        }
                    }
                    d = 0;
                    for (y = 1; y <= 4; y++)
                    {
                        for (x = 1; x <= 10; x++)
                        {
                            if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 0)
                            {
                                if (PieceRank == 12)
                                {
                                    Weight = globals.__Global.GeneratorRemainingBombWeight[y - 1, x - 1];
                                }
                                else
                                {
                                    Weight = globals.__Global.GeneratorMobilePiecesWeight[PieceRank - 1, y - 1, x - 1];
                                }
                                // Base share in thousandths, truncated. The adjustments below use
                                // integer division, so small shares can fall to 0 and become
                                // unpickable. Example: a share of 40 with a neighbour from the
                                // same group becomes 4, and also being a lake flag side square
                                // makes it 0.
                                OddsWeight[y - 1, x - 1] = (int)(Weight / TotalWeight * 1000);
                                // The conflict range is the whole group being placed. This spreads
                                // ranks of one call apart.
                                if (HasConflictingNeighbor(ref State, LowPieceRank, HighPieceRank, x, y, true, true, true, true))
                                {
                                    OddsWeight[y - 1, x - 1] /= 10;
                                }
                                // Protection multiplies the share by 50 for rank 10 and by 25 for
                                // other ranks, which strongly favours squares behind a qualifying
                                // piece.
                                if (ProtectNearbyWeakerPiece && ProtectsWeakerPiece(ref State, PieceRank, x, y))
                                {
                                    if (PieceRank == 10)
                                    {
                                        OddsWeight[y - 1, x - 1] *= 50;
                                    }
                                    else
                                    {
                                        OddsWeight[y - 1, x - 1] *= 25;
                                    }
                                }
                                if (AvoidLakeFlagSide && IsLakeFlagSide(ref State, x, y))
                                {
                                    OddsWeight[y - 1, x - 1] /= 25;
                                }
                                if (AvoidNearFlagFortress && IsNearFlagFortress(ref State, x, y))
                                {
                                    OddsWeight[y - 1, x - 1] /= 25;
                                }
                                if (AvoidBehindBomb && IsBehindBomb(ref State, x, y))
                                {
                                    OddsWeight[y - 1, x - 1] /= 25;
                                }
                                // A 12 that would leave a surrounded square anywhere on the grid
                                // has its share forced to 1, overriding every earlier adjustment.
                                // It stays possible but rare.
                                if (PieceRank == 12 && BombWouldEnclose(ref State, x, y))
                                {
                                    OddsWeight[y - 1, x - 1] = 1;
                                }
                                d += OddsWeight[y - 1, x - 1];
                            }
                            else
                            {
                                OddsWeight[y - 1, x - 1] = 0;
                            }
                        }
                    }
                    // Same cumulative draw as the flag pick: Random is 1..d, and the first square
                    // whose running sum reaches it gets the piece.
                    Random = globals.__Global.Rnd.Next(d) + 1;
                    Found = false;
                    Sum = 0;
                    for (y = 1; y <= 4 && !Found; y++)
                    {
                        for (x = 1; x <= 10 && !Found; x++)
                        {
                            Sum += OddsWeight[y - 1, x - 1];
                            if (Random <= Sum)
                            {
                                globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] = PieceRank;
                                Found = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sums penalty points for patterns in the finished grid. Each counter is filled in one
        /// pass over all 40 squares, and each penalty is applied afterwards, mostly only beyond a
        /// free allowance.
        /// </summary>
        private static double CountDeductions(ref SetupState State)
        {

            bool OnlyBombsSquareFlag = default;
            bool BombSwarmFlag = default;
            byte BombPairCount = default;
            byte BombSwarmCount = default;
            byte ProximateBombCount = default;
            byte LakeGuardCount = default;
            byte AgentFortressCount = default;
            byte TrippedBombCount = default;
            byte BombLakeNeighborCount = default;
            byte ProximatePieceLakeNeighborCount = default;
            byte BombBottomRowCount = default;
            byte x;
            byte y;
            byte Deductions = default;

            for (y = 1; y <= 4; y++)
            {
                for (x = 1; x <= 10; x++)
                {
                    // Counts 12s in rows 3 and 4. After the first, each adds 5, so three of them
                    // give 10.
                    if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 12 && y >= 3 && y <= 4)
                    {
                        BombPairCount += 1;
                    }
                    // Counts 8s in rows 3 and 4. After two, each adds 6.
                    if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 8 && y >= 3 && y <= 4)
                    {
                        BombSwarmCount += 1;
                    }
                    // Counts pieces of ranks 3 to 6 that have an orthogonal neighbour of the same
                    // rank, at 4 points each.
                    if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] >= 3 && globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] <= 6 && HasConflictingNeighbor(ref State, globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1], globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1], x, y, true, true, true, true))
                    {
                        ProximateBombCount += 1;
                    }
                    // Counts 9s on row 4. After four, each adds 5.
                    if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 9 && y == 4)
                    {
                        LakeGuardCount += 1;
                    }
                    // Counts pieces of ranks 1 to 10 with all four sides blocked per IsSurrounded,
                    // at 7 points each.
                    if ((globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] >= 1 & globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] <= 10) && IsSurrounded(ref State, x, y))
                    {
                        AgentFortressCount += 1;
                    }
                    // Counts ranks 1 to 3 or 10 in rows 3–4 and columns 3, 4, 7 or 8. After two,
                    // each adds 5.
                    if ((globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] >= 1 & globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] <= 3 || globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 10) && (y >= 3 && y <= 4) && (x == 3 || x == 4 || x == 7 || x == 8))
                    {
                        TrippedBombCount += 1;
                    }
                    // Counts 9s in columns 3 to 8 that have a 12 at Y+1, X-1 or X+1. The Y-1 side
                    // is excluded, and each match adds 4.
                    if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 9 && x >= 3

                        && x <= 8

                        && HasConflictingNeighbor(ref State, 12, 12, x, y, true, false, true, true))
                    {
                        BombLakeNeighborCount += 1;
                    }
                    // Counts ranks 1 to 5 or 10 with a 12 on the same three sides, at 4 points
                    // each.
                    if ((globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] >= 1 & globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] <= 5 || globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 10) && HasConflictingNeighbor(ref State, 12, 12, x, y, true, false, true, true))
                    {
                        ProximatePieceLakeNeighborCount += 1;
                    }
                    // Applies only to shielded setups: counts ranks 2 to 4 or 10 on row 2 in
                    // columns 4 to 7, at 2 points each.
                    if (globals.__Global.GameBoard.BufferedSetupShielded && (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] >= 2 & globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] <= 4 || globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 10) && y == 2 && x >= 4 && x <= 7)
                    {
                        BombBottomRowCount += 1;
                    }
                    // Set when any 10 is more than distance 1 from the first 2 found row by row. A
                    // grid without a 2 also sets it through the 255 result. This adds 5.
                    if (globals.__Global.GameBoard.BufferedSetup[y - 1, x - 1] == 10 && DistanceToPiece(ref State, 2, x, y) > 1)
                    {
                        OnlyBombsSquareFlag = true;
                    }
                    // Recomputed on every square but depends only on the shielded choice, so every
                    // open setup gets the fixed 5 points below.
                    BombSwarmFlag = !globals.__Global.GameBoard.BufferedSetupShielded;


                }
            }
            // Totals are kept in a byte. Under C#'s default unchecked arithmetic, a sum above 255
            // wraps around. Worked example: an open setup with three 12s in rows 3–4 and nothing
            // else scores 10 + 5 = 15.
            Deductions = 0;
            if (BombPairCount > 1)
            {
                Deductions = (byte)(Deductions + 5 * (BombPairCount - 1));
            }
            if (BombSwarmCount > 2)
            {
                Deductions = (byte)(Deductions + 6 * (BombSwarmCount - 2));
            }
            Deductions = (byte)(Deductions + 4 * ProximateBombCount);
            if (LakeGuardCount > 4)
            {
                Deductions = (byte)(Deductions + 5 * (LakeGuardCount - 4));
            }
            Deductions = (byte)(Deductions + 7 * AgentFortressCount);
            if (TrippedBombCount > 2)
            {
                Deductions = (byte)(Deductions + 5 * (TrippedBombCount - 2));
            }
            Deductions = (byte)(Deductions + 4 * BombLakeNeighborCount);
            Deductions = (byte)(Deductions + 4 * ProximatePieceLakeNeighborCount);
            Deductions = (byte)(Deductions + 2 * BombBottomRowCount);
            if (OnlyBombsSquareFlag)
            {
                Deductions += 5;
            }
            if (BombSwarmFlag)
            {
                Deductions += 5;
            }
            var ReturnValue = Deductions;
            return ReturnValue;
        }
        /// <summary>
        /// Working state shared by ref across all placement helpers for one build. FortressPiece
        /// marks only the real shield design's squares, and FlagX is the column of the flag that
        /// IsLakeFlagSide compares against.
        /// </summary>
        private struct SetupState
        {
            public bool[,] FortressPiece;
            public byte FlagX;
        }
    }
}
