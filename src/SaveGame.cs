/*
 * Writes the global settings, the in-progress game fields, all 1000 move-history slots, the 10 by
 * 10 original position and the per-square records to a binary file, in exactly the order
 * ResumeGame reads them back. Any field added, removed or reordered here must change at the same
 * spot in ResumeGame, since the file has no tags or version marker.
 */
using System.IO;
using globals;
using static globals.__Global;

namespace SaveGame {
  public static class __Global {
    public static void SaveGame(string FilePath) {
      int SaveGameIndex;
      byte mby, mbx;
      System.IO.BinaryWriter mBinaryWriter;

      // File.Create replaces any existing file at the path, so an earlier save there is lost as
      // soon as writing starts.
      mBinaryWriter = new BinaryWriter(File.Create(FilePath));

      // Written as byte 1 or 0, so it fills the single byte that ResumeGame reads back with
      // ReadBoolean.
      mBinaryWriter.Write((byte)(GameSettings.ProbeMovedFirst ? 1 : 0));
      // Enum settings are cast to byte, matching the one byte ResumeGame reads for each.
      mBinaryWriter.Write((byte)GameSettings.SkillLevelState);
      mBinaryWriter.Write(GameSettings.AIMoveTimeLimit);
      mBinaryWriter.Write(GameSettings.AggressionLevel);
      mBinaryWriter.Write((byte)GameSettings.EqualRankAttacksWinState);
      mBinaryWriter.Write((byte)GameSettings.BombsPersistState);
      mBinaryWriter.Write((byte)GameSettings.ContinuousChaseState);
      mBinaryWriter.Write((byte)GameSettings.MoreSquaresState);
      mBinaryWriter.Write((byte)GameSettings.ScoutRangeAttacksState);
      mBinaryWriter.Write((byte)GameSettings.PositionRepetitionState);
      mBinaryWriter.Write((byte)GameSettings.AISetupState);
      mBinaryWriter.Write((byte)GameSettings.OpponentSetupState);
      mBinaryWriter.Write((byte)GameSettings.TwoSquaresState);

      mBinaryWriter.Write(InprogressGame.LastSearchWasTerminated);
      mBinaryWriter.Write(InprogressGame.AIFlagX);
      mBinaryWriter.Write(InprogressGame.AIFlagY);
      mBinaryWriter.Write(InprogressGame.CurrentMove);
      mBinaryWriter.Write(InprogressGame.LastMoveTimeSeconds);
      mBinaryWriter.Write(InprogressGame.LongestMoveTimeSeconds);

      // All 1000 slots are written whatever number of moves was played, which keeps the history
      // block a fixed size.
      for (SaveGameIndex = 1; SaveGameIndex <= 1000; ++SaveGameIndex) {
        mBinaryWriter.Write(InprogressGame.MoveHistory[SaveGameIndex - 1].MHFromPieceID);
        mBinaryWriter.Write(InprogressGame.MoveHistory[SaveGameIndex - 1].MHFromX);
        mBinaryWriter.Write(InprogressGame.MoveHistory[SaveGameIndex - 1].MHFromY);
        mBinaryWriter.Write(InprogressGame.MoveHistory[SaveGameIndex - 1].MHToPieceID);
        mBinaryWriter.Write(InprogressGame.MoveHistory[SaveGameIndex - 1].MHToX);
        mBinaryWriter.Write(InprogressGame.MoveHistory[SaveGameIndex - 1].MHToY);
      }

      for (mby = 1; mby <= 10; ++mby) {
        for (mbx = 1; mbx <= 10; ++mbx) {
          mBinaryWriter.Write(InprogressGame.OriginalPosition[mby - 1, mbx - 1]);
        }
      }

      for (mby = 1; mby <= 10; ++mby) {
        for (mbx = 1; mbx <= 10; ++mbx) {
          // Squares use 1-based indices into GameSquareInfo, while OriginalPosition above uses
          // 0-based ones; both the writer and the reader keep this.
          mBinaryWriter.Write(InprogressGame.GameSquareInfo[mby, mbx].CapturedBomb);
          mBinaryWriter.Write(InprogressGame.GameSquareInfo[mby, mbx].ActualRank);
          mBinaryWriter.Write(InprogressGame.GameSquareInfo[mby, mbx].PerceivedRank);
          mBinaryWriter.Write(InprogressGame.GameSquareInfo[mby, mbx].PieceID);
          mBinaryWriter.Write(InprogressGame.GameSquareInfo[mby, mbx].SquareID);
          mBinaryWriter.Write(InprogressGame.GameSquareInfo[mby, mbx].FirstMove);
          mBinaryWriter.Write(InprogressGame.GameSquareInfo[mby, mbx].GuessMove);
          mBinaryWriter.Write(InprogressGame.GameSquareInfo[mby, mbx].LastMove);
          mBinaryWriter.Write(InprogressGame.GameSquareInfo[mby, mbx].MoveCount);
          mBinaryWriter.Write((byte)InprogressGame.GameSquareInfo[mby, mbx].PerceivedState);
        }
      }

      // Disposing flushes the buffered data and closes the file; until then the file is
      // incomplete.
      mBinaryWriter.Dispose();

    }
  }
}
