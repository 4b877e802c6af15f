using WelveDex.Various;
using Xunit;

namespace WelveDex.Tests
{
    public class ArgumentsTests
    {
        // The viewer's command line: named values, switches and sequential words (Program.ShowForm reads them).
        [Fact]
        public void CommandLineGivesNamedValuesSwitchesAndSequentialWords()
        {
            var args = new Arguments(new[] { "-singleton=1", "OPTRESET", "--silent", "/handle", "'1234'" }, true);

            Assert.Equal("1", args.Parameters["singleton"]);
            Assert.Contains("optreset", args.SequentialParameters);
            Assert.Equal("true", args.Parameters["silent"]);
            Assert.Equal("1234", args.Parameters["handle"]);
        }
    }
}
