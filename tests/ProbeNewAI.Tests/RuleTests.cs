using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ProbeNewAI.Tests
{
    public class RuleTests
    {
        private static (byte, byte, byte, byte) AskAIMove(Host host)
        {
            byte FromX = 0, FromY = 0, ToX = 0, ToY = 0, PieceRank = 0;
            bool Resigns = false, WillAcceptDraw = false;
            host.Api.GetAIMove(ref FromX, ref FromY, ref ToX, ref ToY, ref PieceRank, ref Resigns, ref WillAcceptDraw);
            Assert.False(Resigns);
            return (FromX, FromY, ToX, ToY);
        }

        private static Host Resume(string Path, byte TwoSquaresRule)
        {
            var host = new Host(3);
            host.Api.ResumeGame(Path);
            host.Api.SetSkillLevel(0);
            host.Api.SetMoveTimeLimit(30);
            host.Api.SetTwoSquaresRule(TwoSquaresRule);
            return host;
        }

        [Fact]
        public void TheTwoSquaresRuleForbidsTheThirdMoveBetweenTwoSquares()
        {
            string setups = Path.Combine(AppContext.BaseDirectory, "SuperSetups.bin");
            var host = new Host(2);
            host.Api.SetSkillLevel(0);
            host.Api.SetMoveTimeLimit(5);
            host.Api.SetTwoSquaresRule(0);
            host.Api.SetMoreSquaresRule(false);
            host.Api.SetContinuousChaseRule(0);
            host.Api.SetPositionRepetitionRule(false);
            host.Api.DebugSetSuperSetupIndex(1);
            host.Api.SetAISetupType(2);
            host.Api.CreateAISetup();
            host.Api.BufferSuperSetup(setups, 3);
            host.PlaceBufferedArmy();
            host.Api.StartNewGame();
            host.Play(12);

            // The AI's own choice A -> B, back B -> A, while the opponent moves a far piece away and back
            var (AX, AY, BX, BY) = AskAIMove(host);
            Assert.Equal(3, host.Side(BX, BY));
            var far = host.LegalMoves(2).First(m => host.Side(m.ToX, m.ToY) == 3 && Math.Abs(m.FromX - AX) + Math.Abs(m.FromY - AY) > 4 && Math.Abs(m.ToX - AX) + Math.Abs(m.ToY - AY) > 4);
            host.Api.SubmitAIMoveResult(AX, AY, BX, BY, 0);
            host.Api.SubmitOpponentMove(far.FromX, far.FromY, far.ToX, far.ToY, host.Rank(far.FromX, far.FromY), false);
            host.Api.SubmitAIMoveResult(BX, BY, AX, AY, 0);
            host.Api.SubmitOpponentMove(far.ToX, far.ToY, far.FromX, far.FromY, host.Rank(far.ToX, far.ToY), false);
            string path = Path.Combine(Path.GetTempPath(), "probe-rule-" + Guid.NewGuid().ToString("N") + ".bin");
            host.Api.SaveGame(path);

            Assert.Equal((AX, AY, BX, BY), AskAIMove(Resume(path, 0)));
            var ruled = Resume(path, 1);
            var move = AskAIMove(ruled);
            File.Delete(path);
            Assert.NotEqual((AX, AY, BX, BY), move);
            Assert.True(ruled.IsLegal(1, move.Item1, move.Item2, move.Item3, move.Item4));
        }
    }
}
