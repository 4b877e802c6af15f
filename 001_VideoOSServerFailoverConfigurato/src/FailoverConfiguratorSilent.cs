/*
 * Runs one failover operation with no user interface, driven by a list of command-line tokens.
 * RunCommand checks that parameters exist, that failover is installed and that -SILENT is present,
 * then picks a single action by its flag. Each action reads its values from the token after the
 * matching flag, checks the required ones, and hands off to a new FailoverConfiguratorLogic.
 * Validation problems are reported only as warnings on the static Logger, and nothing is returned
 * to the caller.
 */
using System;
using System.Collections.Generic;
using VideoOS.Common.Integration;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    /// <summary>
    /// Runs failover configuration with params only
    /// </summary>
    public class FailoverConfiguratorSilent
    {
        private IList<string> _failoverParameters;
        private IServerAccess _failoverConfiguratorAccess;

        /// <summary>
        /// Static, so all instances share it. The constructor reassigns it, and the actions pass it
        /// into FailoverConfiguratorLogic.
        /// </summary>
        internal static ILog Logger;

        /// <summary>
        /// Flags are compared by exact, case-sensitive string matching, so "-silent" is not
        /// recognized. A flag also matches only when it is a whole token.
        /// </summary>
        private static class FailoverParameters
        {
            public const string Silent = "-SILENT";
            public const string PrepareSecondary = "-PREPARESECONDARY";
            public const string SetupPrimary = "-SETUPPRIMARY";
            public const string FinalizeSecondary = "-FINALIZESECONDARY";
            public const string Deconfigure = "-DECONFIGURE";

            public const string HttpsPassword = "-HTTPSPASSWORD";
            public const string WebConsolePassword = "-WEBCONSOLEPASSWORD";
            public const string VirtualIp = "-VIRTUALIP";
            public const string SecondaryMachineAddress = "-SECONDARYMACHINEADDRESS";
        }

        public FailoverConfiguratorSilent(IList<string> failoverParameters, IServerAccess failoverConfiguratorAccess)
        {
            _failoverParameters = failoverParameters;
            _failoverConfiguratorAccess = failoverConfiguratorAccess;

            // Attaches the helper's handler to LogManager's static event before getting the
            // logger. The subscription is added on each construction.
            LogManager.ModifyLogParameter += FailoverConfigurationHelper.LogManagerOnModifyLogParameter;
            Logger = LogManager.GetLogger("ManagementServerFailover");
        }

        /// <summary>
        /// Runs the appropriate command based on the failover parameters
        /// </summary>
        public void RunCommand()
        {
            if (_failoverParameters == null)
            {
                Logger.LogWarning("Please provide parameters for failover.");
                return;
            }

            // if the setup is not installed, or silent mode is not provided, return
            if (!FailoverConfigurationHelper.CheckIfFailoverIsInstalled())
            {
                Logger.LogWarning("Feature is not installed.");
                return;
            }

            // Without -SILENT the method returns without logging anything, unlike the two checks
            // above.
            if(!_failoverParameters.Contains(FailoverParameters.Silent))
            {
                return;
            }

            // Only the first matching action runs, in this order: prepare secondary, set up
            // primary, finalize secondary, deconfigure. For example, tokens -SILENT -DECONFIGURE
            // -SETUPPRIMARY run only SetupPrimary. If no action flag is present, nothing happens.
            if (_failoverParameters.Contains(FailoverParameters.PrepareSecondary))
            {
                PrepareSecondary();
                return;
            }

            if (_failoverParameters.Contains(FailoverParameters.SetupPrimary))
            {
                SetupPrimary();
                return;
            }

            if (_failoverParameters.Contains(FailoverParameters.FinalizeSecondary))
            {
                FinalizeSecondary();
                return;
            }

            if (_failoverParameters.Contains(FailoverParameters.Deconfigure))
            {
                Deconfigure();
                return;
            }
        }

        /// <summary>
        /// Returns the token right after the first occurrence of the flag, or "" if the flag is
        /// absent or is the last token. For example, for -SILENT -HTTPSPASSWORD abc it returns
        /// "abc". The next token is taken as it is, even if it is another flag.
        /// </summary>
        private string GetParameterValue(string parameter)
        {
            int index = _failoverParameters.IndexOf(parameter);
            string parameterValue = string.Empty;

            if (index != -1 && index + 1 < _failoverParameters.Count)
            {
                parameterValue = _failoverParameters[index + 1];
            }

            return parameterValue;
        }

        /// <summary>
        /// Runs script for failover configuration on secondary node
        /// </summary>
        private void PrepareSecondary()
        {
            if (!FailoverConfigurationHelper.CheckIfFeatureIsLicensed(_failoverConfiguratorAccess))
            {
                Logger.LogWarning("Feature not licensed. Request a license from your administrator.");
                return;
            }
            // An empty HTTPS password is accepted and later turns HTTPS off in
            // ConfigureSecondaryNode. Only the web console password is required.
            string password = GetParameterValue(FailoverParameters.HttpsPassword);
            string webConsolePassword = GetParameterValue(FailoverParameters.WebConsolePassword);
            if (string.IsNullOrEmpty(webConsolePassword))
            {
                Logger.LogWarning("Please provide a web console password.");
                return;
            }

            FailoverConfiguratorLogic failoverConfiguratorLogic = new FailoverConfiguratorLogic(_failoverConfiguratorAccess, new DPAPIProtectionProvider(), Logger);
            failoverConfiguratorLogic.ConfigureSecondaryNode(password, webConsolePassword);
        }     

        /// <summary>
        /// Tries to configure primary node script
        /// </summary>
        private void SetupPrimary()
        {
            if (!FailoverConfigurationHelper.CheckIfFeatureIsLicensed(_failoverConfiguratorAccess))
            {
                Logger.LogWarning("Feature not licensed. Request a license from your administrator.");
                return;
            }
            // All four values are read first and then checked in order, so each run reports only
            // the first missing required value.
            string password = GetParameterValue(FailoverParameters.HttpsPassword);
            string webConsolePassword = GetParameterValue(FailoverParameters.WebConsolePassword);
            string virtualIp = GetParameterValue(FailoverParameters.VirtualIp);
            string secondaryMachineAddress = GetParameterValue(FailoverParameters.SecondaryMachineAddress);

            if (string.IsNullOrEmpty(webConsolePassword))
            {
                Logger.LogWarning("Please provide a web console password.");
                return;
            }

            if (string.IsNullOrEmpty(virtualIp))
            {
                Logger.LogWarning("Please provide a virtual IP.");
                return;
            }

            if (string.IsNullOrEmpty(secondaryMachineAddress))
            {
                Logger.LogWarning("Please provide a secondary machine address (FQDN).");
                return;
            }

            FailoverConfiguratorLogic failoverConfiguratorLogic = new FailoverConfiguratorLogic(_failoverConfiguratorAccess, new DPAPIProtectionProvider(), Logger);
            // Always passes false for external SQL, so this silent path sets up the "videoos"
            // module.
            failoverConfiguratorLogic.ConfigurePrimaryNode(password, webConsolePassword, virtualIp, secondaryMachineAddress, false);
        }

        /// <summary>
        /// Tries to configure the secondary node
        /// </summary>
        private void FinalizeSecondary()
        {
            string password = GetParameterValue(FailoverParameters.HttpsPassword);

            FailoverConfiguratorLogic failoverConfiguratorLogic = new FailoverConfiguratorLogic(_failoverConfiguratorAccess, new DPAPIProtectionProvider(), Logger);
            // The external-SQL choice is fixed to false here as well, so the secondary is recorded
            // without external SQL.
            failoverConfiguratorLogic.FinalizeSecondaryNode(password, false);
        }

        /// <summary>
        /// Deconfigures a failover setup on node
        /// </summary>
        private void Deconfigure()
        {
            FailoverConfiguratorLogic failoverConfiguratorLogic = new FailoverConfiguratorLogic(_failoverConfiguratorAccess, new DPAPIProtectionProvider(), Logger);
            // Also fixed to false, so deconfiguration targets the "videoos" module and only a
            // successful run clears maintenance mode.
            failoverConfiguratorLogic.Deconfigure(false);
        }
    }
}
