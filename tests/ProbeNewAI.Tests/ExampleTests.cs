/*
 * Runs the ProbeHost entry point with a wrong PROBE_API_PASSWORD and checks for exit code 1 and
 * the refusal message. Console output goes to a StringWriter that the finally block swaps back
 * even when the assertion fails.
 */
using System;
using System.IO;
using Xunit;

namespace ProbeNewAI.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void TheExampleHostStopsWhenTheApiRefusesThePassword()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Environment.SetEnvironmentVariable("PROBE_API_PASSWORD", "not the password");
            Console.SetOut(output);
            try
            {
                object exitCode = System.Reflection.Assembly.Load("ProbeHost").EntryPoint.Invoke(null, new object[] { new string[0] });
                Assert.Equal(1, exitCode);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("The API refused the password", output.ToString());
        }
    }
}
