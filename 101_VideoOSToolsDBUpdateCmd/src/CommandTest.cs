/*
 * Command that runs tSQLt unit tests inside the target database. If the framework is missing it
 * installs it and then the test classes; the test procedures are installed on every run. It then
 * executes the tests, optionally limited to one test class, prints failures (and successes in
 * verbose mode) and the elapsed time.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using VideoOS.Tools.DBUpdate;

namespace VideoOS.Tools.DBUpdateCmd
{
    class CommandTest : DBUpdateCommand
    {
        internal static Options.ID[] OptionIDs
        {
            get
            {
                return _optionIDs;
            }
        }

        public CommandTest(Arguments arguments)
            : base(arguments)
        {
        }

        public static Command Create(Arguments arguments)
        {
            return new CommandTest(arguments);
        }

        public override void Run()
        {
            string databaseName = GetDatabaseName();
            string connectionString = GetConnectionString(databaseName);
            string scriptFolder = GetScriptFolder();
            string testClass = GetTestClass();
            bool verbose = GetVerboseMode();
            
            string version;
            // A file-based ScriptTools instance is created here instead of calling GetScriptTool.
            IScriptToolsTestSupport stt = new ScriptTools();

            // Test classes are installed only together with a fresh framework install; an existing
            // install skips both steps.
            if (SqlTools.IsUnitTestFrameworkInstalled(connectionString))
            {
                version = SqlTools.GetUnitTestFrameworkVersion(connectionString);
                WriteLine("tSQLt is already installed (version: {0})", version);
            }
            else
            {
                WriteLine("Installing tSQLt Framework...");
                SqlTools.InstallUnitTestFramework(connectionString, scriptFolder, stt);
                version = SqlTools.GetUnitTestFrameworkVersion(connectionString);
                WriteLine("Successfully installed tSQLt Framework (version: {0})", version);

                WriteLine("Installing tSQLt Test Classes...");
                SqlTools.InstallUnitTestClasses(connectionString, scriptFolder, stt);
            }

            // Install unit test procedures.
            WriteLine("Installing unit test procedures...");
            // Reinstalled on every run, so current procedures from the script folder are in place
            // before execution.
            var installCount = SqlTools.InstallUnitTests(connectionString, scriptFolder, stt);
            WriteLine("{0} test procedures installed", installCount.ToString(CultureInfo.InvariantCulture));

            WriteLine("Running tests...");
            var sw = Stopwatch.StartNew();
            // testClass is an empty string when /testclass is absent; only the execution call is
            // timed.
            var result = SqlTools.ExecuteUnitTests(connectionString, testClass);
            sw.Stop();

            // Item1 is printed as the test name, Item2 is the status text and Item3 is printed as
            // the failure message.
            foreach (var (Item1, Item2, Item3) in result)
            {
                // The non-short-circuit & evaluates both sides; a success prints only in verbose
                // mode, and statuses other than Success and Error print nothing.
                if (Item2.Equals("Success", StringComparison.OrdinalIgnoreCase) & verbose)
                {
                    WriteSuccess("Success: {0}", Item1);
                }
                else if (Item2.Equals("Error", StringComparison.OrdinalIgnoreCase))
                {
                    WriteError("Failed:  {0} failed with '{1}'", Item1, Item3);
                }
            }

            // Invariant culture keeps '.' as the decimal separator, for example "3.25".
            WriteLine("Running time: {0} seconds", sw.Elapsed.TotalSeconds.ToString(CultureInfo.InvariantCulture));
        }

        internal static Options.ID[] _optionIDs =
        {
            Options.ID.Database,
            Options.ID.ScriptFolder,
            Options.ID.TestClass,
            Options.ID.Verbose
        };
    }
}
