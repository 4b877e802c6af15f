/*
 * Command that adds a login to a database and then makes it the database owner, with the database
 * taken from /database (default name otherwise) and the owner from /dbowner or the current Windows
 * domain and user.
 */
using VideoOS.Tools.DBUpdate;

namespace VideoOS.Tools.DBUpdateCmd
{
    internal class CommandChangeDbOwner : DBUpdateCommand
    {
        internal static Options.ID[] OptionIDs
        {
            get
            {
                return _optionIDs;
            }
        }

        public CommandChangeDbOwner(Arguments arguments)
            : base(arguments)
        {
        }

        public static Command Create(Arguments arguments)
        {
            return new CommandChangeDbOwner(arguments);
        }

        public override void Run()
        {
            string databaseName = GetDatabaseName();
            string connectionString = GetConnectionString(databaseName);
            string dbOwner = GetDbOwner();

            // The login is added before ownership is changed, both on the target database's
            // connection string.
            SqlTools.AddDatabaseLogOn(connectionString, dbOwner);
            SqlTools.ChangeDbOwner(connectionString, dbOwner);
            WriteLine(Properties.Resources.UserAddedAsDbOwner, dbOwner);
        }

        /// <summary>
        /// Options this command accepts on top of the global ones; the parser rejects any other.
        /// </summary>
        internal static Options.ID[] _optionIDs =
        {
            Options.ID.Database,
            Options.ID.DatabaseLog,
            Options.ID.DbOwner
        };
    }
}
