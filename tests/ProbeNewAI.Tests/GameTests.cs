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

        [Fact]
        public void EqualRankAttacksWinMakeAttacksOnUnknownPiecesWorthMore()
        {
            var values = new int[2];
            foreach (bool EqualRankAttacksWin in new[] { false, true })
            {
                var host = new Host(5);
                host.Api.SetSkillLevel(0);
                host.Api.SetEqualRankAttacksWin(EqualRankAttacksWin);
                host.CreateRandomAIArmy();
                host.PlaceOpponentArmy();
                host.Api.StartNewGame();
                host.AskAIMove();
                values[EqualRankAttacksWin ? 1 : 0] = globals.__Global.ScannerResults.DefenderUUAttackedValue[3, 1, 4, 1];   // an AI rank 4 on X 5, Y 2
            }
            Assert.True(values[1] > values[0], $"{values[1]} <= {values[0]}");
        }

        // An opponent army of bombs but for its flag on X 1, Y 1, a scout on X 1, Y 4 and a rank 5 on X 10, Y 4
        [Fact]
        public void AKnownPieceKeepsItsRankWhenOneUnknownMobileRankIsLeft()
        {
            var host = new Host(1);
            host.Api.SetSkillLevel(0);
            host.CreateRandomAIArmy();
            for (byte Y = 1; Y <= 4; Y++)
                for (byte X = 1; X <= 10; X++)
                    host.Api.SetPieceRank(X, Y, 12);
            host.Api.SetPieceRank(1, 1, 11);
            host.Api.SetPieceRank(1, 4, 9);
            host.Api.SetPieceRank(10, 4, 5);
            host.Api.SetFirstMover(false);
            host.Api.StartNewGame();
            host.Submit(2, 1, 4, 1, 6);   // the scout's range move makes it known
            host.AskAIMove();
            Assert.Equal(9, host.Rank(1, 6));
            Assert.Equal(globals.PerceivedSet.PerceivedKnown, globals.__Global.InprogressGame.GameSquareInfo[6, 1].PerceivedState);
        }

        [Fact]
        public void AGuessOlderThanThirtyMovesIsDiscardedAnywhereOnTheBoard()
        {
            var host = new Host(1);
            host.Api.SetSkillLevel(0);
            host.CreateRandomAIArmy();
            host.PlaceOpponentArmy();
            host.Api.SetPieceRank(1, 7, 9);
            host.Api.SetPieceRank(1, 4, 9);
            host.Api.StartNewGame();
            host.Submit(1, 1, 7, 1, 6);
            host.Submit(2, 1, 4, 1, 5);
            for (byte i = 0; i < 16; i++)
            {
                host.Submit(1, (byte)(1 + i % 2), 6, (byte)(2 - i % 2), 6);
                host.Submit(2, (byte)(1 + i % 2), 5, (byte)(2 - i % 2), 5);
            }
            var square = globals.__Global.InprogressGame.GameSquareInfo[5, 1];
            square.PerceivedRank = 5;   // guessed a protector at move 1
            square.PerceivedState = globals.PerceivedSet.PerceivedProtector;
            square.GuessMove = 1;
            host.AskAIMove();
            Assert.NotEqual(globals.PerceivedSet.PerceivedProtector, square.PerceivedState);
        }

        [Fact]
        public void EachBeforeMoveScanMarksFlagProtectorsAfresh()
        {
            var host = Host.NewGame(0);
            var square = globals.__Global.ScannerResults.ShieldingSquare[4, 0];   // X 1, Y 5: empty, so it shields nothing
            square.LikelyFlagProtector = true;   // as an earlier scan left it
            host.AskAIMove();
            Assert.False(square.LikelyFlagProtector);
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
            host.CreateRandomAIArmy();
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
