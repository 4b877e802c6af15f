/*
 * Base for the console entry point: Run wraps the whole call and RunCommand(string[]) takes the
 * first token as the command name and passes the rest to the subclass's RunCommand(name, args).
 * The inner handler prints the message and chooses an exit code from the exception type;
 * NullReferenceException and ArgumentNullException are rethrown to the outer handler in Run, which
 * prints and sets Failure.
 */
using System;
using System.Windows.Forms;

namespace VideoOS.Tools.DBUpdateCmd
{
    internal abstract class CommandLine
    {
        /// <summary>
        /// Called with an empty command name and empty array when no arguments were given.
        /// </summary>
        protected abstract void RunCommand(string commandName, string[] args);
        private static void Initialize()
        {
            Application.EnableVisualStyles();
        }

        /// <summary>
        /// The outer catch covers Initialize and the exceptions rethrown by the inner handler,
        /// setting ExitCode.Failure for them.
        /// </summary>
        protected void Run(string[] args)
        {
            try
            {
                Initialize();
                RunCommand(args);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Environment.ExitCode = (int)ExitCode.Failure;
            }
        }

        protected void RunCommand(string[] args)
        {
            try
            {
                if (args.Length == 0)
                {
                    RunCommand(string.Empty, args);
                    return;
                }

                // For args ["update", "/database:X"] the command name is "update" and
                // rawCommandArguments is ["/database:X"].
                string[] rawCommandArguments = new string[args.Length - 1];
                System.Array.Copy(args, 1, rawCommandArguments, 0, rawCommandArguments.Length);

                string commandName = args[0];

                // Validate argument.
                if (commandName[0] == '@')
                {
                    // A command name starting with '@' returns without running anything, leaving
                    // the exit code unchanged.
                    return;
                }

                RunCommand(commandName, rawCommandArguments);
            }
            catch (Exception e)
            {
                if (e is NullReferenceException || e is ArgumentNullException)
                {
                    throw;
                }

                Console.WriteLine(e.Message);

                if (e is UnrecognizedCommandException)
                {
                    Environment.ExitCode = (int)ExitCode.Failure;
                }
                else if (e is ServerRequiresRestartException)
                {
                    Environment.ExitCode = (int)ExitCode.ClrEnabledUpdatedRequiresServiceRestart;
                }
                else if (e is ServerRequiresDotNetFrameworkException)
                {
                    Environment.ExitCode = (int)ExitCode.DotNetFrameworkRequired;
                }
                else
                {
                    // Everything else, including ArgumentListException from option parsing, is
                    // reported as DatabaseUpdateFailed.
                    Environment.ExitCode = (int) ExitCode.DatabaseUpdateFailed;
                }
            }
        }
    }
}
