/*
 * Gives a whole-number value to a mobile piece of rank 1–10 belonging to side 1 or 2. The value
 * comes from a rank table, adjusted by what the other side still has on the board. Side 1 goes
 * with AISetupState and side 2 with OpponentSetupState, and the count tables are read as [rank −
 * 1, side − 1]. A side's last mobile piece is worth 5000 whatever its rank, and ranks outside 1–10
 * are worth 0.
 */
using globals;

namespace MobilePieceValuation
{
    public static class __Global
    {
        /// <summary>
        /// <para>Global.MinerDesignedValue (input)</para>
        /// <para>globals.GameSettings.OpponentSetupState (input)</para>
        /// <para>globals.GameSettings.AISetupState (input)</para>
        /// <para>globals.InprogressGame.AIFlagIsBombed (input)</para>
        /// <para>globals.GameSettings.BombsPersistState (input)</para>
        /// <para>Global.ScannerResults.OnboardPieceCount (input)</para>
        /// <para>Global.ScannerResults.StrongestUnknownMobile (input)</para>
        /// <para>Global.ScannerResults.TotalMobiles (input)</para>
        /// <para>Purpose: This module calculates a pseudo-arbitrary value for one enemy mobile piece.</para>
        /// </summary>
        public static int MobilePieceValuation(byte ThisPieceRank, byte ThisPieceSide)
        {
            bool SetupIsRandom = false;
            byte OpponentSide = 0;
            double MobilePieceValueTemp;
            MobilePieceValueTemp = 0;

            // ThisPieceSide is expected to be 1 or 2; other values leave OpponentSide at 0 and
            // SetupIsRandom false.
            switch (ThisPieceSide)
            {
                case 1:
                    OpponentSide = 2;
                    SetupIsRandom = (globals.__Global.GameSettings.AISetupState == SetupSet.SetupRandom);
                    break;
                case 2:
                    OpponentSide = 1;
                    SetupIsRandom = (globals.__Global.GameSettings.OpponentSetupState == SetupSet.SetupRandom);
                    break;
            }

            // Checked before the rank table, so a side's only remaining mobile piece is always
            // valued 5000.
            if (globals.__Global.ScannerResults.TotalMobiles[ThisPieceSide - 1] == 1)
            {
                return 5000;
            }

            switch (ThisPieceRank)
            {

                case 1:
                    // Rank 1 is worth 900 once the other side has no rank-10 piece left on the
                    // board, otherwise 700.
                    if (globals.__Global.ScannerResults.OnboardPieceCount[9, OpponentSide - 1] == 0)
                    {
                        MobilePieceValueTemp = 900;
                    }
                    else
                    {
                        MobilePieceValueTemp = 700;
                    }
                    break;
                case 2:
                    MobilePieceValueTemp = 600;
                    break;
                case 3:
                    MobilePieceValueTemp = 500;
                    break;
                case 4:
                    MobilePieceValueTemp = 325;
                    break;
                case 5:
                    MobilePieceValueTemp = 175;
                    break;
                case 6:
                    MobilePieceValueTemp = 125;
                    break;
                case 7:
                    MobilePieceValueTemp = 75;
                    break;
                case 8:
                    // Rank 8 values are tried in order. It is 50 if the other side has no rank-12
                    // pieces; 75 if the setup is random, bombs persist, or this is side 2 and the
                    // AI flag is not bombed; and 250 for side 2's last rank-8 piece when the AI
                    // flag is bombed. Otherwise it comes from MinerDesignedValue, indexed by this
                    // side's rank-8 count; for example, side 1 with 3 left reads entry 3.
                    if (globals.__Global.ScannerResults.OnboardPieceCount[11, OpponentSide - 1] == 0)
                    {
                        MobilePieceValueTemp = 50;
                    }
                    else if ((SetupIsRandom || globals.__Global.GameSettings.BombsPersistState == BombsPersistSet.BombsPersistEnabled) ||
                      (ThisPieceSide == 2 && !globals.__Global.InprogressGame.AIFlagIsBombed))
                    {
                        MobilePieceValueTemp = 75;
                    }
                    else if (ThisPieceSide == 2 && globals.__Global.InprogressGame.AIFlagIsBombed && globals.__Global.ScannerResults.OnboardPieceCount[7, 1] == 1)
                    {
                        MobilePieceValueTemp = 250;
                    }
                    else
                    {
                        MobilePieceValueTemp = globals.__Global.MinerDesignedValue[globals.__Global.ScannerResults.OnboardPieceCount[7, ThisPieceSide - 1]];
                    }
                    break;
                case 9:
                    // Rank 9 is worth 75 while the other side's StrongestUnknownMobile is between
                    // 1 and 4, otherwise 25.
                    if (globals.__Global.ScannerResults.StrongestUnknownMobile[OpponentSide - 1] >= 1 && globals.__Global.ScannerResults.StrongestUnknownMobile[OpponentSide - 1] <= 4)
                    {
                        MobilePieceValueTemp = 75;
                    }
                    else
                    {
                        MobilePieceValueTemp = 25;
                    }
                    break;
                case 10:
                    // Rank 10 is worth 200 while the other side still has a rank-1 piece on the
                    // board, otherwise 25.
                    if (globals.__Global.ScannerResults.OnboardPieceCount[0, OpponentSide - 1] != 0)
                    {
                        MobilePieceValueTemp = 200;
                    }
                    else
                    {
                        MobilePieceValueTemp = 25;
                    }
                    break;
            }

            // The double is truncated toward zero, but every value assigned above is already
            // whole.
            return (int)MobilePieceValueTemp;

        }


    }

}
