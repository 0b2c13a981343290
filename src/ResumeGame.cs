/*
 * Restores a game from a binary file. It first resets state through InitializeNewGame, then
 * overwrites the global settings, the in-progress game fields, the move history, the original
 * position grid and the per-square records in one fixed sequence. The read order and widths must
 * match SaveGame field for field, because the stream carries no tags or lengths. As read here, a
 * complete file is 8336 bytes: 13 for settings, 23 for game fields, 6000 for history, 100 for the
 * original position and 2200 for squares.
 */
using System.IO;
using globals;
using static globals.__Global;

namespace ResumeGame {
  public static class __Global {
    public static void ResumeGame(string FilePath) {
      int miMoveHistoryIndex;
      byte mby, mbx;

      // Resetting comes first so that any state not stored in the file starts from new-game
      // values. Fields are assigned as they are read, so a file that ends early throws
      // EndOfStreamException after some globals have already been overwritten.
      InitializeNewGame.__Global.InitializeNewGame();

      using System.IO.BinaryReader mBinaryReader = new BinaryReader(
        System.IO.File.OpenRead(FilePath)
        );

      // The flag is stored as a single byte, and any non-zero byte reads as true.
      GameSettings.ProbeMovedFirst = mBinaryReader.ReadBoolean();
      // Each setting is one byte cast to its enum with no range check, so any stored value is
      // accepted.
      GameSettings.SkillLevelState = (SkillLevelSet)mBinaryReader.ReadByte();
      GameSettings.AIMoveTimeLimit = mBinaryReader.ReadByte();
      GameSettings.AggressionLevel = mBinaryReader.ReadByte();
      GameSettings.EqualRankAttacksWinState = (EqualRankAttacksWinSet)mBinaryReader.ReadByte();
      GameSettings.BombsPersistState = (BombsPersistSet)mBinaryReader.ReadByte();
      GameSettings.ContinuousChaseState = (ContinuousChaseSet)mBinaryReader.ReadByte();
      GameSettings.MoreSquaresState = (MoreSquaresSet)mBinaryReader.ReadByte();
      GameSettings.ScoutRangeAttacksState = (ScoutRangeAttacksSet)mBinaryReader.ReadByte();
      GameSettings.PositionRepetitionState = (PositionRepetitionSet)mBinaryReader.ReadByte();
      GameSettings.AISetupState = (SetupSet)mBinaryReader.ReadByte();
      GameSettings.OpponentSetupState = (SetupSet)mBinaryReader.ReadByte();
      GameSettings.TwoSquaresState = (TwoSquaresSet)mBinaryReader.ReadByte();

      InprogressGame.LastSearchWasTerminated = mBinaryReader.ReadBoolean();
      InprogressGame.AIFlagX = mBinaryReader.ReadByte();
      InprogressGame.AIFlagY = mBinaryReader.ReadByte();
      InprogressGame.CurrentMove = mBinaryReader.ReadInt32();
      InprogressGame.LastMoveTimeSeconds = mBinaryReader.ReadDouble();
      InprogressGame.LongestMoveTimeSeconds = mBinaryReader.ReadDouble();

      // All 1000 history slots are read at six bytes each, used or not, so unused slots must still
      // be present in the file.
      for (miMoveHistoryIndex = 1; miMoveHistoryIndex <= 1000; ++miMoveHistoryIndex) {
        InprogressGame.MoveHistory[miMoveHistoryIndex - 1].MHFromPieceID = mBinaryReader.ReadByte();
        InprogressGame.MoveHistory[miMoveHistoryIndex - 1].MHFromX = mBinaryReader.ReadByte();
        InprogressGame.MoveHistory[miMoveHistoryIndex - 1].MHFromY = mBinaryReader.ReadByte();
        InprogressGame.MoveHistory[miMoveHistoryIndex - 1].MHToPieceID = mBinaryReader.ReadByte();
        InprogressGame.MoveHistory[miMoveHistoryIndex - 1].MHToX = mBinaryReader.ReadByte();
        InprogressGame.MoveHistory[miMoveHistoryIndex - 1].MHToY = mBinaryReader.ReadByte();
      }

      for (mby = 1; mby <= 10; ++mby) {
        for (mbx = 1; mbx <= 10; ++mbx) {
          InprogressGame.OriginalPosition[mby - 1, mbx - 1] = mBinaryReader.ReadByte();
        }
      }

      for (mby = 1; mby <= 10; ++mby) {
        for (mbx = 1; mbx <= 10; ++mbx) {
          // GameSquareInfo is indexed with the 1-based coordinates directly, unlike
          // OriginalPosition above. Each square takes 22 bytes: a flag, four bytes, four 32-bit
          // integers and the perceived state.
          InprogressGame.GameSquareInfo[mby, mbx].CapturedBomb = mBinaryReader.ReadBoolean();
          InprogressGame.GameSquareInfo[mby, mbx].ActualRank = mBinaryReader.ReadByte();
          InprogressGame.GameSquareInfo[mby, mbx].PerceivedRank = mBinaryReader.ReadByte();
          InprogressGame.GameSquareInfo[mby, mbx].PieceID = mBinaryReader.ReadByte();
          InprogressGame.GameSquareInfo[mby, mbx].SquareID = mBinaryReader.ReadByte();
          InprogressGame.GameSquareInfo[mby, mbx].FirstMove = mBinaryReader.ReadInt32();
          InprogressGame.GameSquareInfo[mby, mbx].GuessMove = mBinaryReader.ReadInt32();
          InprogressGame.GameSquareInfo[mby, mbx].LastMove = mBinaryReader.ReadInt32();
          InprogressGame.GameSquareInfo[mby, mbx].MoveCount = mBinaryReader.ReadInt32();
          InprogressGame.GameSquareInfo[mby, mbx].PerceivedState = (PerceivedSet)mBinaryReader.ReadByte();
        }
      }
    }
  }
}
