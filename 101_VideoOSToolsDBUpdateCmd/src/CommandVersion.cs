/*
 * Command that reads the stored schema version of the target database, from /database or the
 * default name, and prints it.
 */
using VideoOS.Tools.DBUpdate;

namespace VideoOS.Tools.DBUpdateCmd
{
    internal class CommandVersion : DBUpdateCommand
    {
        internal static Options.ID[] OptionIDs
        {
            get
            {
                return _optionIDs;
            }
        }

        public CommandVersion(Arguments arguments)
            : base(arguments)
        {
        }

        public static Command Create(Arguments arguments)
        {
            return new CommandVersion(arguments);
        }

        public override void Run()
        {
            string databaseName = GetDatabaseName();
            string version = SqlTools.GetDatabaseVersion(GetConnectionString(databaseName));

            WriteLine(Properties.Resources.DatabaseVersion, version);
        }

        /// <summary>
        /// Only the database option plus the global ones.
        /// </summary>
        internal static Options.ID[] _optionIDs =
        {
            Options.ID.Database
        };
    }
}
