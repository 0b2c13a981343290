using System;
using System.Collections.Generic;
using ProbeNewAI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProbeNewAI.Tests
{
    // The host's part, as a game program plays it through the API (behind the password check)
    public class Host
    {
        public readonly ClassProbeNewAIAPI Api = new ClassProbeNewAIAPI();
        public readonly Random Rnd;

        public Host(int Seed = 1)
        {
            Rnd = new Random(Seed);
            // The engine keeps its random source and game state in shared statics. Reseeding both
            // here makes a run repeatable, and it is why the assembly turns test parallelization
            // off.
            globals.__Global.Rnd = new Random(Seed);
            Api.InitializeVariables();
            AIAPI.__Global.AIInitializeGame();
        }

        /// <summary>
        /// The AI moves first, which Play relies on when it gives the even plies to the AI.
        /// </summary>
        public static Host NewGame(int SkillLevel, int Seed = 1)
        {
            var host = new Host(Seed);
            host.Api.SetFirstMover(true);
            host.Api.SetSkillLevel(SkillLevel);
            host.Api.SetMoveTimeLimit(1);
            host.Api.SetAggressionLevel(1);
            host.CreateRandomAIArmy();
            host.PlaceOpponentArmy();
            host.Api.StartNewGame();
            return host;
        }

        public void CreateRandomAIArmy()
        {
            Api.SetAISetupType(0);
            Api.CreateAISetup();
        }

        public void PlaceOpponentArmy()
        {
            Api.BufferRandomSetup();
            PlaceBufferedArmy();
        }

        // The buffered setup as the opponent's army on rows 1-4
        public void PlaceBufferedArmy()
        {
            // The opponent's army fills rows 1-4. The AI's army fills rows 7-10.
            for (byte Y = 1; Y <= 4; Y++)
            {
                for (byte X = 1; X <= 10; X++)
                {
                    Api.SetPieceRank(X, Y, Api.ReturnBufferedSetupPiece(X, Y));
                }
            }
        }

        /// <summary>
        /// Side 1 is the AI, 2 the opponent, 3 an empty square. Off the board this gives 0, which
        /// ends a line in LegalMoves as the edge does.
        /// </summary>
        public byte Side(int X, int Y) => X < 1 || X > 10 || Y < 1 || Y > 10 ? (byte)0 : Api.GetPieceSide((byte)X, (byte)Y);
        public byte Rank(int X, int Y) => Api.GetPieceRank((byte)X, (byte)Y);

        // Every legal move of one side: a piece of rank 1-10 one square, a scout along a free line
        public List<(byte FromX, byte FromY, byte ToX, byte ToY)> LegalMoves(byte MoverSide)
        {
            var moves = new List<(byte, byte, byte, byte)>();
            int[,] steps = { { 0, 1 }, { 1, 0 }, { -1, 0 }, { 0, -1 } };
            for (int Y = 1; Y <= 10; Y++)
            {
                for (int X = 1; X <= 10; X++)
                {
                    // Flags (11), bombs (12) and rank 0 never move.
                    if (Side(X, Y) != MoverSide || Rank(X, Y) < 1 || Rank(X, Y) > 10) continue;
                    for (int d = 0; d < 4; d++)
                    {
                        int TX = X, TY = Y;
                        while (true)
                        {
                            TX += steps[d, 0];
                            TY += steps[d, 1];
                            byte target = Side(TX, TY);
                            if (target == 0 || target == MoverSide) break;
                            moves.Add(((byte)X, (byte)Y, (byte)TX, (byte)TY));
                            // Only a scout (9) goes on, and only past empty squares. An attack
                            // ends its line. A scout at 1,1 with 1,2 and 1,3 empty and an enemy on
                            // 1,4 gets 1,2, 1,3 and 1,4.
                            if (target != 3 || Rank(X, Y) != 9) break;
                        }
                    }
                }
            }
            return moves;
        }

        public bool EqualRankAttacksWin;
        public bool BombsPersist = true;
        public bool LastWillAcceptDraw;

        // The board after an attack as the rules name it: (side, rank) on the target square; the mover's square empties
        public (byte, byte) Outcome(byte AttackerSide, byte AttackerRank, byte DefenderSide, byte DefenderRank)
        {
            if (DefenderSide == 3) return (AttackerSide, AttackerRank);
            // The ternary binds looser than ||, so its else part is the whole || chain. The lower
            // rank wins, the spy (10) takes the marshal (1) when it attacks, only a miner (8)
            // takes a bomb, and a flag always falls. Example: 3 on 5 wins.
            bool wins = DefenderRank == 11 || (DefenderRank == 12 ? AttackerRank == 8 : AttackerRank < DefenderRank
                || (DefenderRank == 1 && AttackerRank == 10) || (AttackerRank == DefenderRank && EqualRankAttacksWin));
            // Only a loss reaches this, since wins is checked first. A miner on a bomb is
            // therefore never a double fall, while any other piece on a non-persisting bomb clears
            // both squares.
            bool bothFall = (AttackerRank == DefenderRank && !EqualRankAttacksWin) || (DefenderRank == 12 && !BombsPersist);
            return wins ? (AttackerSide, AttackerRank) : bothFall ? ((byte)3, (byte)0) : (DefenderSide, DefenderRank);
        }

        // Submits a move and checks the board after it against the rules
        public void Submit(byte MoverSide, byte FromX, byte FromY, byte ToX, byte ToY)
        {
            // Taken before submitting, because the move changes these squares.
            var expected = Outcome(MoverSide, Rank(FromX, FromY), Side(ToX, ToY), Rank(ToX, ToY));
            // The AI's move reports the defender's rank only for an opponent piece, and 0 for an
            // empty square.
            if (MoverSide == 1) Api.SubmitAIMoveResult(FromX, FromY, ToX, ToY, Side(ToX, ToY) == 2 ? Rank(ToX, ToY) : (byte)0);
            else Api.SubmitOpponentMove(FromX, FromY, ToX, ToY, Rank(FromX, FromY), false);
            // Whatever the result, the mover always leaves its square.
            Assert.Equal(3, Side(FromX, FromY));
            Assert.Equal(expected, (Side(ToX, ToY), Rank(ToX, ToY)));
        }

        public bool IsLegal(byte MoverSide, byte FromX, byte FromY, byte ToX, byte ToY) => LegalMoves(MoverSide).Contains((FromX, FromY, ToX, ToY));

        // Every square's side and rank
        public string Board()
        {
            var text = new System.Text.StringBuilder();
            for (int Y = 1; Y <= 10; Y++)
                for (int X = 1; X <= 10; X++)
                    text.Append(Side(X, Y)).Append(':').Append(Rank(X, Y)).Append(' ');
            return text.ToString();
        }

        public bool FlagStands(byte FlagSide)
        {
            for (int Y = 1; Y <= 10; Y++)
                for (int X = 1; X <= 10; X++)
                    if (Side(X, Y) == FlagSide && Rank(X, Y) == 11) return true;
            return false;
        }

        // The AI's move as it answers it, not submitted
        public (byte, byte, byte, byte) AskAIMove()
        {
            byte FromX = 0, FromY = 0, ToX = 0, ToY = 0, PieceRank = 0;
            bool Resigns = false, WillAcceptDraw = false;
            Api.GetAIMove(ref FromX, ref FromY, ref ToX, ref ToY, ref PieceRank, ref Resigns, ref WillAcceptDraw);
            Assert.False(Resigns);
            return (FromX, FromY, ToX, ToY);
        }

        // The AI's move, checked legal and submitted with the rank on the target square; false when the AI resigns
        public bool PlayAIMove()
        {
            byte FromX = 0, FromY = 0, ToX = 0, ToY = 0, PieceRank = 0;
            bool Resigns = false, WillAcceptDraw = false;
            Api.GetAIMove(ref FromX, ref FromY, ref ToX, ref ToY, ref PieceRank, ref Resigns, ref WillAcceptDraw);
            if (Resigns)
            {
                // Resigning counts as fair only with no legal move, or within 6 moves of move 1000
                // (from move 994 on).
                Assert.True(LegalMoves(1).Count == 0 || Api.GetCurrentMove() + 6 >= 1000, "the AI resigned with a move left");
                return false;
            }
            Assert.True(IsLegal(1, FromX, FromY, ToX, ToY), $"illegal AI move {FromX},{FromY} -> {ToX},{ToY}");
            // The reported rank must be the piece on the from square.
            Assert.Equal(Rank(FromX, FromY), PieceRank);
            LastWillAcceptDraw = WillAcceptDraw;
            Submit(1, FromX, FromY, ToX, ToY);
            return true;
        }

        // A random legal move of the opponent; false when it has none
        public bool PlayOpponentMove()
        {
            var moves = LegalMoves(2);
            if (moves.Count == 0) return false;
            // Rnd comes from the Host seed, so the opponent's choices repeat from run to run.
            var (FromX, FromY, ToX, ToY) = moves[Rnd.Next(moves.Count)];
            Submit(2, FromX, FromY, ToX, ToY);
            return true;
        }

        // Plays AI and opponent turns until a flag falls, a side cannot move, or the plies are played
        public int Play(int Plies)
        {
            int played = 0;
            while (played < Plies && FlagStands(1) && FlagStands(2))
            {
                // A failed ply is not counted, so the result is the number of plies actually
                // played.
                if (played % 2 == 0 ? !PlayAIMove() : !PlayOpponentMove()) break;
                played++;
            }
            return played;
        }
    }
}
