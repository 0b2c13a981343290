/*
 * Saves a game mid-way and checks that a fresh engine restores its board, current move, first
 * mover and the two changed settings, then plays on. A game log is replayed into another fresh
 * engine, which also writes one saved game per ply that resumes at the matching move.
 */
using System;
using System.IO;
using Xunit;

namespace ProbeNewAI.Tests
{
    public class SaveTests
    {
        private static string TempPath(string Name) => Path.Combine(Path.GetTempPath(), "probe-" + Guid.NewGuid().ToString("N") + "-" + Name);

        [Fact]
        public void ASavedGameResumesInAFreshEngine()
        {
            var host = Host.NewGame(0, 7);
            host.Api.SetBombsPersist(false);
            // The host's own outcome check has to match the engine, or its assertions fail on bomb
            // attacks.
            host.BombsPersist = false;
            host.Api.SetTwoSquaresRule(1);
            host.Play(12);
            string board = host.Board();
            int move = host.Api.GetCurrentMove();
            string path = TempPath("game.bin");
            host.Api.SaveGame(path);

            var resumed = new Host(8);
            resumed.Api.ResumeGame(path);
            File.Delete(path);
            Assert.Equal(board, resumed.Board());
            Assert.Equal(move, resumed.Api.GetCurrentMove());
            bool firstMover = false;
            resumed.Api.GetFirstMover(ref firstMover);
            Assert.True(firstMover);
            Assert.Equal(globals.BombsPersistSet.BombsPersistDisabled, globals.__Global.GameSettings.BombsPersistState);
            Assert.Equal(globals.TwoSquaresSet.TwoSquaresThreeMoves, globals.__Global.GameSettings.TwoSquaresState);
            Assert.True(resumed.PlayAIMove());
        }

        [Fact]
        public void AGameLogReplaysMoveByMove()
        {
            var host = Host.NewGame(0, 9);
            int plies = host.Play(10);
            string board = host.Board();
            string log = TempPath("log");
            string debugFiles = TempPath("move");
            host.Api.SaveGameLog(log + ".bin");

            var replay = new Host(10);
            // The log path is passed without the .bin that SaveGameLog was given, and a file named
            // debugFiles + N + .bin is read back below for each ply N.
            replay.Api.ProcessGameLog(log, debugFiles);
            Assert.Equal(board, replay.Board());
            Assert.Equal(plies + 1, replay.Api.GetCurrentMove());

            for (int N = 1; N <= plies; N++)
            {
                var saved = new Host(11);
                saved.Api.ResumeGame(debugFiles + N + ".bin");
                // The file for ply N resumes at move N + 1; the last one, N = plies, holds the
                // final board.
                Assert.Equal(N + 1, saved.Api.GetCurrentMove());
                if (N == plies) Assert.Equal(board, saved.Board());
                File.Delete(debugFiles + N + ".bin");
            }
            File.Delete(log + ".bin");
        }
    }
}
