/*
 * Builds the product's branding values from one ApplicationResources, whose case-insensitive
 * Strings table is keyed by property name. OemResources creates that object and every
 * product-specific resource object once, lazily, behind Instance, and hands each of them the same
 * ApplicationResources. ServiceResourcesBase composes each server's service name, %ProgramData%
 * folders and config path from the company name plus a fixed product name, and its tray icons are
 * stock system icons. Every value is computed on each property read, so a change made to the
 * Strings table shows up in later reads across all products.
 */
using System;
using System.Drawing;
using System.IO;
using VideoOS.Common.Integration.Oem;

namespace VideoOS.Common.Integration
{
    /// <summary>
    /// The product's names, folders and icons (the OEM branding); one instance per process.
    /// Names can be overridden per key through <see cref="ApplicationResources.LookupResourceString"/>'s table.
    /// </summary>
    public interface IOemResources
    {
        IApplicationResources App { get; }
        IServerResources Server { get; }
        IRecorderResources Recorder { get; }
        IFailoverServerResources FailoverServer { get; }
        ManagerResources Manager { get; }
        ManagementFailoverServerResources ManagementFailoverServer { get; }
        MobileServerResources MobileServer { get; }
        ReportWebServerResources ReportWebServer { get; }
        IncidentManagerResources IncidentManagerResources { get; }
    }

    public class OemResources : IOemResources
    {
        /// <summary>
        /// Lazy&lt;T&gt; with its default thread-safe mode runs the factory once, so concurrent
        /// first reads of Instance still share a single OemResources.
        /// </summary>
        private static readonly Lazy<OemResources> _instance = new Lazy<OemResources>(() => new OemResources());

        public static IOemResources Instance => _instance.Value;

        /// <summary>
        /// Protected, so outside code reaches the branding only through Instance, while subclasses
        /// can still call it. The ApplicationResources is created first because every other
        /// resource object reads its names from it, and all of them share that one instance.
        /// </summary>
        protected OemResources()
        {
            var app = new ApplicationResources();
            App = app;
            Server = new ServerResources(app);
            Recorder = new RecorderResources(app);
            FailoverServer = new FailoverServerResources(app);
            Manager = new ManagerResources(app);
            ManagementFailoverServer = new ManagementFailoverServerResources(app);
            MobileServer = new MobileServerResources(app);
            ReportWebServer = new ReportWebServerResources(app);
            IncidentManagerResources = new IncidentManagerResources(app);
        }

        /// <summary>
        /// Each property is get-only and assigned once in the constructor, so the set of resource
        /// objects never changes after construction.
        /// </summary>
        public IApplicationResources App { get; }
        public IServerResources Server { get; }
        public IRecorderResources Recorder { get; }
        public IFailoverServerResources FailoverServer { get; }
        /// <summary>
        /// These five are exposed as concrete classes here and in IOemResources, so callers reach
        /// their members without a cast.
        /// </summary>
        public ManagerResources Manager { get; }
        public ManagementFailoverServerResources ManagementFailoverServer { get; }
        public MobileServerResources MobileServer { get; }
        public ReportWebServerResources ReportWebServer { get; }
        public IncidentManagerResources IncidentManagerResources { get; }
    }

    public interface IApplicationResources
    {
        string CompanyName { get; }
        string ProductNameWithoutCompany { get; }
        string VendorCode { get; }
        bool IsOem { get; }
        bool MSFailoverSupported { get; }
        string AppBit64 { get; }
        string FailoverManagementServerInstallDirectory { get; }
        string PrivacyGuideUrl { get; }
        string RecorderSecurityKnowledgebaseUrl { get; }
        string StartMenuShortcutAdminInstallationPageDisplayName { get; }
        string StartMenuShortcutInstallationPageDisplayName { get; }
        string SupportedDeviceListUrl { get; }
        string SystemRequirementsUrl { get; }
        string Version { get; }
        string LookupResourceString(string name);
    }

    /// <summary>
    /// Product-wide names. Every value is looked up by its property name in <see cref="Strings"/>, so an OEM build
    /// changes a name by setting that key.
    /// </summary>
    public class ApplicationResources : IApplicationResources
    {
        /// <summary>
        /// Keys are compared ordinally and ignoring case, so "companyname" finds the "CompanyName"
        /// entry. Because the collection initializer uses the indexer, a repeated key overwrites
        /// the earlier value instead of throwing. The Legacy, Healthcare and Hospital entries are
        /// read by no property of this class and are reachable only through LookupResourceString.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> Strings { get; } =
            new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                ["CompanyName"] = "VideoOS",
                ["ProductNameWithoutCompany"] = "Video Management Software",
                ["LegacyApplicationName"] = "VideoOS Enterprise",
                ["VendorCode"] = "VOS",
                ["AppBit64"] = "(64-bit)",
                ["FailoverManagementServerInstallDirectory"] = "Management Server Failover",
                ["SupportUrl"] = "https://localhost/support/",
                ["HealthcareApplicationFullName"] = "VideoOS Healthcare",
                ["HealthcareApplicationShortName"] = "Healthcare",
                ["HospitalAssistBundleName"] = "Hospital Assist",
            };

        /// <summary>
        /// An unknown key yields string.Empty rather than null or an exception, so composed names
        /// still build. For example, an empty CompanyName turns the installation page name into "
        /// Installation Page". A null name makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public string LookupResourceString(string name)
        {
            string value;
            return Strings.TryGetValue(name, out value) ? value : string.Empty;
        }

        public string CompanyName => LookupResourceString(nameof(CompanyName));
        public string ProductNameWithoutCompany => LookupResourceString(nameof(ProductNameWithoutCompany));
        public string VendorCode => LookupResourceString(nameof(VendorCode));
        /// <summary>
        /// Compares ordinally with the default company name. The default table gives false, while
        /// any other value, even a different casing such as "videoos", makes the product count as
        /// OEM.
        /// </summary>
        public bool IsOem => !string.Equals(CompanyName, "VideoOS", StringComparison.Ordinal);
        public bool MSFailoverSupported => true;
        public string AppBit64 => LookupResourceString(nameof(AppBit64));
        public string FailoverManagementServerInstallDirectory => LookupResourceString(nameof(FailoverManagementServerInstallDirectory));
        public string PrivacyGuideUrl => SupportUrl("privacy");
        public string RecorderSecurityKnowledgebaseUrl => SupportUrl("recorder-security");
        /// <summary>
        /// Both shortcut names follow the CompanyName entry, because they are built on each read.
        /// </summary>
        public string StartMenuShortcutAdminInstallationPageDisplayName => CompanyName + " Administrator Installation Page";
        public string StartMenuShortcutInstallationPageDisplayName => CompanyName + " Installation Page";
        public string SupportedDeviceListUrl => SupportUrl("devices");
        public string SystemRequirementsUrl => SupportUrl("system-requirements");
        /// <summary>
        /// CustomerExperienceProgramUrl and SupportPortalUrl are not part of IApplicationResources.
        /// ManagerResources and ManagementFailoverServerResources can read them because they hold
        /// the concrete class.
        /// </summary>
        public string CustomerExperienceProgramUrl => SupportUrl("customer-experience");
        public string SupportPortalUrl => LookupResourceString("SupportUrl");

        /// <summary>The version of the running product, "major.minor" (the entry assembly, else this one).</summary>
        public string Version => (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(ApplicationResources).Assembly).GetName().Version.ToString(2);

        /// <summary>%ProgramData%\CompanyName</summary>
        public string CommonApplicationDataFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CompanyName);

        /// <summary>
        /// Appends the topic directly, with no separator, so the SupportUrl entry must end in "/".
        /// For example, an entry ending in "/support/" gives ".../support/privacy". An empty entry
        /// leaves only the bare topic.
        /// </summary>
        private string SupportUrl(string topic) => LookupResourceString("SupportUrl") + topic;
    }

    /// <summary>Names and folders shared by every server product: %ProgramData%\Company\Product with a config file and a secure subfolder.</summary>
    public abstract class ServiceResourcesBase
    {
        /// <summary>
        /// Each subclass fixes productName and configFileName, and app is the instance that
        /// OemResources shares among all products.
        /// </summary>
        protected ServiceResourcesBase(ApplicationResources app, string productName, string configFileName)
        {
            AppResources = app;
            ProductName = productName;
            ConfigFileName = configFileName;
        }

        protected ApplicationResources AppResources { get; }
        protected string ProductName { get; }

        /// <summary>
        /// ApplicationName, FullName and ServiceName all come out the same. For example, "VideoOS"
        /// + " " + "Recording Server" gives "VideoOS Recording Server".
        /// </summary>
        public string ApplicationName => AppResources.CompanyName + " " + ProductName;
        public string ApplicationNameSimple => ProductName;
        public string FullName => ApplicationName;
        public string ServiceName => AppResources.CompanyName + " " + ProductName;
        public string StartMenuShortcutTrayControllerDisplayName => ProductName + " Manager";
        /// <summary>
        /// Nests the product folder under the company folder, for example
        /// %ProgramData%\VideoOS\Management Server. SecureDataFolder and ConfigFilePath are built
        /// on it, so all three follow a change of CompanyName.
        /// </summary>
        public string CommonApplicationDataFolder => Path.Combine(AppResources.CommonApplicationDataFolder, ProductName);
        public string SecureFolderName => "Secure";
        public string SecureDataFolder => Path.Combine(CommonApplicationDataFolder, SecureFolderName);
        public string ConfigFileName { get; }
        public string ConfigFilePath => Path.Combine(CommonApplicationDataFolder, ConfigFileName);
        /// <summary>
        /// Has no drive or root (for example "VideoOS\Management Server"), so it is relative to
        /// whatever base folder it is joined with.
        /// </summary>
        public string DefaultInstallDir => Path.Combine(AppResources.CompanyName, ProductName);

        /// <summary>
        /// The icons are stock system icons, and Starting and Stopping both use Information, so
        /// those two states show the same icon.
        /// </summary>
        public Icon TrayIconIndeterminate => SystemIcons.Question;
        public Icon TrayIconRunning => SystemIcons.Application;
        public Icon TrayIconRunningDisconnected => SystemIcons.Warning;
        public Icon TrayIconStarting => SystemIcons.Information;
        public Icon TrayIconStopped => SystemIcons.Error;
        public Icon TrayIconStopping => SystemIcons.Information;
    }

    public interface IServerResources
    {
        string ApplicationName { get; }
        string ApplicationNameSimple { get; }
        string FullName { get; }
        string ServiceName { get; }
        string CommonApplicationDataFolder { get; }
        string ConfigFilePath { get; }
        string DefaultInstallDir { get; }
        string OldDefaultInstallDir { get; }
        string ManagementServerServiceName { get; }
        string EventServerServiceName { get; }
        string LogServerServiceName { get; }
        string DataCollectorServiceName { get; }
        string StartMenuShortcutTrayControllerDisplayName { get; }
        Icon ServerIcon { get; }
        Icon TrayIconIndeterminate { get; }
        Icon TrayIconRunning { get; }
        Icon TrayIconStarting { get; }
        Icon TrayIconStopped { get; }
        Icon TrayIconStopping { get; }
    }

    /// <summary>The management server.</summary>
    public class ServerResources : ServiceResourcesBase, IServerResources
    {
        /// <summary>
        /// With the default table, ServiceName and ManagementServerServiceName are both "VideoOS
        /// Management Server", and ConfigFilePath ends in "Management Server\ServerConfig.xml".
        /// </summary>
        public ServerResources(ApplicationResources app) : base(app, "Management Server", "ServerConfig.xml") { }

        /// <summary>
        /// Keeps the company folder but uses "Enterprise Server" as the product folder, giving
        /// "VideoOS\Enterprise Server". Like DefaultInstallDir, it is a relative path.
        /// </summary>
        public string OldDefaultInstallDir => Path.Combine(AppResources.CompanyName, "Enterprise Server");
        public string ManagementServerServiceName => ServiceName;
        /// <summary>
        /// These service names are fixed suffixes on the company name and are not read from the
        /// resource objects of those servers.
        /// </summary>
        public string EventServerServiceName => AppResources.CompanyName + " Event Server";
        public string LogServerServiceName => AppResources.CompanyName + " Log Server";
        public string DataCollectorServiceName => AppResources.CompanyName + " Data Collector Server";
        public Icon ServerIcon => SystemIcons.Application;
    }

    public interface IRecorderResources
    {
        string ApplicationName { get; }
        string ServiceName { get; }
        string CommonApplicationDataFolder { get; }
        string ConfigFileName { get; }
        string ConfigFilePath { get; }
        string InstancesFolder { get; }
        string SecureDataFolder { get; }
        string SecureFolderName { get; }
        string StartMenuShortcutTrayControllerDisplayName { get; }
        Icon RecorderIcon { get; }
        Icon TrayIconIndeterminate { get; }
        Icon TrayIconRunning { get; }
        Icon TrayIconRunningDisconnected { get; }
        Icon TrayIconStarting { get; }
        Icon TrayIconStopped { get; }
        Icon TrayIconStopping { get; }
    }

    /// <summary>The recording server; further instances keep their data under InstancesFolder\n.</summary>
    public class RecorderResources : ServiceResourcesBase, IRecorderResources
    {
        /// <summary>
        /// With the default table, ConfigFilePath is %ProgramData%\VideoOS\Recording
        /// Server\RecorderConfig.xml.
        /// </summary>
        public RecorderResources(ApplicationResources app) : base(app, "Recording Server", "RecorderConfig.xml") { }

        /// <summary>
        /// Lies inside the recording server's data folder, next to its config file:
        /// %ProgramData%\VideoOS\Recording Server\Instances.
        /// </summary>
        public string InstancesFolder => Path.Combine(CommonApplicationDataFolder, "Instances");
        public Icon RecorderIcon => SystemIcons.Application;
    }

    /// <summary>The failover recording server.</summary>
    public class FailoverServerResources : ServiceResourcesBase, IFailoverServerResources
    {
        /// <summary>
        /// Fulfils IFailoverServerResources through the inherited members, adding only
        /// FailoverServerIcon.
        /// </summary>
        public FailoverServerResources(ApplicationResources app) : base(app, "Failover Server", "FailoverConfig.xml") { }

        public Icon FailoverServerIcon => SystemIcons.Application;
    }

    /// <summary>
    /// Not a ServiceResourcesBase; it keeps the shared ApplicationResources only to pass on its
    /// URLs.
    /// </summary>
    public class ManagerResources
    {
        private readonly ApplicationResources _app;
        public ManagerResources(ApplicationResources app) { _app = app; }

        public string ApplicationNameShort => "Management Client";
        /// <summary>
        /// Returns null instead of throwing when the composed text is not an absolute URI. For
        /// example, with an empty SupportUrl entry the text is just "customer-experience", which is
        /// relative, so the result is null.
        /// </summary>
        public Uri CustomerExperienceProgramUrl => Uri.TryCreate(_app.CustomerExperienceProgramUrl, UriKind.Absolute, out Uri url) ? url : null;
        public string SupportPortalUrl => _app.SupportPortalUrl;
    }

    public class ManagementFailoverServerResources
    {
        private readonly ApplicationResources _app;
        public ManagementFailoverServerResources(ApplicationResources app) { _app = app; }

        /// <summary>
        /// Appends the major.minor version of ApplicationResources.Version, giving for example
        /// "Management Server Failover 23.2".
        /// </summary>
        public string FailoverManagementServerNameSimpleWithVersion => "Management Server Failover " + _app.Version;
        public string SupportPortalUrl => _app.SupportPortalUrl;
        public Icon FailoverManagementServerDesktopIcon => SystemIcons.Application;
    }

    /// <summary>
    /// The mobile names are fixed strings: neither the company name nor the Strings table affects
    /// them.
    /// </summary>
    public class MobileServerResources
    {
        public MobileServerResources(ApplicationResources app) { }

        public string MobileProductName => "Mobile";
        public string MobileServerName => "Mobile Server";
        public string MobileClientNameShort => "Mobile";
        public string WebClientName => "Web Client";
        public string WebClientNameShort => "Web Client";
    }

    /// <summary>
    /// Only the inherited members are available, for example the service name "VideoOS Report Web
    /// Server" and the config file ReportWebServerConfig.xml.
    /// </summary>
    public class ReportWebServerResources : ServiceResourcesBase
    {
        public ReportWebServerResources(ApplicationResources app) : base(app, "Report Web Server", "ReportWebServerConfig.xml") { }
    }

    /// <summary>
    /// The application name is a fixed string that the Strings table does not affect.
    /// </summary>
    public class IncidentManagerResources
    {
        public IncidentManagerResources(ApplicationResources app) { }

        public string IncidentManagerApplicationName => "Incident Manager";
    }
}
