/*
 * Entry point of the database update command-line tool: Main passes the raw arguments to the
 * lazily created instance's Run, and RunCommand, an override of the CommandLine base class, turns
 * a command name into a running command. The name is matched case-insensitively against a fixed
 * alias table, where each alias points to a static entry pairing a factory delegate with the
 * option IDs that command accepts. Those IDs, together with the global option IDs, configure an
 * ArgumentParser, and its parsed Arguments are handed to the factory. The created command is run
 * and then disposed. The process exit code ends as 2 for an unrecognized command, -1 if creating
 * or running the command fails, and 0 on success.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace VideoOS.Tools.DBUpdateCmd
{
    class DBUpdateCommandLine : CommandLine
    {
        /// <summary>
        /// Filled by Instance on its first read; Main reaches the object only through that
        /// property.
        /// </summary>
        public static DBUpdateCommandLine _instance = null;

        public static DBUpdateCommandLine Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DBUpdateCommandLine();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Signature of each command class's static Create method, which turns parsed arguments
        /// into a runnable, disposable command.
        /// </summary>
        private delegate Command CommandCreator(Arguments arguments);

        /// <summary>
        /// Pairs a command factory with the option IDs that command accepts; RunCommand passes
        /// these IDs to ArgumentParser next to the global ones.
        /// </summary>
        class CommandEntry
        {
            internal CommandCreator CreateCommand;
            internal Options.ID[] OptionIDs;

            internal CommandEntry(CommandCreator createCommand, Options.ID[] optionIDs)
            {
                CreateCommand = createCommand;
                OptionIDs = optionIDs;
            }
        }

        /// <summary>
        /// Maps one command word to its entry, so more than one alias could share an entry; here
        /// each entry has one alias.
        /// </summary>
        class CommandAliasEntry
        {
            internal string Alias;
            internal CommandEntry CommandEntry;

            internal CommandAliasEntry(string alias, CommandEntry commandEntry)
            {
                Alias = alias;
                CommandEntry = commandEntry;
            }
        }

        /// <summary>
        /// These entries must stay above the alias table, because static field initializers run in
        /// textual order and a table built first would hold null entries.
        /// </summary>
        static CommandEntry _commandCreate =
            new CommandEntry(new CommandCreator(CommandCreate.Create),
                             CommandCreate.OptionIDs);
        static CommandEntry _commandUpdate =
            new CommandEntry(new CommandCreator(CommandUpdate.Create),
                             CommandUpdate.OptionIDs);
        static CommandEntry _commandTest =
            new CommandEntry(new CommandCreator(CommandTest.Create),
                             CommandTest.OptionIDs);
        static CommandEntry _commandVersion =
            new CommandEntry(new CommandCreator(CommandVersion.Create),
                             CommandVersion.OptionIDs);
        static CommandEntry _commandChangeDbOwner =
            new CommandEntry(new CommandCreator(CommandChangeDbOwner.Create),
            CommandChangeDbOwner.OptionIDs);
        static CommandEntry _commandEnableCLR =
                        new CommandEntry(new CommandCreator(CommandEnableCLR.Create),
                        CommandEnableCLR.OptionIDs);        

        /// <summary>
        /// LookupCommand scans this table from the front with an ordinal, case-insensitive
        /// comparison, so "Update" and "UPDATE" both select the update entry.
        /// </summary>
        static CommandAliasEntry[] _commandAliasEntries = {
            new CommandAliasEntry("create", _commandCreate),
            new CommandAliasEntry("update", _commandUpdate),
            new CommandAliasEntry("test", _commandTest),
            new CommandAliasEntry("version", _commandVersion),
            new CommandAliasEntry("changedbowner", _commandChangeDbOwner),
            new CommandAliasEntry("enableclr", _commandEnableCLR),            
        };

        /// <summary>
        /// STAThread puts the main thread in a single-threaded COM apartment, which COM components
        /// created on this thread rely on.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Instance.Run(args);
        }

        protected override void RunCommand(string commandName,
                                           string[] args)
        {
            CommandEntry entry = null;

            // A null or empty name parses nothing, runs nothing and leaves the exit code
            // unchanged.
            if (String.IsNullOrEmpty(commandName))
            {
                // Please just return.
                return;
            }

            Arguments arguments = null;

            string invokedAs = String.Empty;

            // LookupCommand throws on an unknown name, so entry is never null below; invokedAs
            // gets the table's spelling, e.g. "create" when the user typed "CREATE".
            entry = LookupCommand(commandName, out invokedAs);

            ArgumentParser argumentParser =
                    new ArgumentParser(DBUpdateCommand.GlobalOptionsIDs,
                                       entry.OptionIDs);
            argumentParser.Parse(invokedAs, args);

            arguments = argumentParser.Arguments;

            // Set the default exit code to an error case
            System.Environment.ExitCode = -1;

            // ExitCode is already -1 here, so a failure while creating the command or inside Run
            // leaves -1; the using block disposes the command whether Run returns or throws.
            using (Command command = entry.CreateCommand(arguments))
            {
                try
                {
                    // ExitCode becomes 0 only when Run returns without throwing.
                    command.Run();

                    // On success set ExitCode to 0
                    System.Environment.ExitCode = 0;
                }
                catch
                {
                    throw;
                }
            }
        }

        /**
         *  Returns the command that is being used on the command line using the
         *  alias used to call the command
         */
        private static CommandEntry LookupCommand(string arg,
                                                  out string invokedAs)
        {
            // The first alias that matches wins; with no match the exit code is set to 2 and
            // UnrecognizedCommandException is thrown, carrying the resource message with the typed
            // name formatted in invariant culture.
            foreach (CommandAliasEntry commandAliasEntry in _commandAliasEntries)
            {
                if (String.Equals(commandAliasEntry.Alias,
                                  arg,
                                  StringComparison.OrdinalIgnoreCase))
                {
                    invokedAs = commandAliasEntry.Alias;
                    return commandAliasEntry.CommandEntry;
                }
            }

            // Set exit code to 2 for syntax error
            System.Environment.ExitCode = 2;

            // This throw comes before RunCommand sets -1, so the exit code stays 2 unless later
            // code changes it.
            throw new UnrecognizedCommandException(
                String.Format(
                    CultureInfo.InvariantCulture,
                    Properties.Resources.UnrecognizedCommand,
                    arg));
        }
    }
}
