/*
 * Command that prepares the SQL Server instance for CLR code: it turns "clr enabled" on if it is
 * off and "clr strict security" off if it is on, and writes the status it found to the registry
 * before each change. It then asks the server whether CLR is functional and turns the two known
 * failure codes into exceptions that CommandLine maps to specific exit codes.
 */
using VideoOS.Tools.DBUpdate;

namespace VideoOS.Tools.DBUpdateCmd
{
    internal class CommandEnableCLR : DBUpdateCommand
    {
        public CommandEnableCLR(Arguments arguments)
            : base(arguments)
        {
        }

        internal static Options.ID[] OptionIDs
        {
            get
            {
                return _optionIDs;
            }
        }


        public static Command Create(Arguments arguments)
        {
            return new CommandEnableCLR(arguments);
        }

        public override void Run()
        {
            string connectionString = GetConnectionString();
            var clrEnabledStatus = SqlTools.GetServerOptionStatus("clr enabled", connectionString);
            var clrStrictSecurityStatus = SqlTools.GetServerOptionStatus("clr strict security", connectionString);

            if(clrEnabledStatus == SqlTools.ServerOptionStatus.Disabled)
            {
                SqlTools.ChangeServerConfig("clr enabled", true, connectionString);
                // The "G" format gives the enum member name, so the registry receives text such as
                // "Disabled" rather than a number.
                var valueToSave = clrEnabledStatus.ToString("G");

                SqlTools.UpdateRegistrySetting("ClrEnabledOriginalSetting", valueToSave);
            }
            
            if (clrStrictSecurityStatus == SqlTools.ServerOptionStatus.Enabled)
            {
                SqlTools.ChangeServerConfig("clr strict security", false, connectionString);
                var valueToSave = clrStrictSecurityStatus.ToString("G");

                SqlTools.UpdateRegistrySetting("ClrStrictSecurityOriginalSetting", valueToSave);
            }

            // Runs after both changes so the check sees the new configuration; any other result
            // ends the command normally.
            var clrFunctionalCheck = SqlTools.IsClrFunctional(connectionString);
            if (clrFunctionalCheck == SqlErrorCode.RequiresRestart)
            {
                throw new ServerRequiresRestartException();
            }
            else if (clrFunctionalCheck == SqlErrorCode.RequiresDotNetFramework)
            {
                throw new ServerRequiresDotNetFrameworkException();
            }
        }

        /// <summary>
        /// Empty, so only the global options are accepted.
        /// </summary>
        internal static Options.ID[] _optionIDs =
        {

        };
    }
}
