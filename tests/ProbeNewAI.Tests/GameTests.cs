using ProbeNewAI;
using Xunit;

namespace ProbeNewAI.Tests
{
    public class GameTests
    {
        [Fact]
        public void WrongPasswordSetsNoGameUpAndTheGameStartsBehindTheCheck()
        {
            var api = new ClassProbeNewAIAPI();
            api.InitializeVariables();
            Assert.Equal(0, api.InitializeGame("not the password"));
            Assert.Equal(0, api.GetPieceSide(1, 5));

            AIAPI.__Global.AIInitializeGame();
            Assert.Equal(2, api.GetPieceSide(1, 1));
            Assert.Equal(3, api.GetPieceSide(1, 5));
            Assert.Equal(0, api.GetPieceSide(3, 5));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void AGamePlaysThroughTheApiAtEachSkillLevel(int SkillLevel)
        {
            var host = Host.NewGame(SkillLevel, SkillLevel + 1);
            int plies = host.Play(100);
            Assert.True(plies >= 100 || !host.FlagStands(1) || !host.FlagStands(2), $"game stopped after {plies} plies");
            Assert.Equal(1 + plies, host.Api.GetCurrentMove());
            double moveTime = -1, longest = -1;
            bool terminated = false;
            host.Api.GetMoveTimeData(ref moveTime, ref longest, ref terminated);
            Assert.True(moveTime >= 0 && longest >= moveTime);

            string board = host.Board();
            Assert.Equal(host.LastWillAcceptDraw ? 2 : 3, host.Api.SubmitOpponentMove(1, 4, 1, 5, 9, true));
            Assert.Equal(board, host.Board());
            Assert.Equal(1 + plies, host.Api.GetCurrentMove());
        }

        // An AI piece on X 1, Y 6 and an opponent piece on X 1, Y 5 with the case's ranks: the attacker's side attacks the other
        [Theory]
        [InlineData(1, 3, 5, false, true, 1, 3)]     // the stronger rank wins
        [InlineData(1, 5, 3, false, true, 2, 3)]     // the weaker attacker falls
        [InlineData(1, 4, 4, false, true, 3, 0)]     // equal ranks both fall
        [InlineData(1, 4, 4, true, true, 1, 4)]      // or the attacker wins where equal rank attacks win
        [InlineData(2, 10, 1, false, true, 2, 10)]   // the spy takes the marshal when it attacks
        [InlineData(1, 1, 10, false, true, 1, 1)]    // and falls to the marshal's attack
        [InlineData(2, 8, 12, false, true, 2, 8)]    // only a miner takes a bomb
        [InlineData(2, 3, 12, false, true, 1, 12)]   // the bomb stays where bombs persist
        [InlineData(2, 3, 12, false, false, 3, 0)]   // and goes with its attacker where they don't
        [InlineData(1, 9, 11, false, true, 1, 9)]    // taking the flag
        public void AttacksFollowTheRulesTheSettingsName(int AttackerSide, int AttackerRank, int DefenderRank, bool EqualRankAttacksWin, bool BombsPersist, int Side, int Rank)
        {
            var host = new Host(1);
            host.Api.SetEqualRankAttacksWin(EqualRankAttacksWin);
            host.Api.SetBombsPersist(BombsPersist);
            host.Api.SetAISetupType(0);
            host.Api.CreateAISetup();
            host.PlaceOpponentArmy();
            host.Api.SetPieceRank(1, 7, 9);
            host.Api.SetPieceRank(1, 4, 9);
            host.Api.StartNewGame();
            host.Api.SubmitAIMoveResult(1, 7, 1, 6, 0);
            host.Api.SubmitOpponentMove(1, 4, 1, 5, 9, false);
            byte from = (byte)(AttackerSide == 1 ? 6 : 5), to = (byte)(AttackerSide == 1 ? 5 : 6);
            host.Api.SetPieceRank(1, from, (byte)AttackerRank);
            host.Api.SetPieceRank(1, to, (byte)DefenderRank);
            if (AttackerSide == 1) host.Api.SubmitAIMoveResult(1, from, 1, to, (byte)DefenderRank);
            else host.Api.SubmitOpponentMove(1, from, 1, to, (byte)AttackerRank, false);

            Assert.Equal(3, host.Api.GetPieceSide(1, from));
            Assert.Equal((Side, Rank), (host.Api.GetPieceSide(1, to), host.Api.GetPieceRank(1, to)));
        }
    }
}
