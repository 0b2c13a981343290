using System.IO;

namespace ProcessGameLog {
    public static class __Global {

        public static void ProcessGameLog(string LogPath, string DebugFilesPath) {
            byte PieceIDOne;
            byte PieceIDTwo;
            int IntSeven;

            InitializeNewGame.__Global.InitializeNewGame();

            using FileStream fileStream = File.OpenRead(LogPath + ".bin");
            BinaryReader inFile = new BinaryReader((Stream)fileStream);

            globals.__Global.GameSettings.ProbeMovedFirst = inFile.ReadBoolean();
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

            for (IntSeven = 1; IntSeven <= 1000; IntSeven++) {
                globals.__Global.InprogressGame.MoveHistory[IntSeven - 1].MHFromX = inFile.ReadByte();
                globals.__Global.InprogressGame.MoveHistory[IntSeven - 1].MHFromY = inFile.ReadByte();
                globals.__Global.InprogressGame.MoveHistory[IntSeven - 1].MHToX = inFile.ReadByte();
                globals.__Global.InprogressGame.MoveHistory[IntSeven - 1].MHToY = inFile.ReadByte();
            }

            for (PieceIDOne = 1; PieceIDOne <= 10; PieceIDOne++) {
                for (PieceIDTwo = 1; PieceIDTwo <= 10; PieceIDTwo++) {
                    globals.__Global.InprogressGame.OriginalPosition[PieceIDOne - 1, PieceIDTwo - 1] = inFile.ReadByte();
                }
            }

            for (PieceIDOne = 1; PieceIDOne <= 4; PieceIDOne++) {
                for (PieceIDTwo = 1; PieceIDTwo <= 10; PieceIDTwo++) {
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].CapturedBomb = false;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].ActualRank = globals.__Global.InprogressGame.OriginalPosition[PieceIDOne - 1, PieceIDTwo - 1];
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].PerceivedRank = 13;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].PieceID = CoordinatesToPieceID.__Global.CoordinatesToPieceID(PieceIDTwo, PieceIDOne);
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].SquareID = (byte)2;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].FirstMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].GuessMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].LastMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].MoveCount = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].PerceivedState = globals.PerceivedSet.PerceivedNone;
                }
            }

            for (PieceIDOne = 7; PieceIDOne <= 10; PieceIDOne++) {
                for (PieceIDTwo = 1; PieceIDTwo <= 10; PieceIDTwo++) {
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].CapturedBomb = false;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].ActualRank = globals.__Global.InprogressGame.OriginalPosition[PieceIDOne - 1, PieceIDTwo - 1];
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].PerceivedRank = 13;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].PieceID = CoordinatesToPieceID.__Global.CoordinatesToPieceID(PieceIDTwo, PieceIDOne);
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].SquareID = (byte)1;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].FirstMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].GuessMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].LastMove = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].MoveCount = 0;
                    globals.__Global.InprogressGame.GameSquareInfo[PieceIDOne, PieceIDTwo].PerceivedState = globals.PerceivedSet.PerceivedNone;
                }
            }
            fileStream.Dispose();

            FindAIFlag.__Global.FindAIFlag();

            globals.__Global.InprogressGame.CurrentMove = 1;
            for (; ; ) {
                if (globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX == 0) {
                    return;
                }
                else {
                    if (globals.__Global.GameSettings.ProbeMovedFirst == true) {
                        if (globals.__Global.InprogressGame.CurrentMove % 2 == 0) {
                            AIAPI.__Global.AISubmitOpponentMove(globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, globals.__Global.InprogressGame.GameSquareInfo[(int)globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, (int)globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX].ActualRank);
                        }
                        else {
                            BeforeMoveScanner.__Global.BeforeMoveScanner();
                            switch (globals.__Global.GameSettings.SkillLevelState) {
                            case globals.SkillLevelSet.SkillLevelIntermediate:
                            case globals.SkillLevelSet.SkillLevelExpert:
                                MakeGuesses.__Global.MakeGuesses();
                                break;
                            }
                            AIAPI.__Global.AISubmitAIMoveResult(globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, globals.__Global.InprogressGame.GameSquareInfo[(int)globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, (int)globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX].ActualRank);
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
                            AIAPI.__Global.AISubmitAIMoveResult(globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, globals.__Global.InprogressGame.GameSquareInfo[(int)globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, (int)globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX].ActualRank);
                        }
                        else {
                            AIAPI.__Global.AISubmitOpponentMove(globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToX, globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHToY, globals.__Global.InprogressGame.GameSquareInfo[(int)globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromY, (int)globals.__Global.InprogressGame.MoveHistory[globals.__Global.InprogressGame.CurrentMove - 1].MHFromX].ActualRank);
                        }
                    }
                    SaveGame.__Global.SaveGame(DebugFilesPath + (globals.__Global.InprogressGame.CurrentMove - 1).ToString() + ".bin");
                }
            }
        }
    }
}
