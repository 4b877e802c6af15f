/*
 * Runs the DBUpdateCmd command line through reflection and checks the exit code and console text
 * it leaves. Run loads the tool's assembly and takes the static Instance of DBUpdateCommandLine.
 * It invokes the non-public RunCommand(string[]) declared on CommandLine, with Console.Out
 * redirected to a StringWriter and Environment.ExitCode reset to 0 first. The code read afterwards
 * is therefore the one the command set. Each test gets a fresh empty script folder, and "{folder}"
 * in an argument expands to it.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace VideoOS.Tools.DBUpdateCmd.Tests
{
    // Runs the tool's verbs the way Main does (CommandLine.RunCommand on the program's own instance),
    // leaving out only Application.EnableVisualStyles, which needs an X display under Mono.
    // SQL Server does not run here: each verb must reach its connection to 127.0.0.1 and report the failure.
    public class CommandLineTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so every instance gets its own
        /// folder name.
        /// </summary>
        private readonly string _scriptFolder = Path.Combine(Path.GetTempPath(), "dbupdatecmd-" + Guid.NewGuid().ToString("N"));

        public CommandLineTests()
        {
            Directory.CreateDirectory(_scriptFolder);
        }

        public void Dispose()
        {
            Directory.Delete(_scriptFolder, true);
        }

        private static (int ExitCode, string Output) Run(params string[] args)
        {
            Assembly program = Assembly.Load("VideoOS.Tools.DBUpdateCmd");
            // Instance is a static property, hence the null target for GetValue.
            object instance = program.GetType("VideoOS.Tools.DBUpdateCmd.DBUpdateCommandLine").GetProperty("Instance").GetValue(null);
            // RunCommand is matched by its exact string[] signature among non-public instance
            // methods of CommandLine and invoked on the DBUpdateCommandLine instance.
            MethodInfo runCommand = program.GetType("VideoOS.Tools.DBUpdateCmd.CommandLine")
                .GetMethod("RunCommand", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string[]) }, null);

            // The original writer is kept so the finally block restores it even when Invoke
            // throws.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // ExitCode is process-wide, so without the reset a value left by an earlier run
                // would be read back as this command's result.
                Environment.ExitCode = 0;
                runCommand.Invoke(instance, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
            }
            return (Environment.ExitCode, output.ToString());
        }

        [Theory]
        [InlineData("version", "-d:Surveillance")]
        [InlineData("create", "-f:{folder}", "-t:XPET", "-r:{A}=B;{C}=D")]
        [InlineData("update", "-f:{folder}", "-v:2.0.1")]
        [InlineData("changedbowner", "-w:owner")]
        [InlineData("enableclr")]
        [InlineData("test", "-f:{folder}", "-verbose")]
        public void EachVerbReachesItsConnectionAndReportsTheFailure(string verb, params string[] options)
        {
            // The layout is the verb, then server and login, then the test's options shifted up by
            // three.
            string[] args = new string[options.Length + 3];
            args[0] = verb;
            args[1] = "-s:127.0.0.1";
            args[2] = "-l:sa,Secret1";
            for (int i = 0; i < options.Length; i++)
                args[i + 3] = options[i].Replace("{folder}", _scriptFolder);

            var (exitCode, output) = Run(args);

            Assert.Equal(3, exitCode); // ExitCode.DatabaseUpdateFailed: the SqlException from the connection
            Assert.False(string.IsNullOrWhiteSpace(output));
            Assert.DoesNotContain("Creat", output); // nothing after the connection ran
        }

        [Fact]
        public void UnknownVerbIsReportedWithExitCodeTwo()
        {
            var (exitCode, output) = Run("frobnicate", "-s:127.0.0.1");

            // An unknown verb gets exit code 2, while argument mistakes and connection failures
            // both get 3.
            Assert.Equal(2, exitCode);
            Assert.Equal("Unrecognized command : frobnicate", output.Trim());
        }

        [Theory]
        [InlineData("Missing value within arguments : s", "version", "-s")]
        [InlineData("Unrecognized option : d", "enableclr", "-s:127.0.0.1", "-d:Surveillance")]
        [InlineData("Duplicate command : s", "version", "-s:127.0.0.1", "-s:127.0.0.2")]
        [InlineData("Extra comma : l", "changedbowner", "-s:127.0.0.1", "-l:sa,")]
        [InlineData("Command n does not accept a value.", "version", "-s:127.0.0.1", "-n:yes")]
        [InlineData("Replacement field value cannot be empty.", "create", "-s:127.0.0.1", "-f:{folder}", "-r:{A}=")]
        [InlineData("Invalid version: the version must be 1.5.2 or later.", "update", "-s:127.0.0.1", "-f:{folder}", "-v:1.2.0")]
        public void ArgumentMistakesStopBeforeTheConnection(string message, params string[] args)
        {
            // The params array is rewritten in place to expand the folder placeholder.
            for (int i = 0; i < args.Length; i++)
                args[i] = args[i].Replace("{folder}", _scriptFolder);

            var (exitCode, output) = Run(args);

            Assert.Equal(3, exitCode);
            Assert.Equal(message, output.Trim());
        }

        [Fact]
        public void MissingScriptFolderIsReported()
        {
            string missing = Path.Combine(_scriptFolder, "missing");

            // The connection is never tried, so no login option is needed.
            var (exitCode, output) = Run("create", "-s:127.0.0.1", "-f:" + missing);

            Assert.Equal(3, exitCode);
            Assert.Equal("Script folder path does not exist: " + missing, output.Trim());
        }
    }
}
