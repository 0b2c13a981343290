/*
 * Checks two repetition rules on games played through the test host. A move between two squares is
 * refused the third time only when a resumed game sets the two-squares rule, and after a
 * broken-off chase the AI still rates moves beside the scout. Resume reloads a saved file into a
 * fresh engine, and RulesOff starts a beginner's game with the rules off.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ProbeNewAI.Tests
{
    public class RuleTests
    {
        private static Host Resume(string Path, byte TwoSquaresRule)
        {
            var host = new Host(3);
            host.Api.ResumeGame(Path);
            host.Api.SetSkillLevel(0);
            host.Api.SetMoveTimeLimit(30);
            // The settings follow ResumeGame. The test's two resumes of one file differ only in
            // this value, so any change in the AI's move comes from it.
            host.Api.SetTwoSquaresRule(TwoSquaresRule);
            return host;
        }

        // A beginner's game with the move repetition and chase rules off, but the resumed chase rule
        private static Host RulesOff(int Seed, int MoveTimeLimit)
        {
            var host = new Host(Seed);
            host.Api.SetSkillLevel(0);
            host.Api.SetMoveTimeLimit(MoveTimeLimit);
            host.Api.SetTwoSquaresRule(0);
            host.Api.SetMoreSquaresRule(false);
            host.Api.SetContinuousChaseRule(0);
            host.Api.SetPositionRepetitionRule(false);
            return host;
        }

        [Fact]
        public void TheTwoSquaresRuleForbidsTheThirdMoveBetweenTwoSquares()
        {
            string setups = Path.Combine(AppContext.BaseDirectory, "SuperSetups.bin");
            var host = RulesOff(2, 5);
            host.Api.DebugSetSuperSetupIndex(1);
            host.Api.SetAISetupType(2);
            host.Api.CreateAISetup();
            host.Api.BufferSuperSetup(setups, 3);
            host.PlaceBufferedArmy();
            host.Api.StartNewGame();
            host.Play(12);

            // The AI's own choice A -> B, back B -> A, while the opponent moves a far piece away and back
            var (AX, AY, BX, BY) = host.AskAIMove();
            // Side 3 is an empty square, so A -> B is a plain move, not an attack.
            Assert.Equal(3, host.Side(BX, BY));
            // Both ends of the far move lie more than 4 squares from A, counted across plus down.
            // From X 9, Y 2 with A on X 4, Y 7 is 5 + 5 = 10 away. First throws if no such move
            // exists.
            var far = host.LegalMoves(2).First(m => host.Side(m.ToX, m.ToY) == 3 && Math.Abs(m.FromX - AX) + Math.Abs(m.FromY - AY) > 4 && Math.Abs(m.ToX - AX) + Math.Abs(m.ToY - AY) > 4);
            host.Api.SubmitAIMoveResult(AX, AY, BX, BY, 0);
            host.Api.SubmitOpponentMove(far.FromX, far.FromY, far.ToX, far.ToY, host.Rank(far.FromX, far.FromY), false);
            host.Api.SubmitAIMoveResult(BX, BY, AX, AY, 0);
            host.Api.SubmitOpponentMove(far.ToX, far.ToY, far.FromX, far.FromY, host.Rank(far.ToX, far.ToY), false);
            string path = Path.Combine(Path.GetTempPath(), "probe-rule-" + Guid.NewGuid().ToString("N") + ".bin");
            host.Api.SaveGame(path);

            // With the rule on, A -> B would be the third move between A and B, so a different
            // legal move must come.
            Assert.Equal((AX, AY, BX, BY), Resume(path, 0).AskAIMove());
            var ruled = Resume(path, 1);
            var move = ruled.AskAIMove();
            File.Delete(path);
            Assert.NotEqual((AX, AY, BX, BY), move);
            Assert.True(ruled.IsLegal(1, move.Item1, move.Item2, move.Item3, move.Item4));
        }

        // Armies of bombs around their flags; the AI's spy chases the opponent's scout (known from its range move)
        // three times on X 5-6, Y 5-6, breaks off for a move and may then come back beside it
        [Fact]
        public void AResumedChaseMayGoBesideTheScoutItChased()
        {
            var host = RulesOff(4, 30);
            host.CreateRandomAIArmy();
            host.Api.BufferRandomSetup();
            host.PlaceBufferedArmy();
            // Every non-flag piece on rows 1-4 and 7-10 becomes a bomb, so the four pieces set
            // next are left to move in rows 5 and 6.
            for (byte Y = 1; Y <= 10; Y++)
                for (byte X = 1; X <= 10; X++)
                    if ((Y <= 4 || Y >= 7) && host.Rank(X, Y) != 11) host.Api.SetPieceRank(X, Y, 12);
            host.Api.SetPieceRank(5, 7, 10);
            host.Api.SetPieceRank(1, 7, 7);
            host.Api.SetPieceRank(6, 4, 9);
            host.Api.SetPieceRank(1, 4, 7);
            host.Api.StartNewGame();
            host.Submit(1, 1, 7, 1, 6);
            // The scout's two-square move from Y 4 to Y 6 makes it known.
            host.Submit(2, 6, 4, 6, 6);
            host.Submit(1, 5, 7, 5, 6);
            host.Submit(2, 6, 6, 6, 5);
            host.Submit(1, 5, 6, 6, 6);
            host.Submit(2, 6, 5, 5, 5);
            host.Submit(1, 6, 6, 5, 6);
            host.Submit(2, 5, 5, 6, 5);
            host.Submit(1, 1, 6, 1, 7);
            host.Submit(2, 1, 4, 1, 5);

            string folder = Path.Combine(Path.GetTempPath(), "probe-chase-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The path is set around this one AskAIMove only, so the file holds this move's block
            // alone.
            host.Api.DebugSetFilesPath(folder);
            host.AskAIMove();
            host.Api.DebugSetFilesPath(null);
            string text = File.ReadAllText(Path.Combine(folder, "ProbeDebug.txt"));
            Directory.Delete(folder, true);
            // Both lines move the rank 10 from X 5, Y 6 onto a square beside the scout on X 6, Y
            // 5.
            Assert.Contains(": 5,6 -> 6,6 rank 10", text);
            Assert.Contains(": 5,6 -> 5,5 rank 10", text);
        }
    }
}
