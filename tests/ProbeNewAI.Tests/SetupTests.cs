/*
 * Exercises the host's setup API: random, generated and file-based setups are read back from the
 * setup buffer or from the AI's placed pieces into a 4×10 grid, then checked for a full army, flag
 * and spy placement, deduction counts and agreement with file records. Buffered and AISetup both
 * put the back row in row 0, so their grids compare directly with each other and with FileRecord.
 * Each test builds its own Host, and buffered reads only make sense after the Buffer call that
 * fills the buffer.
 */
using System;
using System.IO;
using Xunit;

namespace ProbeNewAI.Tests
{
    public class SetupTests
    {
        // The army that InitializeNewGame's PieceSet holds, by rank 1-12
        private static readonly int[] Army = { 1, 1, 2, 3, 4, 4, 4, 5, 8, 1, 1, 6 };

        /// <summary>
        /// Resolved against the test output directory, so the file must be copied there. Each
        /// record is 40 bytes.
        /// </summary>
        private static readonly string SetupsFile = Path.Combine(AppContext.BaseDirectory, "SuperSetups.bin");

        // Setup squares [y - 1, x - 1], y 1 the back row
        private static byte[,] Buffered(Host host)
        {
            var setup = new byte[4, 10];
            for (byte Y = 1; Y <= 4; Y++)
                for (byte X = 1; X <= 10; X++)
                    setup[Y - 1, X - 1] = host.Api.ReturnBufferedSetupPiece(X, Y);
            return setup;
        }

        private static byte[,] AISetup(Host host)
        {
            var setup = new byte[4, 10];
            for (int Y = 7; Y <= 10; Y++)
                for (int X = 1; X <= 10; X++)
                {
                    int piece = 0;
                    host.Api.GetAISetupPiece(X, Y, ref piece);
                    // Every square in rows 7 to 10 must belong to side 1, so a gap or stray piece
                    // fails here.
                    Assert.Equal(1, host.Side(X, Y));
                    // Y 10 lands in row 0 and Y 7 in row 3, matching the back-row-first layout of
                    // Buffered.
                    setup[10 - Y, X - 1] = (byte)piece;
                }
            // The flag coordinates stored in InprogressGame must point at a rank 11 piece.
            Assert.Equal(11, host.Rank(globals.__Global.InprogressGame.AIFlagX, globals.__Global.InprogressGame.AIFlagY));
            return setup;
        }

        private static void AssertFullArmy(byte[,] setup)
        {
            var count = new int[13];
            // A rank above 12 throws IndexOutOfRangeException rather than failing an assertion.
            foreach (byte rank in setup) count[rank]++;
            Assert.Equal(0, count[0]);
            // The slice drops index 0 (empty squares). The army's counts sum to 40, exactly
            // filling the grid.
            Assert.Equal(Army, count[1..]);
        }

        // The flag's neighbours within the setup: true when every one is a bomb
        private static bool FlagShielded(byte[,] setup)
        {
            // Only the first rank 11 found is judged, and a missing neighbour at the grid's edge
            // counts as shielded. A flag at [0,4] needs bombs at [1,4], [0,3] and [0,5].
            for (int Y = 0; Y < 4; Y++)
                for (int X = 0; X < 10; X++)
                    if (setup[Y, X] == 11)
                        return (Y == 3 || setup[Y + 1, X] == 12) && (Y == 0 || setup[Y - 1, X] == 12)
                            && (X == 0 || setup[Y, X - 1] == 12) && (X == 9 || setup[Y, X + 1] == 12);
            throw new Exception("no flag");
        }

        // The spy beside the general
        private static bool SpyGuardsGeneral(byte[,] setup)
        {
            // Only orthogonal neighbours count; a general on a diagonal does not guard the spy.
            for (int Y = 0; Y < 4; Y++)
                for (int X = 0; X < 10; X++)
                    if (setup[Y, X] == 10)
                        return (Y < 3 && setup[Y + 1, X] == 2) || (Y > 0 && setup[Y - 1, X] == 2)
                            || (X > 0 && setup[Y, X - 1] == 2) || (X < 9 && setup[Y, X + 1] == 2);
            throw new Exception("no spy");
        }

        private static byte[,] FileRecord(int Index)
        {
            byte[] bytes = File.ReadAllBytes(SetupsFile);
            var setup = new byte[4, 10];
            // Index is 1-based, so Index 3 reads bytes 80 to 119. The record's first ten bytes
            // fill row 3 and its last ten fill row 0.
            for (int i = 0; i < 40; i++) setup[3 - i / 10, i % 10] = bytes[(Index - 1) * 40 + i];
            return setup;
        }

        [Fact]
        public void RandomSetupsAreFullArmies()
        {
            var host = new Host(3);
            host.Api.SetAISetupType(0);
            host.Api.CreateAISetup();
            AssertFullArmy(AISetup(host));
            host.Api.BufferRandomSetup();
            AssertFullArmy(Buffered(host));
        }

        [Fact]
        public void GeneratedSetupsFollowTheirParameters()
        {
            var host = new Host(4);
            host.Api.SetAISetupType(1);
            host.Api.CreateAISetup();
            AssertFullArmy(AISetup(host));
            for (int i = 0; i < 10; i++)
            {
                // The tests expect a fifth argument of 100 to always shield the flag, 0 never to,
                // and deductions to stay at or below the last argument.
                host.Api.SetGeneratedSetupParameters(50, 50, 0, 0, 100, 20);
                host.Api.BufferGeneratedSetup();
                AssertFullArmy(Buffered(host));
                Assert.True(FlagShielded(Buffered(host)));
                Assert.True(globals.__Global.GameBoard.BufferedSetupDeductions <= 20);

                host.Api.SetGeneratedSetupParameters(50, 50, 0, 0, 0, 20);
                host.Api.BufferGeneratedSetup();
                AssertFullArmy(Buffered(host));
                Assert.False(FlagShielded(Buffered(host)));
            }

            // Shielded and open setups mixed: each counts the deductions of its flag and spy, whatever its front row
            host = new Host(5);
            for (int i = 0; i < 60; i++)
            {
                host.Api.SetGeneratedSetupParameters(50, 50, 0, 0, 50, 20);
                host.Api.BufferGeneratedSetup();
                // An open flag and an unguarded general each add 5, so a setup with neither must
                // report at least 10.
                int least = (globals.__Global.GameBoard.BufferedSetupShielded ? 0 : 5) + (SpyGuardsGeneral(Buffered(host)) ? 0 : 5);
                Assert.True(globals.__Global.GameBoard.BufferedSetupDeductions >= least, $"{globals.__Global.GameBoard.BufferedSetupDeductions} < {least}");
            }
        }

        [Fact]
        public void SuperSetupsAreTheFileRecordAtTheIndex()
        {
            var host = new Host(5);
            host.Api.BufferSuperSetup(SetupsFile, 3);
            AssertFullArmy(Buffered(host));
            // xUnit compares the two grids element by element.
            Assert.Equal(FileRecord(3), Buffered(host));

            // Setup type 2 takes its file and record from these debug calls instead of from
            // arguments.
            host.Api.DebugSetSuperSetupPath(SetupsFile);
            host.Api.DebugSetSuperSetupIndex(2);
            host.Api.SetAISetupType(2);
            host.Api.CreateAISetup();
            Assert.Equal(FileRecord(2), AISetup(host));
        }

        [Fact]
        public void TheFileIndexChoosesADifferentSetup()
        {
            var host = new Host(6);
            host.Api.BufferSuperSetup(SetupsFile, 1);
            var first = Buffered(host);
            host.Api.BufferSuperSetup(SetupsFile, 2);
            AssertFullArmy(first);
            // Passes only if records 1 and 2 in the file differ.
            Assert.NotEqual(first, Buffered(host));
        }
    }
}
