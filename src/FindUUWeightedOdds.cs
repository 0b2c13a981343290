/*
 * Estimates, for each square that IsAUU accepts, the odds that it holds the flag, a bomb or a
 * mobile piece, and writes them as byte percentages into the shared ScannerResults tables. The
 * public entry clears the odds and shield tables once, then runs the per-side routine for side 1
 * and then side 2. Each run writes WeightedOdds only inside its own four rows, but it can mark
 * ShieldingSquare on neighbours outside them, so the single clear must come before both runs. When
 * a side's setup state is generated, GetShieldedStrength rates how enclosed each square is, using
 * CheckShieldSquare and CheckDiagonalSquare on its neighbours, and those ratings feed the flag and
 * bomb scores. The raw scores are then normalised, capped at one per square, partly handed back,
 * and converted to percentages.
 */
using System;

namespace FindUUWeightedOdds
{
	public static class __Global
	{
		/// <summary>
		/// Clears WeightedOdds, ShieldedSquare and ShieldingSquare on all 100 squares, then scores
		/// side 1 and side 2. A per-side run only raises ShieldingStrength when a larger value
		/// arrives, and it only ever sets LikelyFlagProtector to true. Without this reset,
		/// strengths and marks from an earlier scan would survive and block new values.
		/// </summary>
		public static void FindUUWeightedOdds()
		{
            byte ThisX;
            for (byte ThisY = 1; ThisY <= 10; ThisY++)
            {
                for (ThisX = 1; ThisX <= 10; ThisX++)
                {
                    // ScannerResults tables are 0-based, so the 1-based board coordinates used
                    // throughout are shifted down by one on every access.
                    globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsBomb = 0;
                    globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsFlag = 0;
                    globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsMobile = 0;
                    globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength = 0;
                    globals.__Global.ScannerResults.ShieldingSquare[ThisY - 1, ThisX - 1].ShieldingStrength = 0;
                    globals.__Global.ScannerResults.ShieldingSquare[ThisY - 1, ThisX - 1].ShieldingShieldedX = 0;
                    globals.__Global.ScannerResults.ShieldingSquare[ThisY - 1, ThisX - 1].ShieldingShieldedY = 0;
                    globals.__Global.ScannerResults.ShieldingSquare[ThisY - 1, ThisX - 1].LikelyFlagProtector = false;
                }
            }
			// This routine will assign "weight" values to all squares containing "UU" pieces.
            FindUUWeightedOddsWithUUSide(1);
            // Each run clears UUScore and UUScoreScratch for the whole board, so after this call
            // those two tables hold side 2's values only. WeightedOdds keeps both sides' results
            // because the row bands 7–10 and 1–4 do not overlap.
            FindUUWeightedOddsWithUUSide(2);
		}

        /// <summary>
        /// Per-run context passed by ref: the side being scored, the other side as returned by
        /// OtherSide, and ShieldScore, which GetShieldedStrength fills and then reads within the
        /// same call.
        /// </summary>
        private struct UUSideInfo
        {
            public byte OSide;
            public byte UUSide;
            public byte ShieldScore;
        }

        /// <summary>
        /// Tallies for one square: CheckShieldSquare fills the first four fields from the
        /// orthogonal neighbours, and CheckDiagonalSquare fills DiagonalOutlineCount from the
        /// diagonal ones. The returned strength is built from ShieldOpenCount, ShieldBombCount and
        /// DiagonalOutlineCount.
        /// </summary>
        private struct ShieldCounts
        {
            public byte ShieldBombCount;
            public byte ShieldUUCount;
            public byte ShieldOOBCount;
            public byte ShieldOpenCount;
            public byte DiagonalOutlineCount;
        }

        /// <summary>
        /// Scores one side's band of rows in a fixed order: shield analysis, raw scores,
        /// normalisation, capping, handing back the excess, percentages, and finally protector
        /// marks. UUSide is expected to be 1 or 2, since only those cases set the setup flag and
        /// the row range.
        /// </summary>
        private static void FindUUWeightedOddsWithUUSide(byte UUSide)
        {
            UUSideInfo r = default(UUSideInfo);
            r.UUSide = UUSide;
			r.OSide = otherside.__Global.OtherSide(r.UUSide);
            bool bUUIsSetupBomb;
            // True when that side's setup state is SetupGenerated or SetupSuperSetup. Side 1 reads
            // AISetupState and side 2 reads OpponentSetupState. The flag selects shield-weighted
            // scoring below in place of the flat validity-based scoring.
            bUUIsSetupBomb = false;
            globals.SetupSet UUSetup;
            switch (r.UUSide)
            {
                case 1:
					UUSetup = globals.__Global.GameSettings.AISetupState;
            		if (UUSetup == globals.SetupSet.SetupGenerated || UUSetup == globals.SetupSet.SetupSuperSetup)
            		{
            		    bUUIsSetupBomb = true;
            		}
            		else
            		{
            		    bUUIsSetupBomb = false;
            		}
					break;
                
                case 2:
					UUSetup = globals.__Global.GameSettings.OpponentSetupState;
					if (UUSetup == globals.SetupSet.SetupGenerated || UUSetup == globals.SetupSet.SetupSuperSetup)
					{
					    bUUIsSetupBomb = true;
					}
					else
					{
					    bUUIsSetupBomb = false;
					}
					break;
			}
            byte minY;
            byte maxY;
            minY = 0;
            maxY = 0;
            // Side 1 is scored on rows 7–10 and side 2 on rows 1–4. Every later scan in this run
            // is limited to this band.
            switch (r.UUSide)
            {
                case 1:
                    minY = 7;
                    maxY = 10;
                    break;

                case 2:
                    minY = 1;
                    maxY = 4;
                    break;
            }
            double TotalUnknownWeight;
            double TotalUnknownBombWeight;
            byte NumAUUs;
            byte ThisX;
            TotalUnknownWeight = 0;
            TotalUnknownBombWeight = 0;
            NumAUUs = 0;
            byte ThisY;
            // Cleared on the whole board so no value from the other side's run is left in either
            // table.
            for (ThisY = 1; ThisY <= 10; ThisY++)
            {
                for (ThisX = 1; ThisX <= 10; ThisX++)
                {
                    globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb = 0;
                    globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag = 0;
                    globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreMobile = 0;
                    globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreBomb = 0;
                    globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreFlag = 0;
                    globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreMobile = 0;
                }
            }
            // NumAUUs only decides the early return after raw scoring. With no such squares, this
            // band's odds stay at the zeros set by the caller.
            for (ThisY = minY; ThisY <= maxY; ThisY++)
            {
                for (ThisX = 1; ThisX <= 10; ThisX++)
                {
                    if (IsAUU.__Global.IsAUU(ThisX, ThisY))
                    {
                        NumAUUs++;
                    }
                }
            }
            byte BombedAUUs;
            byte BombedAUUsX;
            byte BombedAUUsY;
            byte UnusedAUUs;
            byte UnusedAUUsX;
            byte UnusedAUUsY;
            byte LargestUUShield;
            BombedAUUs = 0;
            BombedAUUsX = 0;
            BombedAUUsY = 0;
            UnusedAUUs = 0;
            UnusedAUUsX = 0;
            UnusedAUUsY = 0;
            LargestUUShield = 0;
            globals.ShieldSet nShieldedType = default(globals.ShieldSet);
            // Shield analysis runs only for generated setups. Each AUU square gets a
            // ShieldedStrength. ShieldBackRow and ShieldCorner squares are counted separately,
            // keeping the last coordinates seen, while LargestUUShield tracks the highest strength
            // among all other types.
            if (bUUIsSetupBomb)
            {
                for (ThisY = minY; ThisY <= maxY; ThisY++)
                {
                    for (ThisX = 1; ThisX <= 10; ThisX++)
                    {
                        if (IsAUU.__Global.IsAUU(ThisX, ThisY))
                        {
                            // nShieldedType is overwritten on every call, so the branch below
                            // always reflects the square just rated.
                            globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength = GetShieldedStrength(ref r, ThisX, ThisY, ref nShieldedType);
                            if (nShieldedType == globals.ShieldSet.ShieldBackRow)
                            {
                                BombedAUUs++;
                                BombedAUUsX = ThisX;
                                BombedAUUsY = ThisY;
                            }
                            else if (nShieldedType == globals.ShieldSet.ShieldCorner)
                            {
                                UnusedAUUs++;
                                UnusedAUUsX = ThisX;
                                UnusedAUUsY = ThisY;
                            }
                            else if (globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength > LargestUUShield)
                            {
                                LargestUUShield = globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength;
                            }
                        }
                    }
                }
                // A lone ShieldBackRow square (with no ShieldCorner square) wins outright when its
                // strength is at least 3 and not below any other type's strength: every other
                // AUU's ShieldedStrength is zeroed. For example, back-row strength 4 against a
                // largest other of 3 leaves only the back-row square shielded.
                if (BombedAUUs == 1 && UnusedAUUs == 0 && globals.__Global.ScannerResults.ShieldedSquare[BombedAUUsY - 1, BombedAUUsX - 1].ShieldedStrength >= 3 && globals.__Global.ScannerResults.ShieldedSquare[BombedAUUsY - 1, BombedAUUsX - 1].ShieldedStrength >= LargestUUShield)
                {
                    for (ThisY = minY; ThisY <= maxY; ThisY++)
                    {
                        for (ThisX = 1; ThisX <= 10; ThisX++)
                        {
                            if (IsAUU.__Global.IsAUU(ThisX, ThisY) && !(ThisX == BombedAUUsX && ThisY == BombedAUUsY))
                            {
                                globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength = 0;
                            }
                        }
                    }
                }
                else if (UnusedAUUs == 1 && BombedAUUs == 0 && globals.__Global.ScannerResults.ShieldedSquare[UnusedAUUsY - 1, UnusedAUUsX - 1].ShieldedStrength >= 3 && globals.__Global.ScannerResults.ShieldedSquare[UnusedAUUsY - 1, UnusedAUUsX - 1].ShieldedStrength >= LargestUUShield)
                {
                    // Same rule for a lone ShieldCorner square when no ShieldBackRow square
                    // exists. It runs only when the back-row test above failed.
                    for (ThisY = minY; ThisY <= maxY; ThisY++)
                    {
                        for (ThisX = 1; ThisX <= 10; ThisX++)
                        {
                            if (IsAUU.__Global.IsAUU(ThisX, ThisY) && !(ThisX == UnusedAUUsX && ThisY == UnusedAUUsY))
                            {
                                globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength = 0;
                            }
                        }
                    }
                }
                // Passes each nonzero ShieldedStrength to qualifying orthogonal neighbours, with
                // offsets taken from the four StandardOrder entries. A neighbour keeps the highest
                // strength offered together with the coordinates of the square that offered it. On
                // a tie the first square scanned wins, because the comparison is strict.
                for (ThisY = minY; ThisY <= maxY; ThisY++)
                {
                    for (ThisX = 1; ThisX <= 10; ThisX++)
                    {
                        if (globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength != 0)
                        {
                            for (byte Direction = 1; Direction <= 4; Direction++)
                            {
                                byte ShieldingX;
                                byte ShieldingY;
                                // GameSquareInfo is indexed by the 1-based coordinates directly,
                                // unlike the ScannerResults tables, so a neighbour one step off
                                // the board reads index 0 or 11 there.
                                ShieldingX = (byte)(ThisX + globals.__Global.GameBoard.StandardOrder[Direction - 1].DimensionX);
                                ShieldingY = (byte)(ThisY + globals.__Global.GameBoard.StandardOrder[Direction - 1].DimensionY);
                                // By operator precedence the side test applies only to the rank 12
                                // or 13 check. A square with CapturedBomb qualifies whatever its
                                // SquareID.
                                if ((globals.__Global.InprogressGame.GameSquareInfo[ShieldingY, ShieldingX].SquareID == r.UUSide && (globals.__Global.InprogressGame.GameSquareInfo[ShieldingY, ShieldingX].PerceivedRank == 12 || globals.__Global.InprogressGame.GameSquareInfo[ShieldingY, ShieldingX].PerceivedRank == 13) || globals.__Global.InprogressGame.GameSquareInfo[ShieldingY, ShieldingX].CapturedBomb) && globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength > globals.__Global.ScannerResults.ShieldingSquare[ShieldingY - 1, ShieldingX - 1].ShieldingStrength)
                                {
                                    globals.__Global.ScannerResults.ShieldingSquare[ShieldingY - 1, ShieldingX - 1].ShieldingStrength = globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength;
                                    globals.__Global.ScannerResults.ShieldingSquare[ShieldingY - 1, ShieldingX - 1].ShieldingShieldedX = ThisX;
                                    globals.__Global.ScannerResults.ShieldingSquare[ShieldingY - 1, ShieldingX - 1].ShieldingShieldedY = ThisY;
                                }
                            }
                        }
                    }
                }
            }
            // Builds raw flag and bomb scores for each AUU square and sums them into
            // TotalUnknownWeight and TotalUnknownBombWeight for normalising. Non-AUU squares in
            // the band are zeroed.
            for (ThisY = minY; ThisY <= maxY; ThisY++)
            {
                for (ThisX = 1; ThisX <= 10; ThisX++)
                {
                    if (IsAUU.__Global.IsAUU(ThisX, ThisY))
                    {
                        if (bUUIsSetupBomb)
                        {
                            switch (r.UUSide)
                            {
                                case 1:
                                    // For side 1, a flat score of 1 is used when AISetupWasBombed
                                    // is false or the square has no shield strength; otherwise the
                                    // weighted formula applies. For example, strength 2 with a
                                    // table weight of 0.5 gives 1.5 × 2 × 0.5 = 1.5.
                                    if (!globals.__Global.InprogressGame.AISetupWasBombed || globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength == 0)
                                    {
                                        globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag = 1;
                                    }
                                    else
                                    {
                                        // Set flag weight from a combination of shielded area and overall weight of back AI row.
                                        globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag = Math.Max(1.5 * globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength * globals.__Global.PieceSetupWeightBombed[10, GetCorrectY(ref r, ThisY) - 1, ThisX - 1], 0.1);
                                    }
                                    break;

                                case 2:
                                    // Side 2 always uses the formula, so an unshielded side-2
                                    // square gets the 0.1 floor from Math.Max. GetCorrectY lets
                                    // both sides read the same four-row table, with the back row
                                    // at index 0.
                                    globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag = Math.Max(1.5 * globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength * globals.__Global.PieceSetupWeightBombed[10, GetCorrectY(ref r, ThisY) - 1, ThisX - 1], 0.1);
                                    break;
                            }
                        }
                        else
                        {
                            switch (r.UUSide)
                            {
                                case 1:
                                    // Without a generated setup, the score is 1 when the side's
                                    // random-setup validator accepts value 11 at this square, and
                                    // 0 otherwise.
                                    if (!ValidAIRandomSetupPiecePosition.__Global.ValidAIRandomSetupPiecePosition(ThisX, ThisY, 11))
                                    {
                                        globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag = 0;
                                    }
                                    else
                                    {
                                        globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag = 1;
                                    }
                                    break;

                                case 2:
                                    if (!ValidOpponentRandomSetupPiecePosition.__Global.ValidOpponentRandomSetupPiecePosition(ThisX, ThisY, 11))
                                    {
                                        globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag = 0;
                                    }
                                    else
                                    {
                                        globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag = 1;
                                    }
                                    break;
                            }
                        }

                        // Once OpponentFlagIsKnown is set, side-2 squares get no flag weight. If
                        // every one is zero, TotalUnknownWeight is 0 and the normalising step
                        // leaves all flag shares at 0.
                        if (r.UUSide == 2 && globals.__Global.InprogressMove.OpponentFlagIsKnown)
                        {
                            globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag = 0;
                        }

						// Stop the AI from setting flags on AUU squares if the opponent has unknown bombs
						// (which will likely end up in the flags) but the UU square has a large enough
						// shielding strength that even if it was empty under these UU-squares the bombs
						// would end up down the back corner anyway.
                        if (globals.__Global.ScannerResults.UnknownPieces[11, r.UUSide - 1] != 0 && globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength == 0 && globals.__Global.ScannerResults.ShieldingSquare[ThisY - 1, ThisX - 1].ShieldingStrength >= 5)
                        {
                            globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag = 0;
                        }
                        // Summed after all overrides, so the total matches the scores that are
                        // normalised below.
                        TotalUnknownWeight = TotalUnknownWeight + globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag;
                        // Bomb scores are built only while UnknownPieces[11, UUSide-1] is nonzero.
                        // Otherwise UUScoreBomb stays at its cleared 0 and TotalUnknownBombWeight
                        // stays 0, so no bomb share is assigned.
                        if (globals.__Global.ScannerResults.UnknownPieces[11, r.UUSide - 1] != 0)
                        {
							// Sets UUScore.UUScoreBomb for all AUU combinations.
                            if (bUUIsSetupBomb)
                            {
                                if (globals.__Global.ScannerResults.ShieldingSquare[ThisY - 1, ThisX - 1].ShieldingStrength != 0)
                                {
                                    // A square that shields a neighbour gets 1.5 ×
                                    // ShieldingStrength × table weight. For example, strength 5
                                    // and weight 0.4 give 3.0. A square that shields nothing falls
                                    // back to the open-setup table.
                                    globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb = 1.5 * globals.__Global.ScannerResults.ShieldingSquare[ThisY - 1, ThisX - 1].ShieldingStrength * globals.__Global.PieceSetupWeightBombed[11, GetCorrectY(ref r, ThisY) - 1, ThisX - 1];
                                }
                                else
                                {
                                    globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb = globals.__Global.PieceSetupWeightOpen[11, GetCorrectY(ref r, ThisY) - 1, ThisX - 1];
                                }
                            }
                            else
                            {
                                // With no generated setup, every AUU square gets the same bomb
                                // weight of 1.
                                globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb = 1;
                            }
                            TotalUnknownBombWeight = TotalUnknownBombWeight + globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb;
                        }
                    }
                    else
                    {
                        // Any band square IsAUU rejects is left with no flag or bomb score.
                        globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag = 0;
                        globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb = 0;
                    }
                }
            }
            // Returning here leaves this band's WeightedOdds at the caller's zeros and skips
            // LikelyFlagProtector marking.
            if (NumAUUs == 0)
            {
                return;
            }
            if (TotalUnknownWeight != 0)
            {
                for (ThisY = minY; ThisY <= maxY; ThisY++)
                {
                    for (ThisX = 1; ThisX <= 10; ThisX++)
                    {
                        if (IsAUU.__Global.IsAUU(ThisX, ThisY))
                        {
                            // Flag shares sum to 1 across the band. For example, raw scores 1, 1
                            // and 2 give 0.25, 0.25 and 0.5.
                            globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreFlag = globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreFlag / TotalUnknownWeight;
                        }
                    }
                }
            }
            if (TotalUnknownBombWeight != 0)
            {
                // Applies only to side 2, with more than one AUU and some TotalUnknownMobiles[1]
                // left. Unshielded squares with bomb weight are rescored by
                // AdjacentOpponentUUCount: 5 with no such neighbours, 4 with one, and unchanged
                // with two or more. Each change adjusts the total by the difference, so it still
                // equals the sum of the scores.
                if (r.UUSide == 2 && NumAUUs > 1 && globals.__Global.ScannerResults.TotalUnknownMobiles[1] != 0)
                {
                    byte NumBorderingAUUs;
                    for (ThisY = minY; ThisY <= maxY; ThisY++)
                    {
                        for (ThisX = 1; ThisX <= 10; ThisX++)
                        {
                            if (globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb != 0 && globals.__Global.ScannerResults.ShieldedSquare[ThisY - 1, ThisX - 1].ShieldedStrength == 0)
                            {
                                NumBorderingAUUs = AdjacentOpponentUUCount.__Global.AdjacentOpponentUUCount(ThisX, ThisY);
                                if (NumBorderingAUUs == 0)
                                {
                                    TotalUnknownBombWeight = TotalUnknownBombWeight - globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb + 5;
                                    globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb = 5;
                                }
                                else if (NumBorderingAUUs == 1)
                                {
                                    TotalUnknownBombWeight = TotalUnknownBombWeight - globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb + 4;
                                    globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb = 4;
                                }
                            }
                        }
                    }
                }
                for (ThisY = minY; ThisY <= maxY; ThisY++)
                {
                    for (ThisX = 1; ThisX <= 10; ThisX++)
                    {
                        if (IsAUU.__Global.IsAUU(ThisX, ThisY))
                        {
                            // Bomb shares are scaled to the unknown count rather than to 1, so
                            // they sum to UnknownPieces[11, UUSide-1] over the band. For example,
                            // scores 1, 1 and 2 with 2 unknown give 0.5, 0.5 and 1.0. The last of
                            // these exceeds 1 together with any flag share, and the next loop
                            // handles that.
                            globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreBomb = globals.__Global.ScannerResults.UUScore[ThisY - 1, ThisX - 1].UUScoreBomb / TotalUnknownBombWeight * globals.__Global.ScannerResults.UnknownPieces[11, r.UUSide - 1];
                        }
                    }
                }
            }
            bool Assigned;
            double ExtraAssignment;
            ExtraAssignment = 0;
            for (ThisY = minY; ThisY <= maxY; ThisY++)
            {
                for (ThisX = 1; ThisX <= 10; ThisX++)
                {
                    // Caps flag plus bomb at 1 per square by lowering only the bomb share, and
                    // pools the excess in ExtraAssignment. For example, flag 0.25 and bomb 1.0
                    // pool 0.25 and leave bomb at 0.75.
                    if ((globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreFlag + globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreBomb) > 1)
                    {
                        ExtraAssignment = ExtraAssignment + globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreFlag + globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreBomb - 1;
                        globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreBomb = 1 - globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreFlag;
                    }
                }
            }
			
            // Hands the pooled excess back in 0.1 steps. Passes repeat until less than 0.1
            // remains, and that remainder is dropped, or until a whole pass finds no square with
            // room. Every pass that assigns anything lowers the pool by at least 0.1, so the loop
            // ends.
            Assigned = true;
            while (ExtraAssignment >= 0.1 && Assigned)
            {
                Assigned = false;
                for (ThisY = minY; ThisY <= maxY && ExtraAssignment >= 0.1; ThisY++)
                {
                    for (ThisX = 1; ThisX <= 10 && ExtraAssignment >= 0.1; ThisX++)
                    {
                        // Only squares that already have some bomb share can receive, and only
                        // while flag plus bomb stays at or below 0.9 after the step. For example,
                        // a square with flag 0.25 and bomb 0.25 takes a pool of 0.25 in two steps
                        // to bomb 0.45, leaving 0.05 that is dropped.
                        if (globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreBomb != 0 && globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreFlag + globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreBomb + 0.1 <= 0.9)
                        {
                            Assigned = true;
                            globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreBomb = globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreBomb + 0.1;
                            ExtraAssignment = ExtraAssignment - 0.1;
                        }
                    }
                }
            }
			// Sets UUScoreScratch.UUScoreMobile for all AUU combinations
            for (ThisY = minY; ThisY <= maxY; ThisY++)
            {
                for (ThisX = 1; ThisX <= 10; ThisX++)
                {
                    if (IsAUU.__Global.IsAUU(ThisX, ThisY))
                    {
                        // Mobile is what remains after flag and bomb. The cap and the 0.9 limit
                        // keep flag plus bomb at 1 or less, so this share is not negative apart
                        // from floating-point rounding.
                        globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreMobile = 1 - (globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreFlag + globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreBomb);
                    }
                }
            }
            for (ThisY = minY; ThisY <= maxY; ThisY++)
            {
                for (ThisX = 1; ThisX <= 10; ThisX++)
                {
                    if (IsAUU.__Global.IsAUU(ThisX, ThisY))
                    {
                        // The byte cast truncates. For example, shares 0.255, 0.255 and 0.49
                        // become 25, 25 and 49, which sum to 99; the next loop restores the
                        // missing point.
                        globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsFlag = (byte)(globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreFlag * 100);
                        globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsBomb = (byte)(globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreBomb * 100);
                        globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsMobile = (byte)(globals.__Global.ScannerResults.UUScoreScratch[ThisY - 1, ThisX - 1].UUScoreMobile * 100);
                    }
                }
            }
			// Fine tune the WeightedOddsMobile in case rounding above causes them to not add up to 100% in total.
            for (ThisY = minY; ThisY <= maxY; ThisY++)
            {
                for (ThisX = 1; ThisX <= 10; ThisX++)
                {
                    if (IsAUU.__Global.IsAUU(ThisX, ThisY) && globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsFlag + globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsBomb + globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsMobile != 100)
                    {
                        // Mobile absorbs the rounding: it becomes 100 minus the flag and bomb
                        // percentages. That sum is an int, so it is clamped at 0 before the byte
                        // cast if flag and bomb already exceed 100.
                        globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsMobile = (byte)Math.Max(100 - (globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsFlag + globals.__Global.ScannerResults.WeightedOdds[ThisY - 1, ThisX - 1].WeightedOddsBomb), 0);
                    }
                }
            }
            for (ThisY = minY; ThisY <= maxY; ThisY++)
            {
                for (ThisX = 1; ThisX <= 10; ThisX++)
                {
                    // Marks a square shielding with strength 5 or more when the square it shields
                    // has at least 10% flag odds. A strength of 5 or more is only ever written
                    // together with the shielded coordinates, so they are at least 1 here. Only
                    // band squares are checked, so shield marks on neighbours outside the band get
                    // no protector flag.
                    if (globals.__Global.ScannerResults.ShieldingSquare[ThisY - 1, ThisX - 1].ShieldingStrength >= 5 && globals.__Global.ScannerResults.WeightedOdds[globals.__Global.ScannerResults.ShieldingSquare[ThisY - 1, ThisX - 1].ShieldingShieldedY - 1, globals.__Global.ScannerResults.ShieldingSquare[ThisY - 1, ThisX - 1].ShieldingShieldedX - 1].WeightedOddsFlag >= 10)
                    {
                        globals.__Global.ScannerResults.ShieldingSquare[ThisY - 1, ThisX - 1].LikelyFlagProtector = true;
                    }
                }
            }
        }

        /// <summary>
        /// Folds a row into a depth from 1 to 4. Rows 1–4 stay as they are, and rows 5–10 become 11
        /// − Y, so row 10 maps to 1 and row 7 maps to 4. Both sides therefore index the setup
        /// tables with their back row at 1.
        /// </summary>
        private static byte GetCorrectY(ref UUSideInfo r, byte ThisY)
        {
            byte func;
            if (ThisY > 4)
            {
                func = (byte)(11 - ThisY);
            }
            else
            {
                func = ThisY;
            }
            return func;
        }

        /// <summary>
        /// Rates how enclosed one square is and sets ShieldedType. Any orthogonal neighbour counted
        /// as open returns 0 at once, with type ShieldNone. Otherwise ShieldScore is the diagonal
        /// outline count plus the orthogonal bomb count, and a per-type table maps it to a
        /// strength. For example, a ShieldBackRow square with 1 bomb and 2 outline diagonals scores
        /// 3 and gets strength 4.
        /// </summary>
        private static byte GetShieldedStrength(ref UUSideInfo r, byte ShieldedX, byte ShieldedY, ref globals.ShieldSet ShieldedType)
        {
            ShieldCounts My;
            byte NextStrengthLevel;
            NextStrengthLevel = 0;
            My.ShieldBombCount = 0;
            My.ShieldOOBCount = 0;
            My.ShieldUUCount = 0;
            My.ShieldOpenCount = 0;
            My.DiagonalOutlineCount = 0;
            ShieldedType = globals.ShieldSet.ShieldNone;
            // Neighbour coordinates use byte arithmetic, so at coordinate 1 the step down gives 0
            // and reads GameSquareInfo's index-0 entry.
            CheckShieldSquare(ref r, ref My, ShieldedX, (byte)(ShieldedY - 1));
            CheckShieldSquare(ref r, ref My, ShieldedX, (byte)(ShieldedY + 1));
            CheckShieldSquare(ref r, ref My, (byte)(ShieldedX - 1), ShieldedY);
            CheckShieldSquare(ref r, ref My, (byte)(ShieldedX + 1), ShieldedY);
            if (My.ShieldOpenCount != 0)
            {
                return NextStrengthLevel;
            }
            My.ShieldUUCount = Math.Min(My.ShieldUUCount, globals.__Global.ScannerResults.UnknownPieces[11, r.UUSide - 1]);
            CheckDiagonalSquare(ref r, ref My, (byte)(ShieldedX - 1), (byte)(ShieldedY - 1));
            CheckDiagonalSquare(ref r, ref My, (byte)(ShieldedX - 1), (byte)(ShieldedY + 1));
            CheckDiagonalSquare(ref r, ref My, (byte)(ShieldedX + 1), (byte)(ShieldedY - 1));
            CheckDiagonalSquare(ref r, ref My, (byte)(ShieldedX + 1), (byte)(ShieldedY + 1));

            // The type depends on position only. Corners have X and Y both in {1, 10}. Edges have
            // X in {1, 10} with Y 2, 3, 8 or 9. Back row is X 2–9 with Y 1 or 10. Interior row is
            // X 2–9 with Y 2, 3, 8 or 9. Rows 4–7 fall to ShieldOther.
            if ((ShieldedX == 1 || ShieldedX == 10) && (ShieldedY == 1 || ShieldedY == 10))
            {
                ShieldedType = globals.ShieldSet.ShieldCorner;
            }
            else if ((ShieldedX == 1 || ShieldedX == 10) && (ShieldedY == 2 || ShieldedY == 3 || ShieldedY == 8 || ShieldedY == 9))
            {
                ShieldedType = globals.ShieldSet.ShieldEdge;
            }
            else if (ShieldedX >= 2 && ShieldedX <= 9 && (ShieldedY == 1 || ShieldedY == 10))
            {
                ShieldedType = globals.ShieldSet.ShieldBackRow;
            }
            else if (ShieldedX >= 2 && ShieldedX <= 9 && (ShieldedY == 2 || ShieldedY == 3 || ShieldedY == 8 || ShieldedY == 9))
            {
                ShieldedType = globals.ShieldSet.ShieldInteriorRow;
            }
            else
            {
                ShieldedType = globals.ShieldSet.ShieldOther;
            }
            r.ShieldScore = (byte)(My.DiagonalOutlineCount + My.ShieldBombCount);
            // A score not listed for a type leaves strength 0. That covers corner scores above 3,
            // and back-row or edge scores above 5.
            switch (ShieldedType)
            {
                case globals.ShieldSet.ShieldCorner:
                    switch (r.ShieldScore)
                    {
                        case 0:
                            NextStrengthLevel = 2;
                            break;

                        case 1:
                            NextStrengthLevel = 3;
                            break;

                        case 2:
                            NextStrengthLevel = 4;
                            break;

                        case 3:
                            NextStrengthLevel = 5;
                            break;
                    }
					break;

                case globals.ShieldSet.ShieldBackRow:
                    switch (r.ShieldScore)
                    {
                        case 0:
                            NextStrengthLevel = 1;
                            break;

                        case 1:
                            NextStrengthLevel = 2;
                            break;

                        case 2:
                            NextStrengthLevel = 3;
                            break;

                        case 3:
                            NextStrengthLevel = 4;
                            break;

                        case 4:
                            NextStrengthLevel = 5;
                            break;

                        case 5:
                            NextStrengthLevel = 5;
                            break;
                    }
                    break;

                case globals.ShieldSet.ShieldEdge:
                    switch (r.ShieldScore)
                    {
                        case 0:
                            NextStrengthLevel = 1;
                            break;

                        case 1:
                            NextStrengthLevel = 2;
                            break;

                        case 2:
                            NextStrengthLevel = 3;
                            break;

                        case 3:
                            NextStrengthLevel = 4;
                            break;

                        case 4:
                            NextStrengthLevel = 5;
                            break;

                        case 5:
                            NextStrengthLevel = 5;
                            break;
                    }
                    break;

                // Interior rows map scores in pairs: 0 to 1, 1–2 to 2, 3–4 to 3, 5–6 to 4, 7–8 to
                // 5. This covers every score from eight neighbours.
                case globals.ShieldSet.ShieldInteriorRow:
                    switch (r.ShieldScore)
                    {
                        case 0:
                            NextStrengthLevel = 1;
                            break;

                        case 1:
                        case 2:
                            NextStrengthLevel = 2;
                            break;

                        case 3:
                        case 4:
                            NextStrengthLevel = 3;
                            break;

                        case 5:
                        case 6:
                            NextStrengthLevel = 4;
                            break;

                        case 7:
                        case 8:
                            NextStrengthLevel = 5;
                            break;
                    }
                    break;

                // ShieldOther is uncapped, so its strength runs from 1 to 9.
                case globals.ShieldSet.ShieldOther:
                    NextStrengthLevel = (byte)(r.ShieldScore + 1);
                    break;
            }
            return NextStrengthLevel;
        }

        /// <summary>
        /// Classifies one orthogonal neighbour, testing in this order. Perceived rank 12 or
        /// CapturedBomb, on any side, adds to ShieldBombCount. Next an AUU square adds to
        /// ShieldUUCount, then SquareID 0 adds to ShieldOOBCount. Anything else counts as open,
        /// which makes GetShieldedStrength return 0.
        /// </summary>
        private static void CheckShieldSquare(ref UUSideInfo r, ref ShieldCounts My, byte PointX, byte PointY)
        {
            if (globals.__Global.InprogressGame.GameSquareInfo[PointY, PointX].PerceivedRank == 12 || globals.__Global.InprogressGame.GameSquareInfo[PointY, PointX].CapturedBomb)
            {
                My.ShieldBombCount = (byte)(My.ShieldBombCount + 1);
            }
            else if (IsAUU.__Global.IsAUU(PointX, PointY))
            {
                My.ShieldUUCount = (byte)(My.ShieldUUCount + 1);
            }
            else if (globals.__Global.InprogressGame.GameSquareInfo[PointY, PointX].SquareID == 0)
            {
                My.ShieldOOBCount = (byte)(My.ShieldOOBCount + 1);
            }
            else
            {
                My.ShieldOpenCount = (byte)(My.ShieldOpenCount + 1);
            }
        }

        /// <summary>
        /// A diagonal neighbour adds to the outline when its SquareID is 3, when it is the other
        /// side's, or when it is this side's with perceived rank 1–10. This side's pieces at other
        /// ranks, and any other SquareID, add nothing.
        /// </summary>
        private static void CheckDiagonalSquare(ref UUSideInfo r, ref ShieldCounts My, byte ThisX, byte ThisY)
        {
            if (globals.__Global.InprogressGame.GameSquareInfo[ThisY, ThisX].SquareID == 3)
            {
                My.DiagonalOutlineCount = (byte)(My.DiagonalOutlineCount + 1);
            }
            else if (globals.__Global.InprogressGame.GameSquareInfo[ThisY, ThisX].SquareID == r.OSide)
            {
                My.DiagonalOutlineCount = (byte)(My.DiagonalOutlineCount + 1);
            }
            else
            {
                if (globals.__Global.InprogressGame.GameSquareInfo[ThisY, ThisX].SquareID == r.UUSide && globals.__Global.InprogressGame.GameSquareInfo[ThisY, ThisX].PerceivedRank >= 1 && globals.__Global.InprogressGame.GameSquareInfo[ThisY, ThisX].PerceivedRank <= 10)
                {
                    My.DiagonalOutlineCount = (byte)(My.DiagonalOutlineCount + 1);
                }
            }
        }
	}
}
