using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Security;
using System.Xml;
using System.IO;
using VideoOS.Utilities.OemResource;
using VideoOS.Utilities.Security;

namespace VideoOS.Mobile.CommonUtilities
{
    /// <summary>
    /// Get all OEM resources
    /// </summary>
    public class OemResources : IOemResources
    {
        #region Specific Properties

        /// <summary>
        /// [ReadOnly] Gets the mobile server's full name. This could more than "mobile server", e.g. "Company A mobile server".
        /// </summary>
        /// <value>The mobile server's full name.</value>
        public string MobileServerFullProductName
        {
            // Example: CompanyNameShort "X" and ProductNameWithoutCompany "Y" give "X Y Mobile
            // Server". A missing key appears as its bracketed placeholder, e.g.
            // "[CompanyNameShort] Y Mobile Server".
            get { return CompanyNameShort + " " + MobileServerProductNameWithoutCompany; }
        }

        /// <summary>
        /// [ReadOnly] Gets the "mobile server" part of a mobile server's full name, without company.".
        /// </summary>
        /// <value>e.g. "mobile server" part of "Company A mobile server".</value>
        public string MobileServerProductNameWithoutCompany
        {
            // Fixed English suffix, not read from the resource file.
            get { return ProductNameWithoutCompany + " Mobile Server"; }
        }

        #endregion Specific Properties

        #region Common Properties

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string AbsAddress
        {
            // The key is "AbsString", not the property name, so renaming the property does not
            // rename the key.
            get { return GetResourceString("AbsString"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string AbsApiAlias
        {
            get { return GetResourceString("AbsApiAlias"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public bool AbsIsEnabled
        {
            get { return GetResourceBool("AbsIsEnabled"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public int AbsPort
        {
            // 0 when the key is absent; see GetResourceInt for values that are not ints.
            get { return GetResourceInt("AbsPort"); }
        }
        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string AbsRedirectServiceAppLink
        {
            get { return GetResourceString("AbsRedirectServiceAppLink"); }
        }
        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string AbsRedirectServiceStoreLink
        {
            get { return GetResourceString("AbsRedirectServiceStoreLink"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string AdminPluginLogPath
        {
            // Machine-wide CommonApplicationData, e.g. Path.Combine(CommonApplicationData,
            // vendorFolder, managementFolder, "Logs"). The folder names come from the shared
            // Instance, not from this object.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Instance.OemVendorProgramDataFolderName, Instance.ManagementClientDataFolder, @"Logs"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string BrandNameDatabaseExportFormat
        {
            get { return GetResourceString("BrandNameDatabaseExportFormat"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string CompanyFullNameAdminPlugin
        {
            get { return GetResourceString("CompanyFullNameAdminPlugin"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string CompanyFullNameTrayManagerAboutBox
        {
            get { return GetResourceString("CompanyFullNameTrayManagerAboutBox"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string CompanyFullNameUpnpDiscovery
        {
            get { return GetResourceString("CompanyFullNameUpnpDiscovery"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string CompanyTileServiceUrl
        {
            // The property name and its key "CompanyGisMapServiceFullUrl" differ; keep the key
            // when renaming.
            get { return GetResourceString("CompanyGisMapServiceFullUrl"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string CompanyLinkInUpnpDiscoveryService
        {
            get { return GetResourceString("CompanyLinkInUpnpDiscoveryService"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string CompanyLinkTrayManagerAboutBox
        {
            get { return GetResourceString("CompanyLinkTrayManagerAboutBox"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string CompanyNameShort
        {
            get { return GetResourceString("CompanyNameShort"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string CompanyShortNameUpnpDiscovery
        {
            get { return GetResourceString("CompanyShortNameUpnpDiscovery"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public bool EnableFootagesFeature
        {
            get { return GetResourceBool("EnableFootagesFeature"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public bool EnableTwoStepsVerification
        {
            get { return GetResourceBool("EnableTwoStepsVerification"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public bool EnableUserTypesFeature
        {
            get { return GetResourceBool("EnableUserTypesFeature"); }
        }
        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public bool EnableMapsFeature
        {
            get { return GetResourceBool("EnableMapsFeature"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public bool IsOemed
        {
            get { return GetResourceBool("IsOemed"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string InstallerCaptionText
        {
            get { return GetResourceString("InstallerCaptionText"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string CommunicationAlias
        {
            get { return GetResourceString("CommunicationAlias"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string ManagementClientDataFolder
        {
            get { return GetResourceString("ManagementClientDataFolder"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string MobileServerManagerName
        {
            get { return GetResourceString("MobileServerManagerName"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string MobileServerCurrentUserRegistryKey
        {
            get { return GetResourceString("MobileServerCurrentUserRegistryKey"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string MobileServerLocalMachineRegistryKey
        {
            get { return GetResourceString("MobileServerLocalMachineRegistryKey"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string MobileServerServiceDescription
        {
            get { return GetResourceString("MobileServerServiceDescription"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string MobileServerApplicationNameShort
        {
            get { return GetResourceString("MobileServerApplicationNameShort"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string MobileClientProductName
        {
            get { return GetResourceString("MobileClientProductName"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string MobileProductName
        {
            get { return GetResourceString("MobileProductName"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string MobileServerTrayControllerRegistryKey
        {
            get { return GetResourceString("MobileServerTrayControllerRegistryKey"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public Icon MobileServerTrayControllerMobile16X16Icon
        {
            // Tray icon keys drop the "MobileServer" prefix that the property names carry.
            get { return GetResourceIcon("TrayControllerMobile16X16Icon"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public Icon MobileServerTrayControllerGatewayServerIcon
        {
            get { return GetResourceIcon("TrayControllerGatewayServerIcon"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public Icon MobileServerTrayControllerServiceStoppedIcon
        {
            get { return GetResourceIcon("TrayControllerServiceStoppedIcon"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public Icon MobileServerTrayControllerServiceRunningIcon
        {
            get { return GetResourceIcon("TrayControllerServiceRunningIcon"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public Icon MobileServerTrayControllerServicePendingIcon
        {
            get { return GetResourceIcon("TrayControllerServicePendingIcon"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public Icon MobileServerTrayControllerServiceStoppingIcon
        {
            get { return GetResourceIcon("TrayControllerServiceStoppingIcon"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public Icon MobileServerTrayControllerServiceDisconnectedIcon
        {
            get { return GetResourceIcon("TrayControllerServiceDisconnectedIcon"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public Icon MobileServerTrayControllerServiceMissingIcon
        {
            get { return GetResourceIcon("TrayControllerServiceMissingIcon"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public Icon MobileServerTrayControllerMobileIcon
        {
            // The key has "Service" in it ("TrayControllerServiceMobileIcon") although the
            // property name does not.
            get { return GetResourceIcon("TrayControllerServiceMobileIcon"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string MobileServerTrayLogPath
        {
            // Per-user roaming ApplicationData, unlike AdminPluginLogPath which uses the
            // machine-wide folder.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), OemVendorProgramDataFolderName, MobileServerProductNameWithoutCompany, @"Logs"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string PrivacyGuideUrl
        {
            get { return GetResourceString("PrivacyGuideUrl"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string ProductHelpLinkTrayManager
        {
            get { return GetResourceString("ProductHelpLinkTrayManager"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string ProductHelpLinkUpnpDiscoveryService
        {
            get { return GetResourceString("ProductHelpLinkUpnpDiscoveryService"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string ProductVersion
        {
            get { return GetResourceString("ProductVersion"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string ProductNameWithoutCompany
        {
            get { return GetResourceString("ProductNameWithoutCompany"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string PushNotificationsAddress
        {
            get { return GetResourceString("PushNotificationsAddress"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string PushNotificationsApiAlias
        {
            get { return GetResourceString("PushNotificationsApiAlias"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public bool PushNotificationsEnabled
        {
            get { return GetResourceBool("PushNotificationsEnabled"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public int PushNotificationsPort
        {
            get { return GetResourceInt("PushNotificationsPort"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string OemManifacturerProgramFilesFolderName
        {
            get { return GetResourceString("OemManifacturerProgramFilesFolderName"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string OemVendorProgramDataFolderName
        {
            get { return GetResourceString("OemVendorProgramDataFolderName"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string SurveillanceServerProductName
        {
            get { return GetResourceString("SurveillanceServerProductName"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string VideoPushChannelPassword
        {
            get { return GetResourceString("VideoPushChannelPassword"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public int WebClientAccentColorBlue
        {
            get { return GetResourceInt("WebClientAccentColorBlue"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public int WebClientAccentColorGreen
        {
            get { return GetResourceInt("WebClientAccentColorGreen"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public int WebClientAccentColorRed
        {
            get { return GetResourceInt("WebClientAccentColorRed"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientBrandNameDatabaseExportPackage
        {
            get { return GetResourceString("WebClientBrandNameDatabaseExportPackage"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientBookmarkHelpLink
        {
            get { return GetResourceString("WebClientBookmarkHelpLink"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientCompanyFullName
        {
            get { return GetResourceString("WebClientCompanyFullName"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientCompanyShortName
        {
            get { return GetResourceString("WebClientCompanyShortName"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientHelpLink
        {
            get { return GetResourceString("WebClientHelpLink"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public bool WebClientIsOemed
        {
            get { return GetResourceBool("WebClientIsOemed"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientLegalLink
        {
            get { return GetResourceString("WebClientLegalLink"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientNameAdminPlugin
        {
            get { return GetResourceString("WebClientNameAdminPlugin"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientNameTrayManager
        {
            get { return GetResourceString("WebClientNameTrayManager"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientName
        {
            get { return GetResourceString("WebClientName"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientProductName
        {
            get { return GetResourceString("WebClientProductName"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientProductNameVersioned
        {
            get { return GetResourceString("WebClientProductNameVersioned"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public string WebClientProductTitle
        {
            get { return GetResourceString("WebClientProductTitle"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public Image WebClientBackgroundImage
        {
            get { return GetResourceImage("WebClientBackgroundImage"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public Icon WebClientFavicon
        {
            get { return GetResourceIcon("WebClientFavicon"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public VectorGraphicsResource WebClientLogoImage
        {
            get { return GetResourceVectorGraphics("WebClientLogoImage"); }
        }

        /// <summary>
        /// <see cref="IOemResources"/>
        /// </summary>
        public VectorGraphicsResource WebClientSloganImage
        {
            get { return GetResourceVectorGraphics("WebClientSloganImage"); }
        }

        #endregion Common Properties

        #region Private methods and variables

        private const string ResourceFilename = "resources.xml";

        /// <summary>
        /// Always set by the time the constructor returns, because LoadAndValidate throws when
        /// nothing could be loaded.
        /// </summary>
        private OemResourcePackage _oemResourcePackage;

        /// <summary>
        /// Stays null until a construction succeeds.
        /// </summary>
        private static OemResources _instance;

        private static readonly object _instanceLocker = new object();

        /// <summary>Assembly holding the embedded resource file</summary>
        public static Assembly EmbeddedResourceAssembly = Assembly.GetExecutingAssembly();

        /// <summary>Namespace path of the embedded resource file</summary>
        public static string EmbeddedResourcePath = "VideoOS.Mobile.CommonUtilities";

        /// <summary>
        /// Gets the single shared instance of the OEM resources.
        /// </summary>
        public static IOemResources Instance
        {
            get
            {
                // The unlocked check skips the lock once the instance exists.
                if (_instance == null)
                {
                    lock (_instanceLocker)
                    {
                        // Re-checked under the lock so two threads that both saw null build only
                        // one instance.
                        if (_instance == null)
                        {
                            // If the constructor throws (no file, bad signature), _instance stays
                            // null and the next access tries the whole load again.
                            _instance = new OemResources();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Create a wrapper over OEM resource config file (called resources.xml)
        /// </summary>
        private OemResources()
        {
            // Loading and signature checking happen here, so any failure surfaces on the first
            // Instance access.
            LoadAndValidate();
        }

        /// <summary>
        /// Load and validate resource config file, from the folder or from embedded resources
        /// </summary>
        private void LoadAndValidate()
        {
            bool loaded = false;
            var xmlDoc = new XmlDocument();
            // The file on disk is tried first. Any exception (missing file, unreadable file,
            // malformed XML) is swallowed so the embedded copy gets a chance.
            try
            {
                if (!loaded)
                {
                    xmlDoc.Load(ResourceFilePath);
                    loaded = true;
                }
            }
            catch (Exception)
            {
            }
            // The embedded copy is used only when the disk file failed. Its errors are swallowed
            // too and reported by the throw below.
            try
            {
                if (!loaded)
                {
                    xmlDoc.LoadXml(EmbeddedResourceXml);
                    loaded = true;
                }
            }
            catch (Exception)
            {
            }
            // Reached only when neither source produced a parsable document.
            if (!loaded) throw new FileNotFoundException("resources.xml not found neither in folder, or as embedded resource");
            
            // Assigned before validation. If validation throws, the constructor fails and the
            // object is never published through Instance.
            _oemResourcePackage = new OemResourcePackage(xmlDoc);
            
            // This checks whichever source loaded. A disk file with an invalid signature throws;
            // it does not fall back to the embedded copy.
            if (!_oemResourcePackage.ValidateSignature())
            {
                throw new SecurityException("The OEM resource file is signed with an invalid signature.");
            }
        }

        /// <summary>Embedded document</summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
                         Justification = "Required by API")]
        public String EmbeddedResourceXml
        {
            get
            {
                string text = String.Empty;
                // The manifest name is the namespace path plus the file name, e.g.
                // "VideoOS.Mobile.CommonUtilities.resources.xml". EmbeddedResourceAssembly and
                // EmbeddedResourcePath are read at call time. Changing them after the singleton is
                // built does not change the resources it already loaded.
                using (Stream stream = EmbeddedResourceAssembly.GetManifestResourceStream(EmbeddedResourcePath + "." + "resources.xml"))
                {
                    // When the resource is absent the stream is null and StreamReader throws
                    // ArgumentNullException; LoadAndValidate catches it.
                    using (var reader = new StreamReader(stream))
                    {
                        text = reader.ReadToEnd();
                    }
                }
                return text;
            }
        }

        private static String ResourceFilePath
        {
            get
            {
                // First test if there is a file next to the executing assembly
                string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // A file beside the executing assembly takes priority over any AppDomain location.
                if (!File.Exists(Path.Combine(folder, ResourceFilename)))
                {
                    // If not there, use the normal AppDomain logic to locate the file
                    folder = AppDomain.CurrentDomain.BaseDirectory;
                    // Without a RelativeSearchPath the AppDomain base directory is used as is.
                    if (!String.IsNullOrEmpty(AppDomain.CurrentDomain.RelativeSearchPath))
                    {
                        // A rooted search path replaces the base directory entirely.
                        if (Path.IsPathRooted(AppDomain.CurrentDomain.RelativeSearchPath))
                        {
                            folder = AppDomain.CurrentDomain.RelativeSearchPath;
                        }
                        else
                        {
                            // A relative search path is resolved against the base directory;
                            // DirectoryInfo.FullName normalizes segments such as "..".
                            folder = new DirectoryInfo(Path.Combine(folder, AppDomain.CurrentDomain.RelativeSearchPath)).FullName;
                        }
                    }
                }

                // The returned path is not checked for existence. If it is missing,
                // XmlDocument.Load throws and LoadAndValidate falls back to the embedded copy.
                return Path.Combine(folder, ResourceFilename);
            }
        }


        /// <summary>
        /// Get the resource string identified by a name. The resource can
        /// either be embedded in the assembly or located in an XML file next to the executing assembly.
        /// </summary>
        /// <param name="name">Name of resource (case insensitive).</param>
        /// <returns>If the resource can be found, it is returned, otherwise an error string.</returns>
        private string GetResourceString(string name = "")
        {
            if (_oemResourcePackage == null)
            {
                // Text placeholders instead of null, so a missing value shows up visibly wherever
                // the string is displayed.
                return "[_oemResourcePackage is null ]";
            }
            OemResourceItemBase item = _oemResourcePackage.GetResourceItem(name);
            if (item == null)
            {
                // Example: a missing "WebClientName" yields "[WebClientName]". GetResourceBool
                // reads any placeholder as false.
                return "[" + name + "]";
            }
            // This is null, not a placeholder, when the item exists but holds a non-string value.
            return item.ResourceValueAsObject as string;
        }

        /// <summary>
        /// Get the resource Icon identified by a name. The resource can
        /// either be embedded in the assembly or located in an XML file next to the executing assembly.
        /// </summary>
        /// <param name="name">Name of resource (case insensitive).</param>
        /// <returns>If the resource can be found, it is returned, otherwise is null.</returns>
        private Icon GetResourceIcon(string name = "")
        {
            if (_oemResourcePackage == null)
            {
                return null;
            }
            OemResourceItemBase item = _oemResourcePackage.GetResourceItem(name);
            if (item == null)
            {
                // Null for a missing key; callers must handle a null icon.
                return null;
            }
            // Null too when the stored value is not an Icon.
            return item.ResourceValueAsObject as Icon;
        }

        /// <summary>
        /// Get the resource Image identified by a name.The resource can
        /// either be embedded in the assembly or located in an XML file next to the executing assembly.
        /// </summary>
        /// <param name="name">Name of resource (case insensitive).</param>
        /// <returns>If the resource can be found, it is returned, otherwise is null.</returns>
        private Image GetResourceImage(string name = "")
        {
            if (_oemResourcePackage == null)
            {
                return null;
            }
            OemResourceItemBase item = _oemResourcePackage.GetResourceItem(name);
            if (item == null)
            {
                return null;
            }
            // Null when the stored value is not an Image, just as for a missing key.
            return item.ResourceValueAsObject as Image;
        }

        /// <summary>
        /// Get the resource vector graphics identified by a name The resource can
        /// either be embedded in the assembly or located in an XML file next to the executing assembly.
        /// </summary>
        /// <param name="name">Name of resource (case insensitive).</param>
        /// <returns>If the resource can be found, it is returned, otherwise is null.</returns>
        public VectorGraphicsResource GetResourceVectorGraphics(string name = "")
        {
            if (_oemResourcePackage == null)
            {
                return null;
            }
            OemResourceItemBase item = _oemResourcePackage.GetResourceItem(name);
            if (item == null)
            {
                return null;
            }
            // Null when the stored value is not a VectorGraphicsResource, just as for a missing
            // key.
            return item.ResourceValueAsObject as VectorGraphicsResource;
        }

        /// <summary>
        /// Get the resource Bool identified by a name The resource can
        /// either be embedded in the assembly or located in an XML file next to the executing assembly.
        /// </summary>
        /// <param name="name">Name of resource (case insensitive).</param>
        /// <returns>If the resource can be found and interpreted as a boolean, the boolean value is returned,
        /// otherwise false is returned.</returns>
        bool GetResourceBool(string name = "")
        {
            string resourceString = GetResourceString(name);
            // Only "true" in any casing gives true. "1", "yes", null and bracketed placeholders
            // all give false.
            return string.Compare(resourceString, "true", StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        /// <summary>
        /// Get the resource Int identified by a name The resource can
        /// either be embedded in the assembly or located in an XML file next to the executing assembly.
        /// </summary>
        /// <param name="name">Name of resource (case insensitive).</param>
        /// <returns>If the resource can be found, it is returned, otherwise is 0.</returns>
        int GetResourceInt(string name = "")
        {
            if (_oemResourcePackage == null)
            {
                return 0;
            }
            OemResourceItemBase item = _oemResourcePackage.GetResourceItem(name);
            if (item == null)
            {
                // A missing key gives 0, which callers cannot tell apart from a stored 0.
                return 0;
            }
            // An unboxing cast: the stored object must be a boxed int. A string such as "8080" or
            // a boxed long throws InvalidCastException, and a null value throws
            // NullReferenceException.
            return (int)item.ResourceValueAsObject;
        }
        #endregion Private methods and variables
    }
}
