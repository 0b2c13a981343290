/*
 * Builds one random starting setup for a 4-row by 10-column area in GameBoard.BufferedSetup, with
 * rows Y 1 to 4 and columns X 1 to 10 mapped onto zero-based arrays. Each attempt first lays down
 * a base: either a weighted shield design taken from FlagShieldPieceRank, or a flag (rank 11) on a
 * weighted square, sometimes beside a decoy design. GeneratePiece then fills the remaining ranks
 * one group at a time by weighted random choice, adjusting each square's weight for its
 * neighbours. RoughRate_BufferedSetup scores the result, and the whole attempt is repeated until
 * the score is within GameSettings.MaxSetupDeductions. FortressPiece and FlagX are set while the
 * base is laid and are read by the later placement checks, so the base must come before any
 * GeneratePiece call.
 */
using System;
using static globals.__Global;

namespace GetBufferedGeneratedSetup
{
    public static class __Global
    {
        /// <summary>
        /// Marks the squares filled from the real shield design; EmptyBoard clears it on every
        /// attempt, so in open setups it stays all false and IsPieceNearFlagFortress never matches.
        /// </summary>
        private static bool[,] FortressPiece;
        /// <summary>
        /// Column of the flag square, 0 until a flag is placed; IsPieceOnLakeFlagSide uses it to
        /// decide whether the flag is in columns 1-5 or 6-10.
        /// </summary>
        private static byte FlagX;

        /// <summary>
        /// Repeats a full attempt as many times as needed until the rating is at most
        /// MaxSetupDeductions, leaving the accepted setup, its shielded flag and its deduction
        /// score in GameBoard.
        /// </summary>
        public static void GetBufferedGeneratedSetup()
        {
            FlagX = 0;
            FortressPiece = new bool[4, 10];
            // Rnd.Next(100) + 1 yields 1 to 100, so OddsShieldedFlag works as a percentage; with a
            // value of 30, draws 1 to 30 give a shielded setup, a 30% chance.
            GameBoard.BufferedSetupShielded = globals.__Global.Rnd.Next(100) + 1 <= GameSettings.OddsShieldedFlag;

            do
            {
                // Each attempt must start from an empty board, because the base generators write
                // onto it and GeneratePiece subtracts pieces that are already present from the
                // counts it still has to place.
                EmptyBoard();
                if (GameBoard.BufferedSetupShielded)
                {
                    GenerateFlagShield();
                }
                else
                {
                    GenerateOpenSetup();
                }

                // Order matters: every call weighs squares against everything placed so far, so
                // rank 12 goes first while the board is emptiest. The four flags are, in order,
                // ProtectNearbyWeakerPiece, AvoidLakeFlagSide, AvoidNearFlagFortress and
                // AvoidBehindBomb.
                GeneratePiece(12, 12, false, true, false, false);
                GeneratePiece(4, 4, false, false, true, true);
                GeneratePiece(5, 5, false, false, true, true);
                // Ranks 1 to 3 are handled as one group, so the neighbour penalty in GeneratePiece
                // fires when any rank from 1 to 3 is adjacent, not only the same rank.
                GeneratePiece(1, 3, true, false, true, true);
                GeneratePiece(10, 10, true, false, true, false);
                GeneratePiece(8, 8, false, false, true, false);
                GeneratePiece(9, 9, false, false, true, false);
                GeneratePiece(6, 6, true, false, false, false);
                GeneratePiece(7, 7, false, false, false, false);

                // The score is stored on GameBoard before the loop test reads it, so the accepted
                // setup keeps the score that passed.
                GameBoard.BufferedSetupDeductions = RoughRate_BufferedSetup();
            }
            while (!(GameBoard.BufferedSetupDeductions <= GameSettings.MaxSetupDeductions));
        }

        private static void EmptyBoard()
        {
            byte Y = default;
            byte X = default;

            // Clears both the board and FortressPiece; FlagX is not reset here but is overwritten
            // whenever the base generator places a flag.
            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    GameBoard.BufferedSetup[Y - 1, X - 1] = 0;
                    FortressPiece[Y - 1, X - 1] = false;
                }
            }
        }

        /// <summary>
        /// Looks for the first square in row-major order that holds PieceRank and returns the value
        /// Distance gives between it and the given square; it returns 255 when no such piece is on
        /// the board.
        /// </summary>
        private static byte PieceDistance(byte PieceRank, byte PieceX, byte PieceY)
        {
            byte PieceDistanceRet = default;
            byte Y = default;
            byte X = default;

            PieceDistanceRet = byte.MaxValue;
            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    if (GameBoard.BufferedSetup[Y - 1, X - 1] == PieceRank)
                    {
                        // Only the first match is measured, so when several pieces share the rank,
                        // the others are ignored.
                        PieceDistanceRet = Distance.__Global.Distance(PieceY, PieceX, Y, X);
                        return PieceDistanceRet;
                    }
                }
            }

            return PieceDistanceRet;
        }

        /// <summary>
        /// Returns true when two shield designs share at least one non-empty square. A design
        /// compared with itself therefore overlaps whenever it has any piece.
        /// </summary>
        private static bool CloneFlagShield(byte Design1, byte Design2)
        {
            bool CloneFlagShieldRet = false;
            byte Y = default;
            byte X = default;

            CloneFlagShieldRet = false;

            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    if (FlagShieldPieceRank[Design1 - 1, Y - 1, X - 1] != 0 && FlagShieldPieceRank[Design2 - 1, Y - 1, X - 1] != 0)
                    {
                        CloneFlagShieldRet = true;
                        return CloneFlagShieldRet;
                    }
                }
            }

            return CloneFlagShieldRet;
        }

        /// <summary>
        /// Reports whether square (X, Y) is closed on all four sides, counting a side as closed
        /// when it is a board edge or holds rank 11 or 12. For example, X=1, Y=2 is closed when
        /// (1,3) and (1,1) hold 11 or 12, X=1 is the edge, and (2,2) holds 11 or 12.
        /// </summary>
        private static bool ForbiddenBombZone(byte X, byte Y)
        {
            bool ForbiddenBombZoneRet = false;
            byte BadPieces = default;

            BadPieces = 0;
            // The & binds tighter than &&, so the Y range test is done first and short-circuits
            // before row Y+1 is indexed; at Y=4 the index would otherwise fall outside the array.
            if (Y >= 1 & Y <= 3 && (GameBoard.BufferedSetup[Y + 1 - 1, X - 1] == 11 | GameBoard.BufferedSetup[Y + 1 - 1, X - 1] == 12))
            {
                BadPieces++;
            }
            else if (Y == 4)
            {
                // On row 4 the high-Y side counts as closed only in columns 3, 4, 7 and 8; in the
                // other columns of that row it counts as open.
                switch (X)
                {
                    case 3:
                    case 4:
                    case 7:
                    case 8:
                        {
                            BadPieces++;
                            break;
                        }
                }
            }

            // Row 1 has no low-Y neighbour, so that side counts as closed.
            if (Y == 1)
            {
                BadPieces++;
            }
            else if (GameBoard.BufferedSetup[Y - 1 - 1, X - 1] == 11 | GameBoard.BufferedSetup[Y - 1 - 1, X - 1] == 12)
            {
                BadPieces++;
            }
            if (X == 1)
            {
                BadPieces++;
            }
            else if (GameBoard.BufferedSetup[Y - 1, X - 1 - 1] == 11 | GameBoard.BufferedSetup[Y - 1, X - 1 - 1] == 12)
            {
                BadPieces++;
            }
            if (X == 10)
            {
                BadPieces++;
            }
            else if (GameBoard.BufferedSetup[Y - 1, X + 1 - 1] == 11 | GameBoard.BufferedSetup[Y - 1, X + 1 - 1] == 12)
            {
                BadPieces++;
            }
            // Each of the four sides adds at most 1, so 4 means every side is closed.
            if (BadPieces == 4)
            {
                ForbiddenBombZoneRet = true;
            }
            else
            {
                ForbiddenBombZoneRet = false;
            }

            return ForbiddenBombZoneRet;
        }

        /// <summary>
        /// Writes rank 12 on the candidate square, then tests every square on the board with
        /// ForbiddenBombZone. The candidate must be empty, because it is reset to 0 on both exit
        /// paths, not restored to its previous value.
        /// </summary>
        private static bool PieceAdjacentToBomb(byte BombX, byte BombY)
        {
            bool PieceAdjacentToBombRet = false;
            byte Y = default;
            byte X = default;

            // Temporarily place the bomb on the board for the check
            GameBoard.BufferedSetup[BombY - 1, BombX - 1] = 12;
            PieceAdjacentToBombRet = false;
            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    if (ForbiddenBombZone(X, Y))
                    {
                        PieceAdjacentToBombRet = true;
                        // The board is reset before the early return so that the trial write never
                        // leaks into the setup.
                        GameBoard.BufferedSetup[BombY - 1, BombX - 1] = 0;
                        return PieceAdjacentToBombRet;
                    }
                }
            }
            {
                PieceAdjacentToBombRet = false;
            }
            // Remove the temporary bomb again
            GameBoard.BufferedSetup[BombY - 1, BombX - 1] = 0;

            return PieceAdjacentToBombRet;
        }

        /// <summary>
        /// Returns true when any enabled neighbour holds a rank between Low and High, inclusive.
        /// "Up" here means Y+1 and "down" means Y-1; an empty square (0) matches only when Low is
        /// 0.
        /// </summary>
        private static bool IsPieceSquare(byte LowConflictingPieceRank, byte HighConflictingPieceRank, byte PieceX, byte PieceY, bool SquareUp = true, bool SquareDown = true, bool SquareLeft = true, bool SquareRight = true)
        {
            bool IsPieceSquareRet = false;

            IsPieceSquareRet = false;
            // Each direction first checks that the neighbour lies inside the board, so edge
            // squares only test the sides that exist.
            if (SquareUp && PieceY >= 1 & PieceY <= 3 && GameBoard.BufferedSetup[PieceY + 1 - 1, PieceX - 1] >= LowConflictingPieceRank & GameBoard.BufferedSetup[PieceY + 1 - 1, PieceX - 1] <= HighConflictingPieceRank)
            {
                IsPieceSquareRet = true;
                return IsPieceSquareRet;
            }
            if (SquareDown && PieceY >= 2 & PieceY <= 4 && GameBoard.BufferedSetup[PieceY - 1 - 1, PieceX - 1] >= LowConflictingPieceRank & GameBoard.BufferedSetup[PieceY - 1 - 1, PieceX - 1] <= HighConflictingPieceRank)
            {
                IsPieceSquareRet = true;
                return IsPieceSquareRet;
            }
            if (SquareLeft && PieceX >= 2 & PieceX <= 10 && GameBoard.BufferedSetup[PieceY - 1, PieceX - 1 - 1] >= LowConflictingPieceRank & GameBoard.BufferedSetup[PieceY - 1, PieceX - 1 - 1] <= HighConflictingPieceRank)
            {
                IsPieceSquareRet = true;
                return IsPieceSquareRet;
            }
            if (SquareRight && PieceX >= 1 & PieceX <= 9 && GameBoard.BufferedSetup[PieceY - 1, PieceX + 1 - 1] >= LowConflictingPieceRank & GameBoard.BufferedSetup[PieceY - 1, PieceX + 1 - 1] <= HighConflictingPieceRank)
            {
                IsPieceSquareRet = true;
                return IsPieceSquareRet;
            }

            return IsPieceSquareRet;
        }

        /// <summary>
        /// For a candidate square, checks whether the square at Y+1 holds a piece that this rank
        /// should sit in front of. Row 4 has no such neighbour, so it returns false there.
        /// </summary>
        private static bool ProtectedPieceBetterRank(byte ProtectorPieceRank, byte ProtectorX, byte ProtectorY)
        {
            bool ProtectedPieceBetterRankRet = false;
            byte SubtractByte = default;
            // When EqualRankAttacksWinState is 1 the margin is 1, otherwise it is 2; this sets how
            // much higher the rank at Y+1 must be.
            if ((int)GameSettings.EqualRankAttacksWinState == 1)
            {
                SubtractByte = 1;
            }
            else
            {
                SubtractByte = 2;
            }

            ProtectedPieceBetterRankRet = false;
            if (ProtectorY >= 1 & ProtectorY <= 3)
            {
                // Example with margin 2: a rank 2 candidate qualifies when the square at Y+1 holds
                // rank 4 or higher. Empty squares (0) never qualify.
                if (ProtectorPieceRank >= 1 & ProtectorPieceRank <= 7 && GameBoard.BufferedSetup[ProtectorY + 1 - 1, ProtectorX - 1] >= ProtectorPieceRank + SubtractByte)
                {
                    ProtectedPieceBetterRankRet = true;
                }
                else if (ProtectorPieceRank == 10 && (GameBoard.BufferedSetup[ProtectorY + 1 - 1, ProtectorX - 1] == 2 | GameBoard.BufferedSetup[ProtectorY + 1 - 1, ProtectorX - 1] == 3))
                {
                    // Rank 10 uses a fixed rule instead: it qualifies only when the square at Y+1
                    // holds rank 2 or 3.
                    ProtectedPieceBetterRankRet = true;
                }
            }

            return ProtectedPieceBetterRankRet;
        }

        /// <summary>
        /// True only on row 4 in columns 3, 4, 7 or 8 that lie in the same half as the flag. For
        /// example, with FlagX=2, squares (3,4) and (4,4) match but (7,4) does not.
        /// </summary>
        private static bool IsPieceOnLakeFlagSide(byte PieceX, byte PieceY)
        {
            bool IsPieceOnLakeFlagSideRet = false;

            switch (PieceX)
            {
                case 3:
                case 4:
                case 7:
                case 8:
                    {
                        if (PieceY == 4)
                        {
                            // When FlagX is 0, neither range includes it, so nothing matches.
                            if (FlagX >= 1 & FlagX <= 5 && PieceX >= 1 & PieceX <= 5)
                            {
                                IsPieceOnLakeFlagSideRet = true;
                            }
                            else if (FlagX >= 6 & FlagX <= 10 && PieceX >= 6 & PieceX <= 10)
                            {
                                IsPieceOnLakeFlagSideRet = true;
                            }
                        }

                        break;
                    }
            }

            return IsPieceOnLakeFlagSideRet;
        }

        private static bool IsPieceNearFlagFortress(byte PieceX, byte PieceY)
        {
            bool IsPieceNearFlagFortressRet = false;
            byte Y = default;
            byte X = default;

            IsPieceNearFlagFortressRet = false;
            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    // A square counts as near when the value Distance returns between it and any
                    // real shield square is 1.
                    if (FortressPiece[Y - 1, X - 1] && Distance.__Global.Distance(Y, X, PieceY, PieceX) == 1)
                    {
                        IsPieceNearFlagFortressRet = true;
                        return IsPieceNearFlagFortressRet;
                    }
                }
            }

            return IsPieceNearFlagFortressRet;
        }

        private static bool IsBombUpright(byte PieceX, byte PieceY)
        {
            bool IsBombUprightRet = false;

            // True when the square at Y+1 holds rank 12; row 4 has no such square and gives false.
            IsBombUprightRet = PieceY >= 1 & PieceY <= 3 && GameBoard.BufferedSetup[PieceY + 1 - 1, PieceX - 1] == 12;

            return IsBombUprightRet;
        }

        /// <summary>
        /// Weighted pick of a shield design by cumulative percentage. For example, with weights 40,
        /// 35 and 25, a draw of 60 passes 40, stops at 75 and returns design 2.
        /// </summary>
        private static Byte GetRandomShield()
        {
            bool pass = default;
            Byte DesignNo = default;
            Byte ShieldTotal = default;
            pass = false;

            Byte rndn = (byte)(globals.__Global.Rnd.Next(100) + 1);
            ShieldTotal = 0;
            DesignNo = 1;

            Byte GetRandomShieldRet = default;
            while (!pass)
            {
                // The loop ends only once the running total reaches the draw, so the weights in
                // FlagShieldWeight must add up to at least 100; the total is kept in a byte.
                ShieldTotal = (byte)(ShieldTotal + FlagShieldWeight[DesignNo - 1]);
                if (rndn <= ShieldTotal)
                {
                    pass = true;
                    GetRandomShieldRet = DesignNo;
                }
                else
                {
                    DesignNo++;
                }
            }

            return GetRandomShieldRet;
        }

        /// <summary>
        /// Lays down the real shield design and records it in FortressPiece and FlagX. By chance,
        /// it also overlays a second, non-overlapping design as a bluff, with the bluff's flag
        /// turned into rank 7, and then turns one of the bluff's rank 12 squares into rank 7.
        /// </summary>
        private static void GenerateFlagShield()
        {
            Byte NewDesignNo = default;
            Byte BombCount = default;
            Byte Y = default;
            Byte X = default;
            Byte BluffFlagX = default;
            Byte BluffFlagY = default;
            Byte ShieldedDesignNo = default;
            Byte PieceRank = default;
            bool[,] BombSquarePointer = new bool[4, 10];

            ShieldedDesignNo = GetRandomShield();
            BombCount = 0;

            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    PieceRank = FlagShieldPieceRank[ShieldedDesignNo - 1, Y - 1, X - 1];
                    if (PieceRank != 0)
                    {
                        // Only pieces of the real design are marked, so the bluff pieces added
                        // later do not trigger the fortress avoidance in GeneratePiece.
                        FortressPiece[Y - 1, X - 1] = true;
                        if (PieceRank == 11)
                        {
                            FlagX = X;
                        }
                        else if (PieceRank == 7)
                        {
                            // BombCount adds up rank 7 pieces over both designs and is compared
                            // against MobilesCount[6] once the bluff is in place.
                            BombCount++;
                        }
                        GameBoard.BufferedSetup[Y - 1, X - 1] = PieceRank;
                    }
                }
            }

            // OddsBluffShieldShieldedSetup is a percentage chance on a 1 to 100 draw.
            if (globals.__Global.Rnd.Next(100) + 1 <= GameSettings.OddsBluffShieldShieldedSetup)
            {
                // Get the (different) random bluff shield
                do
                {
                    // Redraws until the bluff shares no square with the real design, so copying it
                    // cannot overwrite a real piece; at least one design must not overlap the
                    // chosen one, or this loop never ends.
                    NewDesignNo = GetRandomShield();
                }
                while (CloneFlagShield(ShieldedDesignNo, NewDesignNo));

                // Clear the local base square map
                for (Y = 1; Y <= 4; Y++)
                {
                    for (X = 1; X <= 10; X++)
                    {
                        BombSquarePointer[Y - 1, X - 1] = false;
                    }
                }

                // Copy the pieces and note any valid bomb base square location
                for (Y = 1; Y <= 4; Y++)
                {
                    for (X = 1; X <= 10; X++)
                    {
                        PieceRank = FlagShieldPieceRank[NewDesignNo - 1, Y - 1, X - 1];
                        if (PieceRank != 0)
                        {
                            if (PieceRank == 7)
                            {
                                BombCount++;
                            }
                            else if (PieceRank == 11)
                            {
                                BluffFlagX = X;
                                BluffFlagY = Y;
                                // The bluff's flag square becomes rank 7, so only one rank 11
                                // remains on the board, and it is counted like the other rank 7
                                // pieces.
                                PieceRank = 7;
                                BombCount++;
                            }
                            else if (PieceRank == 12)
                            {
                                BombSquarePointer[Y - 1, X - 1] = true;
                            }
                            GameBoard.BufferedSetup[Y - 1, X - 1] = PieceRank;
                        }
                    }
                }

                // Check for too many bombs - bad design!
                if (BombCount > GameBoard.MobilesCount[6])
                {
                    // If the rank 7 total exceeds MobilesCount[6], the converted bluff flag square
                    // becomes rank 6 instead.
                    GameBoard.BufferedSetup[BluffFlagY - 1, BluffFlagX - 1] = 6;
                }

                // Get a bomb base square, randomly
                do
                {
                    // Random squares are drawn until one was a rank 12 square of the bluff design,
                    // so the design needs at least one rank 12 square for this loop to end.
                    Y = (byte)(globals.__Global.Rnd.Next(4) + 1);
                    X = (byte)(globals.__Global.Rnd.Next(10) + 1);
                }
                while (!BombSquarePointer[Y - 1, X - 1]);
                // This overwrites the chosen rank 12 square from the bluff design.
                GameBoard.BufferedSetup[Y - 1, X - 1] = 7;
            }
        }

        /// <summary>
        /// Places the flag for an unshielded setup by weighted random choice among empty squares,
        /// sometimes on top of a decoy design. Afterwards, it may add a rank 12 piece beside the
        /// flag.
        /// </summary>
        private static void GenerateOpenSetup()
        {
            byte DesignNo = default;
            byte Y = default, X = default;
            Int32 RunningWeight = default, RandomWeight = default, WeightTotal = default;
            bool Pass = default;
            double FlagWeightTotal = default;
            Int32[,] FlagWeightPointer = new Int32[4, 10];
            bool[,] BombSquarePointer = new bool[4, 10];
            Byte PieceRank = default;

            // OddsBluffShieldOpenSetup is a percentage chance on a 1 to 100 draw.
            if (globals.__Global.Rnd.Next(100) + 1 <= GameSettings.OddsBluffShieldOpenSetup)
            {
                DesignNo = GetRandomShield();

                // Clear the local base square map
                for (Y = 1; Y <= 4; Y++)
                {
                    for (X = 1; X <= 10; X++)
                    {
                        BombSquarePointer[Y - 1, X - 1] = false;
                    }
                }

                // Place the decoy shield
                for (Y = 1; Y <= 4; Y++)
                {
                    for (X = 1; X <= 10; X++)
                    {
                        PieceRank = FlagShieldPieceRank[DesignNo - 1, Y - 1, X - 1];
                        if (PieceRank == 11)
                        {
                            // Can't have 2 flags on the board, so replace the decoy flag with a bomb
                            PieceRank = 7;
                        }
                        else if (PieceRank == 12)
                        {
                            BombSquarePointer[Y - 1, X - 1] = true;
                        }
                        // Every square is written, empty ones included; this causes no loss only
                        // because EmptyBoard has just cleared the board.
                        GameBoard.BufferedSetup[Y - 1, X - 1] = PieceRank;
                    }
                }

                // Get a bomb base square and place a bomb there
                do
                {
                    Y = (byte)(globals.__Global.Rnd.Next(4) + 1);
                    X = (byte)(globals.__Global.Rnd.Next(10) + 1);
                }
                while (!BombSquarePointer[Y - 1, X - 1]);
                GameBoard.BufferedSetup[Y - 1, X - 1] = 7;
            }

            // Give every empty square a flag weight:
            FlagWeightTotal = 0;
            // Only squares left empty by the decoy take part, so the flag can never land on a
            // decoy piece.
            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    if (GameBoard.BufferedSetup[Y - 1, X - 1] == 0)
                    {
                        FlagWeightTotal = FlagWeightTotal + GeneratorOpenSetupFlagWeight[Y - 1, X - 1];
                    }
                }
            }

            WeightTotal = 0;
            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    if (GameBoard.BufferedSetup[Y - 1, X - 1] == 0)
                    {
                        // Each weight is turned into parts per thousand and truncated. For
                        // example, a weight of 3 out of a total of 7 gives 428, so WeightTotal can
                        // end a little below 1000.
                        FlagWeightPointer[Y - 1, X - 1] = (Int32)((GeneratorOpenSetupFlagWeight[Y - 1, X - 1] / FlagWeightTotal) * 1000);
                        WeightTotal = WeightTotal + FlagWeightPointer[Y - 1, X - 1];
                    }
                    else
                    {
                        FlagWeightPointer[Y - 1, X - 1] = 0;
                    }
                }
            }

            // The draw runs from 1 to WeightTotal, inclusive, matching the cumulative sums below.
            RandomWeight = globals.__Global.Rnd.Next(WeightTotal) + 1;

            RunningWeight = 0;
            Pass = false;
            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    if (Pass == false)
                    {
                        // Roulette selection over running sums. For example, with weights 0, 300
                        // and 700, a draw of 450 passes 0 and 300 and stops at the third square.
                        RunningWeight = RunningWeight + FlagWeightPointer[Y - 1, X - 1];
                        if (RandomWeight <= RunningWeight)
                        {
                            GameBoard.BufferedSetup[Y - 1, X - 1] = 11;
                            FlagX = X;
                            Pass = true;
                        }
                    }
                }
            }

            // Possibly protect the flag with a bomb on an empty neighbouring square
            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    // Exactly one rank 11 exists at this point, because decoy flags were turned
                    // into rank 7.
                    if (GameBoard.BufferedSetup[Y - 1, X - 1] == 11)
                    {
                        // The sides are tried in the order Y+1, X-1, X+1, and the Y-1 side is
                        // never tried. Each try makes its own roll, so with OddsProtectOpenFlag=50
                        // and all three sides empty, a piece is added with probability 1-0.5³ =
                        // 87.5%.
                        if (Y < 4 && GameBoard.BufferedSetup[Y + 1 - 1, X - 1] == 0 && globals.__Global.Rnd.Next(100) + 1 <= GameSettings.OddsProtectOpenFlag)
                        {
                            GameBoard.BufferedSetup[Y + 1 - 1, X - 1] = 12;
                            return;
                        }
                        else if (X > 1 && GameBoard.BufferedSetup[Y - 1, X - 1 - 1] == 0 && globals.__Global.Rnd.Next(100) + 1 <= GameSettings.OddsProtectOpenFlag)
                        {
                            GameBoard.BufferedSetup[Y - 1, X - 1 - 1] = 12;
                            return;
                        }
                        else if (X < 10 && GameBoard.BufferedSetup[Y - 1, X + 1 - 1] == 0 && globals.__Global.Rnd.Next(100) + 1 <= GameSettings.OddsProtectOpenFlag)
                        {
                            GameBoard.BufferedSetup[Y - 1, X + 1 - 1] = 12;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places every remaining piece of ranks LowPieceRank to HighPieceRank, one at a time. For
        /// each piece it rebuilds a weight map over the empty squares and picks a square by
        /// roulette, so each placement sees the pieces placed before it.
        /// </summary>
        private static void GeneratePiece(byte LowPieceRank, byte HighPieceRank, bool ProtectNearbyWeakerPiece = false, bool AvoidLakeFlagSide = false, bool AvoidNearFlagFortress = false, bool AvoidBehindBomb = false)
        {
            byte X = default, Y = default;
            Byte Z = default, PieceNo = 0;
            Int32 WeightingTotal = default, TotalWeighting = default;
            double ThisWeighting = default;
            bool Pass = default;
            double MobilesAvailable = default;
            Int32[,] WeightSquare = new Int32[4, 10];
            byte[] PieceCountPointer = new byte[12];

            for (Z = LowPieceRank; Z <= HighPieceRank; Z++)
            {
                // Working counts start from PieceCount for the ranks in this call only; other
                // entries stay 0.
                PieceCountPointer[Z - 1] = PieceCount[Z - 1];
            }

            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    byte PlacedRank = GameBoard.BufferedSetup[Y - 1, X - 1];
                    if (PlacedRank >= LowPieceRank && PlacedRank <= HighPieceRank)
                    {
                        // Pieces already on the board from a shield or decoy are subtracted, so
                        // only the remainder is placed.
                        PieceCountPointer[GameBoard.BufferedSetup[Y - 1, X - 1] - 1]--;
                    }
                }
            }

            for (Z = LowPieceRank; Z <= HighPieceRank; Z++)
            {
                byte PiecesToPlace = PieceCountPointer[Z - 1];

                // The count is read once before the loop, so each rank gets exactly that many
                // placement rounds.
                for (PieceNo = 1; PieceNo <= PiecesToPlace; PieceNo++)
                {
                    MobilesAvailable = 0;
                    // The sum of the base weights over empty squares is recomputed for every
                    // piece, since the previous placement filled a square.
                    for (Y = 1; Y <= 4; Y++)
                    {
                        for (X = 1; X <= 10; X++)
                        {
                            if (GameBoard.BufferedSetup[Y - 1, X - 1] == 0)
                            {
                                if (Z == 12)
                                {
                                    MobilesAvailable = MobilesAvailable + GeneratorRemainingBombWeight[Y - 1, X - 1];
                                }
                                else
                                {
                                    MobilesAvailable = MobilesAvailable + GeneratorMobilePiecesWeight[Z - 1, Y - 1, X - 1];
                                }
                            }
                        }
                    }

                    TotalWeighting = 0;
                    for (Y = 1; Y <= 4; Y++)
                    {
                        for (X = 1; X <= 10; X++)
                        {
                            if (GameBoard.BufferedSetup[Y - 1, X - 1] == 0)
                            {
                                if (Z == 12)
                                {
                                    ThisWeighting = GeneratorRemainingBombWeight[Y - 1, X - 1];
                                }
                                else
                                {
                                    ThisWeighting = GeneratorMobilePiecesWeight[Z - 1, Y - 1, X - 1];
                                }

                                // Converts to parts per thousand and truncates. For example, a
                                // base weight of 2 out of 40 gives 50.
                                WeightSquare[Y - 1, X - 1] = (Int32)((ThisWeighting / MobilesAvailable) * 1000);
                                if (IsPieceSquare(LowPieceRank, HighPieceRank, X, Y, true, true, true, true))
                                {
                                    // A square next to any rank in the current group keeps a tenth
                                    // of its weight, which spreads the group apart: 50 becomes 5.
                                    WeightSquare[Y - 1, X - 1] = WeightSquare[Y - 1, X - 1] / 10;
                                }

                                // A square in front of a higher piece at Y+1, as judged by
                                // ProtectedPieceBetterRank, is boosted ×50 for rank 10 and ×25 for
                                // the other ranks.
                                if (ProtectNearbyWeakerPiece && ProtectedPieceBetterRank(Z, X, Y))
                                {
                                    if (Z == 10)
                                    {
                                        WeightSquare[Y - 1, X - 1] = WeightSquare[Y - 1, X - 1] * 50;
                                    }
                                    else
                                    {
                                        WeightSquare[Y - 1, X - 1] = WeightSquare[Y - 1, X - 1] * 25;
                                    }
                                }
                                if (AvoidLakeFlagSide && IsPieceOnLakeFlagSide(X, Y))
                                {
                                    // Each avoid rule divides by 25 using integer division, so any
                                    // weight below 25 drops to 0 and that square cannot be picked;
                                    // several rules apply one after another.
                                    WeightSquare[Y - 1, X - 1] = WeightSquare[Y - 1, X - 1] / 25;
                                }
                                if (AvoidNearFlagFortress && IsPieceNearFlagFortress(X, Y))
                                {
                                    WeightSquare[Y - 1, X - 1] = WeightSquare[Y - 1, X - 1] / 25;
                                }
                                if (AvoidBehindBomb && IsBombUpright(X, Y))
                                {
                                    WeightSquare[Y - 1, X - 1] = WeightSquare[Y - 1, X - 1] / 25;
                                }
                                // A bomb here would wall in a square, so give it the lowest weight
                                if (Z == 12 && PieceAdjacentToBomb(X, Y))
                                {
                                    // The weight is set to 1 rather than 0, so the square stays
                                    // possible but very unlikely, whatever boosts it got above.
                                    WeightSquare[Y - 1, X - 1] = 1;
                                }

                                TotalWeighting = TotalWeighting + WeightSquare[Y - 1, X - 1];
                            }
                            else
                            {
                                WeightSquare[Y - 1, X - 1] = 0;
                            }
                        }
                    }

                    // Draws a target from 1 to TotalWeighting for the roulette scan below.
                    WeightingTotal = (Int32)(globals.__Global.Rnd.Next(TotalWeighting) + 1);

                    Pass = false;
                    Int32 testWeightTotal = 0;
                    for (Y = 1; Y <= 4; Y++)
                    {
                        for (X = 1; X <= 10; X++)
                        {
                            if (Pass == false)
                            {
                                // For example, with square weights 3, 0 and 5 and a target of 4,
                                // the running sums are 3, 3 and 8, so the third square gets the
                                // piece.
                                testWeightTotal = testWeightTotal + WeightSquare[Y - 1, X - 1];
                                if (WeightingTotal <= testWeightTotal)
                                {
                                    GameBoard.BufferedSetup[Y - 1, X - 1] = Z;
                                    Pass = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scores the buffered setup by counting patterns and adding fixed penalties, where a
        /// higher score is worse. The caller accepts the setup once the score is at most
        /// MaxSetupDeductions.
        /// </summary>
        private static double RoughRate_BufferedSetup()
        {
            double RoughRate_BufferedSetupRet = default;

            bool SurrondedB = default, MobileAdjacentToB = default;
            byte Y = default, X = default;
            byte BB = default, BS = default, BnB = default, BE = default;
            byte BPiB = default;
            byte BSf = default;
            byte BTf = default;
            byte BFM = default;
            byte BBonus = default;

            RoughRate_BufferedSetupRet = 0;
            byte BtU = default;
            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    // BB counts rank 12 pieces on rows 3 and 4, and BS does the same for rank 8.
                    if (GameBoard.BufferedSetup[Y - 1, X - 1] == 12 && (Y == 3 | Y == 4))
                    {
                        BB++;
                    }

                    if (GameBoard.BufferedSetup[Y - 1, X - 1] == 8 && (Y == 3 | Y == 4))
                    {
                        BS++;
                    }

                    // BnB counts rank 3 to 6 pieces that have a same-rank neighbour; both pieces
                    // of an adjacent pair are counted, so one pair adds 2.
                    if (((GameBoard.BufferedSetup[Y - 1, X - 1] == 3 | GameBoard.BufferedSetup[Y - 1, X - 1] == 4 | GameBoard.BufferedSetup[Y - 1, X - 1] == 5 | GameBoard.BufferedSetup[Y - 1, X - 1] == 6) && IsPieceSquare(GameBoard.BufferedSetup[Y - 1, X - 1], GameBoard.BufferedSetup[Y - 1, X - 1], X, Y, true, true, true, true)))
                    {
                        BnB++;
                    }

                    // BE counts rank 9 pieces on row 4.
                    if (GameBoard.BufferedSetup[Y - 1, X - 1] == 9 && Y == 4)
                    {
                        BE++;
                    }

                    // BtU counts rank 1 to 10 pieces closed on all four sides, as judged by
                    // ForbiddenBombZone.
                    if (GameBoard.BufferedSetup[Y - 1, X - 1] >= 1 && GameBoard.BufferedSetup[Y - 1, X - 1] <= 10 && ForbiddenBombZone(X, Y))
                    {
                        BtU++;
                    }

                    // BSf counts ranks 1 to 3 and 10 on rows 3 and 4 in columns 3, 4, 7 and 8.
                    if ((GameBoard.BufferedSetup[Y - 1, X - 1] >= 1 & GameBoard.BufferedSetup[Y - 1, X - 1] <= 3 | GameBoard.BufferedSetup[Y - 1, X - 1] == 10) && (Y == 3 | Y == 4) && (X == 3 | X == 4 | X == 7 | X == 8))
                    {
                        BSf++;
                    }

                    // BPiB counts rank 9 pieces in columns 3 to 8 that have rank 12 at Y+1, X-1 or
                    // X+1; the Y-1 side is not checked.
                    if (GameBoard.BufferedSetup[Y - 1, X - 1] == 9 && (X >= 3 && X <= 8) && IsPieceSquare((byte)(12), (byte)(12), X, Y, true, false, true, true))
                    {
                        BPiB++;
                    }

                    if ((GameBoard.BufferedSetup[Y - 1, X - 1] >= 1 & GameBoard.BufferedSetup[Y - 1, X - 1] <= 5 | GameBoard.BufferedSetup[Y - 1, X - 1] == 10) && IsPieceSquare((byte)(12), (byte)(12), X, Y, true, false, true, true))
                    {
                        // BTf applies the same neighbour test to ranks 1 to 5 and 10.
                        BTf++;
                    }

                    // BFM counts, only in shielded setups, ranks 2 to 4 and 10 on row 2 in columns
                    // 4 to 7.
                    if (GameBoard.BufferedSetupShielded && (GameBoard.BufferedSetup[Y - 1, X - 1] >= 2 & GameBoard.BufferedSetup[Y - 1, X - 1] <= 4 | GameBoard.BufferedSetup[Y - 1, X - 1] == 10) && Y == 2 && (X >= 4 && X <= 7))
                    {
                        BFM++;
                    }

                    // Set when a rank 10 piece is farther than distance 1 from the first rank 2
                    // piece found; with no rank 2 on the board, PieceDistance returns 255, so any
                    // rank 10 sets it.
                    if (GameBoard.BufferedSetup[Y - 1, X - 1] == 10 && PieceDistance(2, X, Y) > 1)
                    {
                        MobileAdjacentToB = true;
                    }

                    // This is assigned on every pass, so it ends true exactly when the setup is
                    // not shielded, and open setups take the +5 below.
                    SurrondedB = !GameBoard.BufferedSetupShielded;
                }
            }

            // Calculate the deduction rating
            BBonus = 0;
            // BB, BS, BE and BSf are only penalised above an allowance. For example, BB=3, BS=2
            // and BnB=2 in an open setup give 5×2 + 0 + 4×2 + 5 = 23.
            if (BB > 1)
            {
                BBonus = (byte)(BBonus + 5 * (BB - 1));
            }

            if (BS > 2)
            {
                BBonus = (byte)(BBonus + 6 * (BS - 2));
            }

            BBonus = (byte)(BBonus + 4 * BnB);
            if (BE > 4)
            {
                BBonus = (byte)(BBonus + 5 * (BE - 4));
            }

            // Each walled-in piece costs 7, the highest per-item penalty here.
            BBonus = (byte)(BBonus + 7 * BtU);

            if (BSf > 2)
            {
                BBonus = (byte)(BBonus + 5 * (BSf - 2));
            }

            BBonus = (byte)(BBonus + 2 * BFM);
            BBonus = (byte)(BBonus + 4 * BTf);
            BBonus = (byte)(BBonus + 4 * BPiB);

            // Flat +5 each for the rank 10 condition and for an open setup.
            if (MobileAdjacentToB)
            {
                BBonus = (byte)(BBonus + 5);
            }

            if (SurrondedB)
            {
                BBonus = (byte)(BBonus + 5);
            }

            // The byte total is returned as a double; every cast to byte above keeps only the low
            // 8 bits.
            RoughRate_BufferedSetupRet = BBonus;

            return RoughRate_BufferedSetupRet;
        }
    }
}
