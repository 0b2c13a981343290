using System.IO;

namespace ProcessGameLog {
    public static class __Global {

        /// <summary>
        /// Replays a recorded game through the AI. It resets the game, reads LogPath + ".bin" for
        /// the settings, 1000 move slots and the starting ranks, and rebuilds rows 1–4 and 7–10 of
        /// the board. It then feeds each recorded move to AIAPI either as an opponent move or as
        /// the result of an AI move, alternating by move parity and ProbeMovedFirst, and saves a
        /// numbered debug file after each one. Replay ends at the first move slot whose MHFromX is
        /// 0.
        /// </summary>
        public static void ProcessGameLog(string LogPath, string DebugFilesPath) {
            byte Y;
            byte X;
            int MoveIndex;

            // This must run before the file is read; rows 5 and 6 and any setting not read below
            // keep whatever it leaves.
            InitializeNewGame.__Global.InitializeNewGame();

            using FileStream fileStream = File.OpenRead(LogPath + ".bin");
            // Fields are read in a fixed order: one boolean and 12 setting bytes, then 1000
            // four-byte moves, then 100 rank bytes, 4113 bytes in all. A shorter file makes
            // BinaryReader throw EndOfStreamException.
            BinaryReader inFile = new BinaryReader(fileStream);

            globals.__Global.GameSettings.ProbeMovedFirst = inFile.ReadBoolean();
            // Casting a byte to an enum does no range check, so an unexpected value is stored as
            // is.
            globals.__Global.GameSettings.SkillLevelState = (globals.SkillLevelSet)inFile.ReadByte();
            globals.__Global.GameSettings.AIMoveTimeLimit = inFile.ReadByte();
            globals.__Global.GameSettings.AggressionLevel = inFile.ReadByte();
            globals.__Global.GameSettings.EqualRankAttacksWinState = (globals.EqualRankAttacksWinSet)inFile.ReadByte();
            globals.__Global.GameSettings.BombsPersistState = (globals.BombsPersistSet)inFile.ReadByte();
            globals.__Global.GameSettings.ContinuousChaseState = (globals.ContinuousChaseSet)inFile.ReadByte();
            globals.__Global.GameSettings.MoreSquaresState = (globals.MoreSquaresSet)inFile.ReadByte();
            globals.__Global.GameSettings.ScoutRangeAttacksState = (globals.ScoutRangeAttacksSet)inFile.ReadByte();
            globals.__Global.GameSettings.PositionRepetitionState = (globals.PositionRepetitionSet)inFile.ReadByte();
            globals.__Global.GameSettings.AISetupState = (globals.SetupSet)inFile.ReadByte();
            globals.__Global.GameSettings.OpponentSetupState = (globals.SetupSet)inFile.ReadByte();
            globals.__Global.GameSettings.TwoSquaresState = (globals.TwoSquaresSet)inFile.ReadByte();

            // All 1000 slots are read whatever the game's length. Only the coordinates are loaded;
            // the piece-ID fields of MoveHistory are not read here.
            for (MoveIndex = 1; MoveIndex <= 1000; MoveIndex++) {
                globals.__Global.InprogressGame.MoveHistory[MoveIndex - 1].MHFromX = inFile.ReadByte();
                globals.__Global.InprogressGame.MoveHistory[MoveIndex - 1].MHFromY = inFile.ReadByte();
                globals.__Global.InprogressGame.MoveHistory[MoveIndex - 1].MHToX = inFile.ReadByte();
                globals.__Global.InprogressGame.MoveHistory[MoveIndex - 1].MHToY = inFile.ReadByte();
            }

            for (Y = 1; Y <= 10; Y++) {
                for (X = 1; X <= 10; X++) {
                    // OriginalPosition is 0-based and holds the starting rank for each square;
                    // rows 5 and 6 are read but not copied to the board.
                    globals.__Global.InprogressGame.OriginalPosition[Y - 1, X - 1] = inFile.ReadByte();
                }
            }

            // Rows 1–4 become SquareID 2 pieces and rows 7–10 SquareID 1 pieces. Every piece
            // starts with perceived rank 13, no perceived state and zeroed move counters.
            for (Y = 1; Y <= 4; Y++) {
                for (X = 1; X <= 10; X++) {
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].CapturedBomb = false;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].ActualRank = globals.__Global.InprogressGame.OriginalPosition[Y - 1, X - 1];
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank = 13;
                    // Piece IDs come from each piece's starting square, which ties the IDs in
                    // PositionHistory to the setup.
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PieceID = CoordinatesToPieceID.__Global.CoordinatesToPieceID(X, Y);
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].SquareID = 2;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].FirstMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].GuessMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].LastMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].MoveCount = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedState = globals.PerceivedSet.PerceivedNone;
                }
            }

            for (Y = 7; Y <= 10; Y++) {
                for (X = 1; X <= 10; X++) {
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].CapturedBomb = false;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].ActualRank = globals.__Global.InprogressGame.OriginalPosition[Y - 1, X - 1];
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedRank = 13;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PieceID = CoordinatesToPieceID.__Global.CoordinatesToPieceID(X, Y);
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].SquareID = 1;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].FirstMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].GuessMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].LastMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].MoveCount = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[Y, X].PerceivedState = globals.PerceivedSet.PerceivedNone;
                }
            }
            // The stream is closed before replay starts; the using declaration disposes it again
            // at exit, and a second Dispose on a stream has no further effect.
            fileStream.Dispose();

            // This runs after both setup halves are on the board and before any move is replayed.
            FindAIFlag.__Global.FindAIFlag();

            // Nothing in this loop advances CurrentMove itself, so progress depends on the AIAPI
            // calls doing so; the debug file name below uses CurrentMove - 1 after the call.
            globals.__Global.InprogressGame.CurrentMove = 1;
            for (; ; ) {
                // Board coordinates run from 1 to 10, so an X of 0 marks an unused slot and ends
                // the replay.
                if (globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX == 0) {
                    return;
                }
                else {
                    // With ProbeMovedFirst true, odd moves are replayed as the AI's own moves and
                    // even moves as the opponent's; with it false the roles swap. Example: move 1
                    // with the flag true goes through BeforeMoveScanner.
                    if (globals.__Global.GameSettings.ProbeMovedFirst == true) {
                        if (globals.__Global.InprogressGame.CurrentMove % 2 == 0) {
                            // For an opponent move, the rank passed is the ActualRank on the From
                            // square, read before the move is applied.
                            AIAPI.__Global.AISubmitOpponentMove(globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, globals.__Global.InprogressGame.GameSquareInfo[globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX].ActualRank);
                        }
                        else {
                            // Before one of its own moves is submitted, the scanner runs, and
                            // MakeGuesses runs only at intermediate or expert skill; other levels
                            // skip guessing.
                            BeforeMoveScanner.__Global.BeforeMoveScanner();
                            switch (globals.__Global.GameSettings.SkillLevelState) {
                            case globals.SkillLevelSet.SkillLevelIntermediate:
                            case globals.SkillLevelSet.SkillLevelExpert:
                                MakeGuesses.__Global.MakeGuesses();
                                break;
                            }
                            // For the AI's move, the rank passed is the ActualRank on the To
                            // square at call time, that is, of whatever stood there before the
                            // move.
                            AIAPI.__Global.AISubmitAIMoveResult(globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, globals.__Global.InprogressGame.GameSquareInfo[globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX].ActualRank);
                        }
                    }
                    else {
                        if (globals.__Global.InprogressGame.CurrentMove % 2 == 0) {
                            BeforeMoveScanner.__Global.BeforeMoveScanner();
                            switch (globals.__Global.GameSettings.SkillLevelState) {
                            case globals.SkillLevelSet.SkillLevelIntermediate:
                            case globals.SkillLevelSet.SkillLevelExpert:
                                MakeGuesses.__Global.MakeGuesses();
                                break;
                            }
                            // The AI-move path is the same as above, taken on even moves when the
                            // flag is false.
                            AIAPI.__Global.AISubmitAIMoveResult(globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, globals.__Global.InprogressGame.GameSquareInfo[globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX].ActualRank);
                        }
                        else {
                            // The opponent-move path is the same as above, taken on odd moves when
                            // the flag is false.
                            AIAPI.__Global.AISubmitOpponentMove(globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, globals.__Global.InprogressGame.GameSquareInfo[globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX].ActualRank);
                        }
                    }
                    // One debug file is written per replayed move. Example: if CurrentMove has
                    // become 8, the name is DebugFilesPath + "7.bin".
                    SaveGame.__Global.SaveGame(DebugFilesPath + (globals.__Global.InprogressGame.CurrentMove - 1).ToString() + ".bin");
                }
            }
        }
    }
}
