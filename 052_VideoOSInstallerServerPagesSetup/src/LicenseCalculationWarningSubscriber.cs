/*
 * Decides during an upgrade whether to show a license warning page, and builds that page's
 * content. BeforeActivate runs only for upgrades from versions below 21.1. It loads the license
 * document if needed, runs the license calculator over the hardware fetched from the system
 * configuration, and records which warning applies in two flags. GetContent then reads those flags
 * to build either the video-loss page or the charging-more page. Both pages can link to an HTML
 * report that is written next to the assembly, and to the OEM supported-devices URL when that URL
 * is valid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using VideoOS.Common.Interfaces.Licensing;
using VideoOS.Common.Interfaces.ServiceManager;
using VideoOS.Common.Integration.LicenseInfo;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Installer.Logging;
using VideoOS.Installer.ServerPagesSetupPlugin.Properties;
using VideoOS.Vms.Utilities.Oem;

namespace VideoOS.Installer.ServerPagesSetupPlugin
{
    public class LicenseCalculationWarningSubscriber : IWizardCommonPageSubscription<WarningPageContent>
    {
        /// <summary>
        /// Previous installations at or above this version skip the warning; BeforeActivate
        /// compares it with the version reported by the version checker.
        /// </summary>
        private readonly Version ChannelLicensing = new Version(21, 1);
        private const string GlobalDataLicensePath = "LicensePath";
        private readonly ISystemConfiguration _systemConfiguration;
        private readonly ILicenseCalculator _licenseCalculator;
        private readonly IGlobalData _globalData;
        private ILicenseReportGenerator _reportGenerator;
        private ILicenseDocument _licenseDocument;
        private List<ILicenseCalculationResult> _licenseCalculations;
        private IVersionChecker _versionChecker;
        /// <summary>
        /// Ranks are handed unchanged to WarningPageContent for the video-loss page (7) and the
        /// charging-more page (14).
        /// </summary>
        private const int VideoLossWarningRank = 7;
        private const int ChargingMoreWarningRank = 14;
        private bool _showVideoLossWarning;

        protected bool ShowVideoLossWarning
        {
            get { return _showVideoLossWarning; }
            set { _showVideoLossWarning = value; }
        }

        private bool _showChargingMoreWarning;

        protected bool ShowChargingMoreWarning
        {
            get { return _showChargingMoreWarning; }
            set { _showChargingMoreWarning = value; }
        }

        /// <summary>
        /// Builds concrete dependencies; the license document and report generator stay null, so
        /// the document is later loaded from the LicensePath global value.
        /// </summary>
        public LicenseCalculationWarningSubscriber()
        {
            _systemConfiguration = new SystemConfigurationApiServiceManager();
            _licenseCalculator = VideoOS.Common.Integration.LicenseInfo.LicenseFactory.CreateLicenseCalculator();
            _globalData = new GlobalDataWrapper();
            _versionChecker = new VersionChecker();
        }

        /// <summary>
        /// Only the license document and version checker are not null-checked; passing a null
        /// document makes BeforeActivate load it from the LicensePath global value.
        /// </summary>
        public LicenseCalculationWarningSubscriber(
            ISystemConfiguration systemConfiguration,
            ILicenseCalculator licenseCalculator,
            IGlobalData globalData,
            ILicenseDocument licenseDocument,
            ILicenseReportGenerator reportGenerator,
            IVersionChecker versionChecker)
        {
            if (systemConfiguration == null) throw new ArgumentNullException(nameof(systemConfiguration));
            if (licenseCalculator == null) throw new ArgumentNullException(nameof(licenseCalculator));
            if (globalData == null) throw new ArgumentNullException(nameof(globalData));
            if (reportGenerator == null) throw new ArgumentNullException(nameof(reportGenerator));

            _systemConfiguration = systemConfiguration;
            _licenseCalculator = licenseCalculator;
            _globalData = globalData;
            _licenseDocument = licenseDocument;
            _reportGenerator = reportGenerator;
            _versionChecker = versionChecker;
        }

        /// <summary>
        /// A new Guid instance is built on every read, but its value is always the same.
        /// </summary>
        public Guid Id
        {
            get { return new Guid("D50AC9FC-C29B-479B-AA5A-B4DF071D8F55"); }
        }

        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "LicensePath", Justification = "That is the name of the item to retrieve")]
        public bool BeforeActivate(Dictionary<string, string> parameters)
        {
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));

            // Only run when upgrading
            if (!_globalData.GetValueAsBoolean("IS_UPGRADE"))
                return false;

            // A null previous version does not stop the method, and the license check continues.
            var previousVersion = _versionChecker.FromVersion();
            if (previousVersion != null)
            {
                // Already on channel licensing
                if (previousVersion >= ChannelLicensing)
                    return false;
            }

            // Missing path or missing file throws out of BeforeActivate, unlike calculation
            // failures, which are caught and logged.
            if (_licenseDocument == null)
            {
                string licenseDocumentPath = string.Empty;
                if (!_globalData.TryGetValue(GlobalDataLicensePath, out licenseDocumentPath))
                    throw new InvalidOperationException("LicensePath could not be found");

                if (!File.Exists(licenseDocumentPath))
                    throw new FileNotFoundException("License file could not be found!");

                var loader = VideoOS.Common.Integration.LicenseInfo.LicenseFactory.CreateLicenseLoader();
                _licenseDocument = loader.ImportLicenseFile(licenseDocumentPath);
            }


            // Set a new system configuration port if it was set in the parameters
            string webSitePortAsString;
            int webSitePort;
            // The port changes only if the parameter exists and parses, e.g. "8081" sets 8081 and
            // "abc" leaves it unchanged; it is set before CalculateLicenseDemands fetches hardware
            // through the same configuration object.
            if (parameters.TryGetValue("WebSitePort", out webSitePortAsString) && int.TryParse(webSitePortAsString, out webSitePort))
                _systemConfiguration.WebsitePort = webSitePort;

            // CalculateLicenseDemands fills _licenseCalculations, which
            // AnyHardwareWithMultipleChannelLicenses reads, so these two calls must stay in this
            // order.
            var loss = CalculateLicenseDemands();
            var multiple = AnyHardwareWithMultipleChannelLicenses();
            // Multiple-channel hardware with unmet requirements gives video loss; multiple-channel
            // hardware with met requirements gives charging more; hardware without multiple
            // channel licenses gives neither.
            ShowVideoLossWarning = multiple && loss;
            if (ShowVideoLossWarning == false) ShowChargingMoreWarning = multiple;
            if (ShowVideoLossWarning || ShowChargingMoreWarning)
            {
                // Replaces any injected generator; the Warning report is for video loss, and
                // ExplanationOfTebi is used otherwise.
                _reportGenerator = VideoOS.Common.Integration.LicenseInfo.LicenseFactory.CreateLicenseReportGenerator(ShowVideoLossWarning ? LicenseReportType.Warning : LicenseReportType.ExplanationOfTebi);
            }
            return (ShowVideoLossWarning || ShowChargingMoreWarning);
        }

        public Dictionary<string, string> CollectParameters(WarningPageContent content)
        {
            // The warning page adds no parameters to the wizard.
            return new Dictionary<string, string>();
        }

        public WarningPageContent GetContent()
        {
            // Video loss is checked first, so it wins even if the charging-more flag is also set.
            if (ShowVideoLossWarning)
            {
                return GetVideoLossWarningContent();
            }
            if (ShowChargingMoreWarning)
            {
                return GetChargingMoreWarningContent();
            }
            LogManager.Write("GetContent() called, but neither VideoLossWarning or ChargingMoreWarning should be shown!");
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Installer can not fail")]
        private bool CalculateLicenseDemands()
        {
            try
            {
                IEnumerable<IHardwareInfo> hardwareList = _systemConfiguration.FetchHardware();
                if (hardwareList == null)
                {
                    throw new InvalidOperationException("The System Configuration failed to return valid hardware list");
                }
                // The calculator is initialised with the loaded document before each calculation.
                _licenseCalculator.Initialize(_licenseDocument);
                return !_licenseCalculator.CalculateLicenseRequirements(hardwareList, out _licenseCalculations);
            }
            catch (Exception ex)
            {
                LogManager.Write("Failed to calculate license requirements.");
                LogManager.Write(ex);
                return false;
            }
        }

        /// <summary>
        /// True when any result needs more than one channel license, e.g. results with 1 and 2 give
        /// true; a null list gives false.
        /// </summary>
        private bool AnyHardwareWithMultipleChannelLicenses()
        {
            if (_licenseCalculations != null)
            {

                if (_licenseCalculations.Any(c => c.ChannelLicenses > 1))
                {
                    return true;
                }
            }
            return false;
        }

        private WarningPageContent GetVideoLossWarningContent()
        {
            string supportedDevicesString = OemResources.Instance.App.SupportedDeviceListUrl;

            var supportedDevicesLinks = new List<string>();
            var supportedDevicesLinksUrls = new List<Uri>();


            ContentLinkText content = null;
            // Returns null when there is no generator, the report is empty or the file cannot be
            // written.
            var reportUrl = GenerateAndSaveReport(supportedDevicesString);

            if (reportUrl != null)
            {
                supportedDevicesLinksUrls.Add(reportUrl);
                supportedDevicesLinks.Add(Resources.LicenseWarning_BodyLinkText);
                // The body's placeholder is rendered as a link to the local report file.
                content = new ContentLinkText(Resources.VideoLoss_Body, supportedDevicesLinks.ToArray(), supportedDevicesLinksUrls.ToArray());
            }
            else
            {
                LogManager.Write("Failed to generate license report.", TraceEventType.Error);
                // Without a report, the body's placeholder is filled with an empty string, so the
                // text shows no link.
                content = new ContentLinkText(string.Format(CultureInfo.InvariantCulture, Resources.VideoLoss_Body, string.Empty));
            }

            // Null when the OEM URL is blank or not absolute, which also drops the subheading
            // below.
            var subsection = GetSubSection(supportedDevicesString);

            // If we are missing the supported devices link then don't display the link...
            if (subsection != null)
            {
                return new WarningPageContent(
                    Resources.VideoLoss_Heading,
                    content,
                    Resources.WhatToDo_Subheading,
                    subsection,
                    VideoLossWarningRank);
            }

            return new WarningPageContent(
                Resources.VideoLoss_Heading,
                content,
                string.Empty,
                null,
                VideoLossWarningRank);
        }

        private WarningPageContent GetChargingMoreWarningContent()
        {
            // Unlike the video-loss page, the body is nothing but the report link, and it stays
            // null when the report cannot be made.
            string supportedDevicesString = OemResources.Instance.App.SupportedDeviceListUrl;
            ContentLinkText content = null;
            var subsection = GetSubSection(supportedDevicesString);

            var reportUrl = GenerateAndSaveReport(supportedDevicesString);
            if (reportUrl != null)
            {
                var supportedDevicesLinks = new List<string>();
                var supportedDevicesLinksUrls = new List<Uri>();
                supportedDevicesLinks.Add(Resources.LicenseWarning_BodyLinkText);
                supportedDevicesLinksUrls.Add(reportUrl);
                // The "{0}" text makes the whole body the link text.
                content = new ContentLinkText("{0}", supportedDevicesLinks.ToArray(), supportedDevicesLinksUrls.ToArray());
            }
            else
            {
                LogManager.Write("Failed to generate license report.", TraceEventType.Error);
            }

            // If we are missing the supported devices link then don't display the link...
            if (subsection != null)
            {
                return new WarningPageContent(
                    Resources.LicenseUseageHeading,
                    content,
                    Resources.WhatToDo_Subheading,
                    subsection,
                    ChargingMoreWarningRank);
            }

            return new WarningPageContent(
                Resources.LicenseUseageHeading,
                content,
                string.Empty,
                null,
                ChargingMoreWarningRank);
        }

        private static ContentLinkText GetSubSection(string supportedDevicesString)
        {
            Uri supportedDevices;
            // A relative value such as "devices.html" fails the absolute check and yields null.
            if (!string.IsNullOrWhiteSpace(supportedDevicesString) && Uri.TryCreate(supportedDevicesString, UriKind.Absolute, out supportedDevices))
            {
                var supportedDeviceLinks = new List<string>();
                supportedDeviceLinks.Add(Resources.LicenseWarning_DetailLinkText);

                var supportedDeviceUrls = new List<Uri>();
                supportedDeviceUrls.Add(supportedDevices);
                // "{0}" is passed as the first format argument so the placeholder survives for
                // ContentLinkText to turn into the link, while the company name fills the second
                // slot.
                return new ContentLinkText(
                    string.Format(CultureInfo.CurrentCulture, Resources.LicenseWarning_Detail, "{0}", OemResources.Instance.App.CompanyName),
                    supportedDeviceLinks.ToArray(),
                    supportedDeviceUrls.ToArray());
            }
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Installer can not fail")]
        private Uri GenerateAndSaveReport(string oemSupportedDevicesLink)
        {
            // Also null before BeforeActivate has created a generator, which happens only when a
            // warning applies.
            if (_reportGenerator == null) return null;
            // The OEM URL is passed to the generator under the OemLink key, even when it is blank.
            Dictionary<string, string> oemLink = new Dictionary<string, string>
                {{"OemLink", oemSupportedDevicesLink}};
            var report = _reportGenerator.GenerateReport(_licenseCalculations, _licenseDocument, oemLink);
            
            // If something changed under us and we are unable to generate a report, it's possible that the output will be 0-bytes.
            if (report == null || report.Length==0)
            {
                return null;
            }

            // The report is written as LicenseReport.html in the executing assembly's folder and
            // overwrites any earlier file there.
            var path = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "LicenseReport.html");

            try
            {
                File.WriteAllBytes(path, report);
                // A file Uri is returned so that it can serve as a clickable link on the page.
                return new Uri(path);
            }
            catch (Exception ex)
            {
                LogManager.Write("Failed to write license report to HTML file.", TraceEventType.Error);
                // The report bytes are logged as UTF-8 text, so their content is kept even when
                // the file cannot be written.
                LogManager.Write(Encoding.UTF8.GetString(report));
                LogManager.Write(ex);
            }
            return null;
        }
    }
}
