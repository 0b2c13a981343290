/*
 * Checks ProbeDebug.txt in the folder given to DebugSetFilesPath. Six plies with the AI moving
 * first make three AI moves, each writing one scan block and one chosen line, and the move lines
 * must match the pattern below.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace ProbeNewAI.Tests
{
    public class DebugTests
    {
        [Fact]
        public void TheDebugFileHoldsOneBlockPerAIMoveOnlyWhileAPathIsSet()
        {
            string folder = Path.Combine(Path.GetTempPath(), "probe-debug-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "ProbeDebug.txt");
            var host = Host.NewGame(0, 12);
            host.Api.DebugSetFilesPath(folder);
            host.Play(6);
            string text = File.ReadAllText(file);
            Assert.Equal(3, Regex.Matches(text, "before-move scan").Count);
            Assert.Equal(3, Regex.Matches(text, "  chosen ").Count);
            Assert.Matches(@"  move 1: \d+,\d+ -> \d+,\d+ rank \d+ onto rank \d+, net rating -?\d+", text);

            // With the path cleared, four more plies leave the file text unchanged.
            host.Api.DebugSetFilesPath(null);
            host.Play(4);
            Assert.Equal(text, File.ReadAllText(file));
            Directory.Delete(folder, true);
        }
    }
}
