/*
 * Exposes the AI engine to a host as instance methods that forward to static AIAPI.__Global
 * routines or read and write the shared globals directly. The class keeps no fields of its own, so
 * every instance drives the same global game state. Most methods return a fixed status of 1
 * whatever the call did. InitializeGame returns 0 or 1, SubmitOpponentMove returns 1, 2 or 3, and
 * the getters hand back board, setup or move values, some through ref parameters.
 */
namespace ProbeNewAI
{
    public class ClassProbeNewAIAPI
    {
        /// <summary>
        /// Forwards to AIInitializeVariables and, unlike most members, returns no status.
        /// </summary>
        public void InitializeVariables()
        {
            AIAPI.__Global.AIInitializeVariables();
        }

        /// <summary>
        /// Returns 0 and initialises nothing when Password differs from the expected fixed string;
        /// only a match runs AIInitializeGame and returns 1.
        /// </summary>
        public int InitializeGame(string Password)
        {
            var returnType = 0;
            if (Password != "API_PASSWORD_PLACEHOLDER")
            {
                returnType = 0;
            }
            else
            {
                AIAPI.__Global.AIInitializeGame();
                returnType = 1;
            }

            return returnType;
        }

        public int SetFirstMover(bool FirstMoveProbe)
        {
            // Writes the setting straight into GameSettings instead of going through AIAPI;
            // GetFirstMover reads the same field back.
            globals.__Global.GameSettings.ProbeMovedFirst = FirstMoveProbe;
            const int returnType = 1;
            return returnType;
        }

        public int GetFirstMover(ref bool FirstMoveProbe)
        {
            FirstMoveProbe = globals.__Global.GameSettings.ProbeMovedFirst;
            const int returnType = 1;
            return returnType;
        }

        public int StartNewGame()
        {
            AIAPI.__Global.AIStartNewGame();
            const int returnType = 1;
            return returnType;
        }

        /// <summary>
        /// The status is a constant 1 and does not reflect what AIProcessGameLog did with the log.
        /// </summary>
        public int ProcessGameLog(string LogPath, string DebugFilesPath)
        {
            AIAPI.__Global.AIProcessGameLog(LogPath, DebugFilesPath);
            const int returnType = 1;
            return returnType;
        }

        public int SetSkillLevel(int SkillLevel)
        {
            AIAPI.__Global.AISetSkillLevel(SkillLevel);
            const int returnType = 1;
            return returnType;
        }

        public int SetMoveTimeLimit(int TurnTimeLimitSecs)
        {
            AIAPI.__Global.AISetMoveTimeLimit(TurnTimeLimitSecs);
            const int returnType = 1;
            return returnType;
        }

        public int SetAggressionLevel(int AggressionLevel)
        {
            AIAPI.__Global.AISetAggressionLevel(AggressionLevel);
            const int returnType = 1;
            return returnType;
        }

        public int SetScoutRangeAttacks(bool ScoutRangeAttacksOn)
        {
            AIAPI.__Global.AISetScoutRangeAttacks(ScoutRangeAttacksOn);
            const int returnType = 1;
            return returnType;
        }

        public int SetBombsPersist(bool BombsPersistOn)
        {
            AIAPI.__Global.AISetBombsPersist(BombsPersistOn);
            const int returnType = 1;
            return returnType;
        }

        public int SetEqualRankAttacksWin(bool EqualRankAttacksWinEnabledOn)
        {
            AIAPI.__Global.AISetEqualRankAttacksWin(EqualRankAttacksWinEnabledOn);
            const int returnType = 1;
            return returnType;
        }

        public int SetAISetupType(byte SetupType)
        {
            AIAPI.__Global.AISetAISetupType(SetupType);
            const int returnType = 1;
            return returnType;
        }

        public int SetOpponentSetupType(byte SetupType)
        {
            AIAPI.__Global.AISetOpponentSetupType(SetupType);
            const int returnType = 1;
            return returnType;
        }

        public int SetTwoSquaresRule(byte TwoSquaresRuleSetting)
        {
            AIAPI.__Global.AISetTwoSquaresRule(TwoSquaresRuleSetting);
            const int returnType = 1;
            return returnType;
        }

        public int SetMoreSquaresRule(bool MoreSquaresRuleOn)
        {
            AIAPI.__Global.AISetMoreSquaresRule(MoreSquaresRuleOn);
            const int returnType = 1;
            return returnType;
        }

        public int SetContinuousChaseRule(byte ContinuousChaseSetting)
        {
            AIAPI.__Global.AISetContinuousChaseRule(ContinuousChaseSetting);
            const int returnType = 1;
            return returnType;
        }

        public int SetPositionRepetitionRule(bool PositionRepetitionOn)
        {
            AIAPI.__Global.AISetPositionRepetitionRule(PositionRepetitionOn);
            const int returnType = 1;
            return returnType;
        }

        public int CreateAISetup()
        {
            AIAPI.__Global.AICreateAISetup();
            const int returnType = 1;
            return returnType;
        }

        /// <summary>
        /// X and Y are narrowed to byte, so values outside 0 to 255 wrap before AIGetAISetupPiece
        /// sees them; for example, 257 becomes 1.
        /// </summary>
        public int GetAISetupPiece(int X, int Y, ref int SetupPiece)
        {
            SetupPiece = AIAPI.__Global.AIGetAISetupPiece((byte)X, (byte)Y);
            const int returnType = 1;
            return returnType;
        }
        /// <summary>
        /// All seven values come back through the ref parameters filled by AIGetAIMove; the int
        /// result is always 1.
        /// </summary>
        public int GetAIMove(ref byte FromX, ref byte FromY, ref byte ToX, ref byte ToY,
            ref byte PieceRank, ref bool Resigns, ref bool WillAcceptDraw)
        {
            AIAPI.__Global.AIGetAIMove(ref FromX, ref FromY, ref ToX, ref ToY,
                ref PieceRank, ref Resigns, ref WillAcceptDraw);
            const int returnType = 1;
            return returnType;
        }

        public byte SubmitAIMoveResult(byte FromX, byte FromY, byte ToX, byte ToY, byte DefenderPieceRank)
        {
            AIAPI.__Global.AISubmitAIMoveResult(FromX, FromY, ToX, ToY, DefenderPieceRank);
            var returnType = (byte)1;
            return returnType;
        }

        /// <summary>
        /// Return codes: 1 means the move was passed to AISubmitOpponentMove, 2 means a draw offer
        /// the AI accepts, and 3 means a draw offer it declines.
        /// </summary>
        public byte SubmitOpponentMove(byte FromX, byte FromY, byte ToX, byte ToY, byte AttackerPieceRank,
            bool OppProposesDraw)
        {
            byte returnType;
            // When a draw is proposed, AISubmitOpponentMove is not called for the move that came
            // with it.
            if (OppProposesDraw == true)
            {
                // The answer depends on AIWillAcceptDraw as it already stands in InprogressMove;
                // nothing here recomputes it.
                if (globals.__Global.InprogressMove.AIWillAcceptDraw == true)
                {
                    returnType = 2;
                }
                else
                {
                    returnType = 3;
                }
            }
            else
            {
                AIAPI.__Global.AISubmitOpponentMove(FromX, FromY, ToX, ToY, AttackerPieceRank);
                returnType = 1;
            }

            return returnType;
        }

        /// <summary>
        /// Like the other file operations, this reports 1 as a constant rather than the outcome of
        /// AISaveGame.
        /// </summary>
        public byte SaveGame(string FilePath)
        {
            AIAPI.__Global.AISaveGame(FilePath);
            var returnType = (byte)1;
            return returnType;
        }

        public byte ResumeGame(string FilePath)
        {
            AIAPI.__Global.AIResumeGame(FilePath);
            var returnType = (byte)1;
            return returnType;
        }

        public byte SaveGameLog(string FilePath)
        {
            AIAPI.__Global.AISaveGameLog(FilePath);
            var returnType = (byte)1;
            return returnType;
        }

        /// <summary>
        /// Unlike the other setters, this returns nothing, so the caller gets no status.
        /// </summary>
        public void SetPieceRank(byte X, byte Y, byte PieceRank)
        {
            AIAPI.__Global.AISetPieceRank(X, Y, PieceRank);
            return;
        }

        public byte GetPieceSide(byte X, byte Y)
        {
            var returnType = AIAPI.__Global.AIGetPieceSide(X, Y);
            return returnType;
        }

        public byte GetPieceRank(byte X, byte Y)
        {
            var returnType = AIAPI.__Global.AIGetPieceRank(X, Y);
            return returnType;
        }

        /// <summary>
        /// Reads InprogressGame.CurrentMove directly rather than through AIAPI.
        /// </summary>
        public int GetCurrentMove()
        {
            var returnType = globals.__Global.InprogressGame.CurrentMove;
            return returnType;
        }

        /// <summary>
        /// AIGetMoveTimeData writes the three timing values into the caller's ref variables.
        /// </summary>
        public int GetMoveTimeData(ref double MoveTimeSeconds, ref double GameLongestMoveTimeSeconds, ref bool MoveSearchWasTerminated)
        {
            AIAPI.__Global.AIGetMoveTimeData(ref MoveTimeSeconds, ref GameLongestMoveTimeSeconds, 
                ref MoveSearchWasTerminated);
            const int returnType = 1;
            return returnType;
        }

        public int SetGeneratedSetupParameters(byte OddsBluffShieldShieldedSetup, byte OddsBluffShieldOpenSetup,
            byte OddsProtectMedium, byte OddsProtectStrong, byte OddsShieldedFlag, byte OppSetupDeductions)
        {
            AIAPI.__Global.AISetGeneratedSetupParameters(OddsBluffShieldShieldedSetup, OddsBluffShieldOpenSetup,
                OddsProtectMedium, OddsProtectStrong, OddsShieldedFlag, OppSetupDeductions);
            const int returnType = 1;
            return returnType;
        }

        public int BufferGeneratedSetup()
        {
            AIAPI.__Global.AIBufferGeneratedSetup();
            const int returnType = 1;
            return returnType;
        }

        public int BufferSuperSetup(string SetupFilePath, int SetupIndex)
        {
            AIAPI.__Global.AIBufferSuperSetup(SetupFilePath, SetupIndex);
            const int returnType = 1;
            return returnType;
        }

        public int BufferRandomSetup()
        {
            AIAPI.__Global.AIBufferRandomSetup();
            const int returnType = 1;
            return returnType;
        }

        /// <summary>
        /// X and Y are 1-based: X=1, Y=1 reads BufferedSetup[0, 0]. With the 4 by 10 buffer, Y must
        /// be 1 to 4 and X 1 to 10; a 0 gives index -1 and throws IndexOutOfRangeException.
        /// </summary>
        public byte ReturnBufferedSetupPiece(byte X, byte Y)
        {
            var returnType = globals.__Global.GameBoard.BufferedSetup[Y - 1, X - 1];
            return returnType;
        }

        public int DebugSetFilesPath(string FilePath)
        {
            AIAPI.__Global.AIDebugSetFilesPath(FilePath);
            const int returnType = 1;
            return returnType;
        }

        public int DebugSetSuperSetupPath(string FilePath)
        {
            AIAPI.__Global.AIDebugSetSuperSetupPath(FilePath);
            const int returnType = 1;
            return returnType;
        }

        /// <summary>
        /// SetupIndex is a byte here, while BufferSuperSetup takes an int index.
        /// </summary>
        public int DebugSetSuperSetupIndex(byte SetupIndex)
        {
            AIAPI.__Global.AIDebugSetSuperSetupIndex(SetupIndex);
            const int returnType = 1;
            return returnType;
        }
    }
}
