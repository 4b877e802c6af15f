using System;
using System.Collections.Generic;
using System.Diagnostics;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Installer.Logging;
using VideoOS.Installer.RecorderWarningPlugin.Properties;

namespace VideoOS.Installer.RecorderWarningPlugin
{
    /// <summary>
    /// Implements <see cref="IWizardCommonPageSubscription{T}"/> to provide a common wizard page with content about evidence lock unsupported.
    /// </summary>
    /// <seealso cref="IWizardCommonPageSubscription{T}"/>
    public class EvidenceLocksUnsupportedWarningPageSubscriber : IWizardCommonPageSubscription<WarningPageContent>
    {
        private IGlobalData globalData;
        private IComponentFactory componentFactory;
        private ILicenseUtility licenseUtility;
        
        /// <summary>
        /// Passed as the rank of the warning page content.
        /// </summary>
        private const int warningRank = 15;

        /// <inheritdoc />
        public Guid Id => new Guid("C2924ED3-371A-4F35-A111-7660C953D0A6");

        /// <summary>
        /// Initializes a new instance of the <see cref="EvidenceLocksUnsupportedWarningPageSubscriber"/> class.
        /// </summary>
        public EvidenceLocksUnsupportedWarningPageSubscriber()
        {
            globalData = new GlobalDataWrapper();
            componentFactory = new ComponentFactory();
            licenseUtility = new LicenseUtility(globalData);
        }

        /// <summary>
        /// Lets the global data, component factory and licence utility be supplied from outside;
        /// the public constructor builds the default implementations instead.
        /// </summary>
        internal EvidenceLocksUnsupportedWarningPageSubscriber(IGlobalData globalData, IComponentFactory componentFactory, ILicenseUtility licenseUtility)
        {
            this.globalData = globalData;
            this.componentFactory = componentFactory;
            this.licenseUtility = licenseUtility;
        }

        /// <inheritdoc />
        public bool BeforeActivate(Dictionary<string, string> parameters)
        {
            // If the new license uses evidence locks feature and the database contains data from more than one 2020 R1 or older 
            // recording server, show a warning about unmatching recording servers.
            return IsUpgrade() && LicenseHasEvidenceLockFeatureFlag() && ConfigurationContainsMoreThanOneLegacyRecordingServer();
        }

        /// <summary>
        /// Tests if the installation mode is upgrade.
        /// </summary>
        /// <returns>True if upgrade.</returns>
        private bool IsUpgrade()
        {
            return globalData.GetValueAsBoolean("IS_UPGRADE");
        }

        /// <summary>
        /// Tests if the new license indicates that upgrade will result in using evidence locks.
        /// </summary>
        /// <returns>True if the new license uses evidence lock feature flag.</returns>
        private bool LicenseHasEvidenceLockFeatureFlag()
        {
            // Passes false to the licence check; the meaning of that argument is defined by the
            // licence utility.
            return licenseUtility.HasEvidenceLockFeature(false);
        }

        /// <summary>
        /// Tests if the current configuration contains data from more than one recording server older than 2020 R1.
        /// </summary>
        /// <returns>True if the current configuration contains data from more than one recording server - 2020 R1 or older</returns>
        private bool ConfigurationContainsMoreThanOneLegacyRecordingServer()
        {
            // In finalize mode the configuration database is not queried, so the warning page is
            // never shown then.
            if (globalData.GetValueAsBoolean("FINALIZE-MODE"))
            {
                // Clean up mode. No finalization needed.
                return false;
            }

            string connectionString;
            // A missing connection string is logged as an error and treated as "no conflict",
            // which hides the warning rather than blocking the wizard.
            if (!globalData.TryGetValue("SQL_CONNECTION_STRING_MS", out connectionString))
            {
                LogManager.Write("Failed to look up connection string when checking if configuration contains more that one legacy recording server.", TraceEventType.Error);
                return false;
            }

            try
            {
                using (IConfigurationDataComponent component = componentFactory.CreateConfigurationComponent(connectionString))
                {
                    // Strictly more than one: a single legacy recording server does not trigger
                    // the warning, nor does zero.
                    return component.QueryRecordingServerCountPre2020R1() > 1;
                }
            }
            catch (ConfigurationDataException e)
            {
                LogManager.Write("Failed to check for configuration containing more that one legacy recording server.");
                LogManager.Write(e);

                return false;
            }
        }

        /// <inheritdoc />
        public Dictionary<string, string> CollectParameters(WarningPageContent content)
        {
            // This page collects no parameters, so null is returned rather than an empty
            // dictionary.
            return null;
        }

        /// <inheritdoc />
        public WarningPageContent GetContent()
        {
            var linkText = new ContentLinkText(Resources.WarningPageBodyDetails);
            var secondLinkText = new ContentLinkText(Resources.WarningPageBodySubsection);
            return new WarningPageContent(Resources.WarningPageHeadingDetails, linkText, Resources.WarningPageHeadingSubsection, secondLinkText, warningRank);
        }
    }
}
