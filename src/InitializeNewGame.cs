/*
 * Resets the shared global state for a new game by filling tables in the GameBoard, InprogressGame
 * and GameSettings globals in a fixed sequence. It sets per-rank counts and two matching 40-entry
 * piece lists, and clears the 1000-entry move and position histories. It then rebuilds the 12x12
 * square grid with its outer ring and two 2x2 blocks, marks rows 1 to 4 with piece IDs, loads the
 * neighbour offset tables and resets AI bookkeeping. Search depth is picked from SkillLevelState
 * before the closing settings block overwrites that level with Expert, so the depth follows the
 * level held before the call.
 */
using globals;
using System;

namespace InitializeNewGame
{
    public static class __Global
    {

        public static void InitializeNewGame()
        {
            int X;
            int Y;
            int I;

            // MobilesCount[k] is the number of entries with value k+1 in each PieceSet column
            // below. For example, index 8 holds 8 because the value 9 fills PieceSet rows 31 to
            // 38, and the ten counts total 33.
            globals.__Global.GameBoard.MobilesCount[0] = 1;
            globals.__Global.GameBoard.MobilesCount[1] = 1;
            globals.__Global.GameBoard.MobilesCount[2] = 2;
            globals.__Global.GameBoard.MobilesCount[3] = 3;
            globals.__Global.GameBoard.MobilesCount[4] = 4;
            globals.__Global.GameBoard.MobilesCount[5] = 4;
            globals.__Global.GameBoard.MobilesCount[6] = 4;
            globals.__Global.GameBoard.MobilesCount[7] = 5;
            globals.__Global.GameBoard.MobilesCount[8] = 8;
            globals.__Global.GameBoard.MobilesCount[9] = 1;

            // X runs from 1 to 2, so columns 0 and 1 get identical lists. Each column holds 40
            // entries: one 11 at index 0, six 12s at 1 to 6, then values 1 to 10 in ascending
            // order at 7 to 39, giving 1 + 6 + 33 = 40.
            for (X = 1; X <= 2; X++)
            {
                globals.__Global.GameBoard.PieceSet[0, X - 1] = 11;
                globals.__Global.GameBoard.PieceSet[1, X - 1] = 12;
                globals.__Global.GameBoard.PieceSet[2, X - 1] = 12;
                globals.__Global.GameBoard.PieceSet[3, X - 1] = 12;
                globals.__Global.GameBoard.PieceSet[4, X - 1] = 12;
                globals.__Global.GameBoard.PieceSet[5, X - 1] = 12;
                globals.__Global.GameBoard.PieceSet[6, X - 1] = 12;
                globals.__Global.GameBoard.PieceSet[7, X - 1] = 1;
                globals.__Global.GameBoard.PieceSet[8, X - 1] = 2;
                globals.__Global.GameBoard.PieceSet[9, X - 1] = 3;
                globals.__Global.GameBoard.PieceSet[10, X - 1] = 3;
                globals.__Global.GameBoard.PieceSet[11, X - 1] = 4;
                globals.__Global.GameBoard.PieceSet[12, X - 1] = 4;
                globals.__Global.GameBoard.PieceSet[13, X - 1] = 4;
                globals.__Global.GameBoard.PieceSet[14, X - 1] = 5;
                globals.__Global.GameBoard.PieceSet[15, X - 1] = 5;
                globals.__Global.GameBoard.PieceSet[16, X - 1] = 5;
                globals.__Global.GameBoard.PieceSet[17, X - 1] = 5;
                globals.__Global.GameBoard.PieceSet[18, X - 1] = 6;
                globals.__Global.GameBoard.PieceSet[19, X - 1] = 6;
                globals.__Global.GameBoard.PieceSet[20, X - 1] = 6;
                globals.__Global.GameBoard.PieceSet[21, X - 1] = 6;
                globals.__Global.GameBoard.PieceSet[22, X - 1] = 7;
                globals.__Global.GameBoard.PieceSet[23, X - 1] = 7;
                globals.__Global.GameBoard.PieceSet[24, X - 1] = 7;
                globals.__Global.GameBoard.PieceSet[25, X - 1] = 7;
                globals.__Global.GameBoard.PieceSet[26, X - 1] = 8;
                globals.__Global.GameBoard.PieceSet[27, X - 1] = 8;
                globals.__Global.GameBoard.PieceSet[28, X - 1] = 8;
                globals.__Global.GameBoard.PieceSet[29, X - 1] = 8;
                globals.__Global.GameBoard.PieceSet[30, X - 1] = 8;
                globals.__Global.GameBoard.PieceSet[31, X - 1] = 9;
                globals.__Global.GameBoard.PieceSet[32, X - 1] = 9;
                globals.__Global.GameBoard.PieceSet[33, X - 1] = 9;
                globals.__Global.GameBoard.PieceSet[34, X - 1] = 9;
                globals.__Global.GameBoard.PieceSet[35, X - 1] = 9;
                globals.__Global.GameBoard.PieceSet[36, X - 1] = 9;
                globals.__Global.GameBoard.PieceSet[37, X - 1] = 9;
                globals.__Global.GameBoard.PieceSet[38, X - 1] = 9;
                globals.__Global.GameBoard.PieceSet[39, X - 1] = 10;
            }

            // Array size(0 .. 999) of moverecordstruct 
            for (I = 1; I <= 1000; I++)
            {
                // Each slot gets a fresh record from GetDefaultMoveHistoryRecord, and the 1-based
                // loop reaches indices 0 to 999 through I - 1.
                globals.__Global.InprogressGame.MoveHistory[I - 1] = defaultrecords.__Global.GetDefaultMoveHistoryRecord();
            }

            // Zeroes 1000 x 10 x 10 = 100,000 cells, with the 1-based loops reaching indices 0 to
            // 9 through Y - 1 and X - 1.
            for (I = 1; I <= 1000; I++)
                for (Y = 1; Y <= 10; Y++)
                    for (X = 1; X <= 10; X++)
                    {
                        globals.__Global.InprogressGame.PositionHistory[I - 1, Y - 1, X - 1] = 0;
                    }

            // GameSquareInfo is walked over all 144 cells, 0 to 11 on each axis, so the outermost
            // ring is set up as well as the 10x10 interior.
            for (Y = 0; Y <= 11; Y++)
                for (X = 0; X <= 11; X++)
                {
                    // SquareID 0 goes to any square on the outer ring (a coordinate equal to 0 or
                    // 11) and to two 2x2 blocks: rows 5 to 6 by columns 3 to 4, and rows 5 to 6 by
                    // columns 7 to 8. Every other square gets 3. For example, (Y=5, X=4) gives 0,
                    // (Y=5, X=5) gives 3 and (Y=11, X=6) gives 0.
                    if ((!((Y != 0) && (Y != 11) && (X != 0) && (X != 11))) || ((Y >= 5 && Y <= 6) && (X >= 3 && X <= 4) || (Y >= 5 && Y <= 6) && (X >= 7 && X <= 8)))
                    {
                        globals.__Global.InprogressGame.GameSquareInfo[Y, X].SquareID = 0;
                    }
                    else
                    {
                        globals.__Global.InprogressGame.GameSquareInfo[Y, X].SquareID = 3;
                    }
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].CapturedBomb = false;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].ShieldBomb = false;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].ActualRank = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].FreeRange = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PieceID = 0;
                    // FirstMove starts at 1000, the MoveHistory length, while GuessMove and
                    // LastMove start at 0.
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].FirstMove = 1000;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].GuessMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].LastMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].MoveCount = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedState = globals.PerceivedSet.PerceivedNone;
                }

            // Rows 1 to 4 by columns 1 to 10 make 40 squares, the same count as the entries in a
            // PieceSet column. This loop has to run after the full-grid reset above, which would
            // otherwise overwrite the SquareID 2, PerceivedRank 13 and PieceID set here.
            for (Y = 1; Y <= 4; Y++)
            {
                for (X = 1; X <= 10; X++)
                {
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].SquareID = 2;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank = 13;
                    // X and Y stay within 1 to 10 here, so the byte casts keep their values.
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PieceID = CoordinatesToPieceID.__Global.CoordinatesToPieceID((byte)X, (byte)Y);
                }
            }

            // StandardOrder lists the four orthogonal steps as (X, Y) offsets: (0,1), (1,0),
            // (-1,0), (0,-1).
            globals.__Global.GameBoard.StandardOrder[0].DimensionX = 0;
            globals.__Global.GameBoard.StandardOrder[0].DimensionY = 1;
            globals.__Global.GameBoard.StandardOrder[1].DimensionX = 1;
            globals.__Global.GameBoard.StandardOrder[1].DimensionY = 0;
            globals.__Global.GameBoard.StandardOrder[2].DimensionX = -1;
            globals.__Global.GameBoard.StandardOrder[2].DimensionY = 0;
            globals.__Global.GameBoard.StandardOrder[3].DimensionX = 0;
            globals.__Global.GameBoard.StandardOrder[3].DimensionY = -1;

            // DiagonalOrder holds the four diagonal steps, paired as opposite corners: (-1,-1)
            // with (1,1), then (-1,1) with (1,-1).
            globals.__Global.GameBoard.DiagonalOrder[0].DimensionX = -1;
            globals.__Global.GameBoard.DiagonalOrder[0].DimensionY = -1;
            globals.__Global.GameBoard.DiagonalOrder[1].DimensionX = 1;
            globals.__Global.GameBoard.DiagonalOrder[1].DimensionY = 1;
            globals.__Global.GameBoard.DiagonalOrder[2].DimensionX = -1;
            globals.__Global.GameBoard.DiagonalOrder[2].DimensionY = 1;
            globals.__Global.GameBoard.DiagonalOrder[3].DimensionX = 1;
            globals.__Global.GameBoard.DiagonalOrder[3].DimensionY = -1;

            // SurroundingBoxOrder covers all eight neighbours. Entries 0 to 3 repeat StandardOrder
            // in the same order, and entries 4 to 7 are the diagonals in a different order from
            // DiagonalOrder.
            globals.__Global.GameBoard.SurroundingBoxOrder[0].DimensionX = 0;
            globals.__Global.GameBoard.SurroundingBoxOrder[0].DimensionY = 1;
            globals.__Global.GameBoard.SurroundingBoxOrder[1].DimensionX = 1;
            globals.__Global.GameBoard.SurroundingBoxOrder[1].DimensionY = 0;
            globals.__Global.GameBoard.SurroundingBoxOrder[2].DimensionX = -1;
            globals.__Global.GameBoard.SurroundingBoxOrder[2].DimensionY = 0;
            globals.__Global.GameBoard.SurroundingBoxOrder[3].DimensionX = 0;
            globals.__Global.GameBoard.SurroundingBoxOrder[3].DimensionY = -1;
            globals.__Global.GameBoard.SurroundingBoxOrder[4].DimensionX = 1;
            globals.__Global.GameBoard.SurroundingBoxOrder[4].DimensionY = 1;
            globals.__Global.GameBoard.SurroundingBoxOrder[5].DimensionX = -1;
            globals.__Global.GameBoard.SurroundingBoxOrder[5].DimensionY = -1;
            globals.__Global.GameBoard.SurroundingBoxOrder[6].DimensionX = 1;
            globals.__Global.GameBoard.SurroundingBoxOrder[6].DimensionY = -1;
            globals.__Global.GameBoard.SurroundingBoxOrder[7].DimensionX = -1;
            globals.__Global.GameBoard.SurroundingBoxOrder[7].DimensionY = 1;

            globals.__Global.InprogressGame.AIFlagIsBombed = false;
            globals.__Global.InprogressGame.AISetupWasBombed = false;
            globals.__Global.InprogressGame.LastSearchWasTerminated = false;
            globals.__Global.InprogressGame.AIFlagX = 0;
            globals.__Global.InprogressGame.AIFlagY = 0;
            // Move numbering starts at 1, not 0.
            globals.__Global.InprogressGame.CurrentMove = 1;

            // Search depth follows the skill level: 3 plies for beginner, 4 for intermediate and 6
            // for expert. There is no default branch, so any other SkillLevelState value leaves
            // TimeLimitSearchPlies as it was.
            switch (globals.__Global.GameSettings.SkillLevelState)
            {
                case globals.SkillLevelSet.SkillLevelBeginner:
                    globals.__Global.InprogressGame.TimeLimitSearchPlies = 3;
                    break;
                case globals.SkillLevelSet.SkillLevelIntermediate:
                    globals.__Global.InprogressGame.TimeLimitSearchPlies = 4;
                    break;
                case globals.SkillLevelSet.SkillLevelExpert:
                    globals.__Global.InprogressGame.TimeLimitSearchPlies = 6;
                    break;
            }
            globals.__Global.InprogressGame.LastMoveTimeSeconds = 0;
            globals.__Global.InprogressGame.LongestMoveTimeSeconds = 0;
            // Clears all six termination counters at indices 0 to 5.
            for (I = 1; I <= 6; I++)
            {
                globals.__Global.InprogressGame.SearchPliesTerminations[I - 1] = 0;
            }
            // Game settings are forced to fixed defaults, including SkillLevelState set to Expert.
            // The switch above has already read the old level, so the depth chosen there is not
            // recomputed, and a later call to this method will pick 6 plies unless the level is
            // changed in between.
            globals.__Global.GameSettings.TwoSquaresState = globals.TwoSquaresSet.TwoSquaresFiveMoves;
            globals.__Global.GameSettings.MoreSquaresState = globals.MoreSquaresSet.MoreSquaresEnabled;
            globals.__Global.GameSettings.ContinuousChaseState = globals.ContinuousChaseSet.ContinuousChaseFiveMoves;
            globals.__Global.GameSettings.ResumedChaseState = globals.ResumedChaseSet.ResumedChaseEnabled;
            globals.__Global.GameSettings.PositionRepetitionState = globals.PositionRepetitionSet.PositionRepetitionEnabled;
            globals.__Global.GameSettings.EqualRankAttacksWinState = globals.EqualRankAttacksWinSet.EqualRankAttacksWinDisabled;
            globals.__Global.GameSettings.BombsPersistState = globals.BombsPersistSet.BombsPersistEnabled;
            globals.__Global.GameSettings.ScoutRangeAttacksState = globals.ScoutRangeAttacksSet.ScoutRangeAttacksEnabled;
            globals.__Global.GameSettings.AISetupState = globals.SetupSet.SetupGenerated;
            globals.__Global.GameSettings.OpponentSetupState = globals.SetupSet.SetupGenerated;
            globals.__Global.GameSettings.SkillLevelState = globals.SkillLevelSet.SkillLevelExpert;
            globals.__Global.GameSettings.AIMoveTimeLimit = 2;
            globals.__Global.GameSettings.AggressionLevel = 1;
            globals.__Global.GameSettings.OddsBluffShieldShieldedSetup = 25;
            globals.__Global.GameSettings.OddsBluffShieldOpenSetup = 67;
            globals.__Global.GameSettings.OddsProtectOpenFlag = 50;
            globals.__Global.GameSettings.OddsShieldedFlag = 67;
            globals.__Global.GameSettings.MaxSetupDeductions = 15;

        }
    }
}
