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
        }
    }
}
