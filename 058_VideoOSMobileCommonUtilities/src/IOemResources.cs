using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Security;
using VideoOS.Utilities.OemResource;
using VideoOS.Utilities.Security;

namespace VideoOS.Mobile.CommonUtilities
{
    /// <summary>
    /// Define all OEM resources
    /// </summary>
    public interface IOemResources
    {
        #region Specific Properties (Mobile)

        /// <summary>
        /// [ReadOnly] Gets the mobile server's full name. This could more than "mobile server", e.g. "Company A mobile server".
        /// </summary>
        /// <value>The mobile server's full name.</value>
        string MobileServerFullProductName { get; }


        /// <summary>
        /// [ReadOnly] Gets the "mobile server" part of a mobile server's full name, without company.".
        /// </summary>
        /// <value>e.g. "mobile server" part of "Company A mobile server".</value>
        string MobileServerProductNameWithoutCompany { get; }

        #endregion Specific Properties (Mobile)

        #region Common Properties

        /// <summary>
        /// Gets the abs address.
        /// </summary>
        /// <value>The abs address.</value>
        string AbsAddress { get; }

        /// <summary>
        /// Gets the abs API alias.
        /// </summary>
        /// <value>The abs API alias.</value>
        string AbsApiAlias { get; }
        /// <summary>
        /// Gets the abs Is Enabled.
        /// </summary>
        /// <value>The abs Is Enabled.</value>
        bool AbsIsEnabled { get; }
        /// <summary>
        /// Gets the abs port.
        /// </summary>
        /// <value>The abs port.</value>
        int AbsPort { get; }
        /// <summary>
        /// Gets the abs redirect service centralized application link
        /// </summary>
        /// <value>The abs redirect service centralized application link.</value>
        string AbsRedirectServiceAppLink { get; }
        /// <summary>
        /// Gets the abs redirect service centralized store upload link
        /// </summary>
        /// <value>The abs redirect service centralized store upload link.</value>
        string AbsRedirectServiceStoreLink { get; }
        /// <summary>
        /// Gets the admin plugin log path.
        /// </summary>
        /// <value>The admin plugin log path.</value>
        string AdminPluginLogPath { get; }


        /// <summary>
        /// Gets the format for brand name database export URL
        /// </summary>
        /// <value>The URL.</value>
        string BrandNameDatabaseExportFormat { get; }

        /// <summary>
        /// Gets the communication alias.
        /// </summary>
        /// <value>The communication alias.</value>
        string CommunicationAlias { get; }

        /// <summary>
        /// Gets the company full name tray manager about box.
        /// </summary>
        /// <value>The company full name tray manager about box.</value>
        string CompanyFullNameTrayManagerAboutBox { get; }

        /// <summary>
        /// Gets the company full name upnp discovery.
        /// </summary>
        /// <value>The company full name upnp discovery.</value>
        string CompanyFullNameUpnpDiscovery { get; }

        /// <summary>
        /// Gets the company link in upnp discovery service.
        /// </summary>
        /// <value>The company link in upnp discovery service.</value>
        string CompanyLinkInUpnpDiscoveryService { get; }

        /// <summary>
        /// Gets the company link tray manager about box.
        /// </summary>
        /// <value>The company link tray manager about box.</value>
        string CompanyLinkTrayManagerAboutBox { get; }
        /// <summary>
        /// Gets the short name of the company.
        /// </summary>
        /// <value>The short name of the company.</value>
        string CompanyNameShort { get; }
        /// <summary>
        /// Gets the company short name upnp discovery.
        /// </summary>
        /// <value>The company short name upnp discovery.</value>
        string CompanyShortNameUpnpDiscovery { get; }

        /// <summary>
        /// Gets the embedded resource document as text.
        /// </summary>
        /// <value>The embedded resource document.</value>
        string EmbeddedResourceXml { get; }

        /// <summary>
        /// Gets a value indicating whether [enable footages feature].
        /// </summary>
        /// <value><c>true</c> if [enable footages feature]; otherwise, <c>false</c>.</value>
        bool EnableFootagesFeature { get; }

        /// <summary>
        /// Gets a value indicating whether [enable two steps verification].
        /// </summary>
        /// <value><c>true</c> if [enable two steps verification]; otherwise, <c>false</c>.</value>
        bool EnableTwoStepsVerification { get; }

        /// <summary>
        /// Gets a value indicating whether [enable user types feature].
        /// </summary>
        /// <value><c>true</c> if [enable user types feature]; otherwise, <c>false</c>.</value>
        bool EnableUserTypesFeature { get; }
        /// <summary>
        /// Gets a value indicating whether [enable maps feature].
        /// </summary>
        /// <value><c>true</c> if [enable maps feature]; otherwise, <c>false</c>.</value>
        bool EnableMapsFeature { get; }

        /// <summary>
        /// [ReadOnly] Gets a value indicating whether this instance is oemed.
        /// </summary>
        /// <value><c>true</c> if this instance is oemed; otherwise, <c>false</c>.</value>
        bool IsOemed { get; }

        /// <summary>
        /// Gets the management client data folder.
        /// </summary>
        /// <value>The management client data folder.</value>
        string ManagementClientDataFolder { get; }

        /// <summary>
        /// Gets the mobile client product name.
        /// </summary>
        /// <value> The mobile client product name. </value>
        string MobileClientProductName { get; }

        /// <summary>
        /// Gets the mobile product name.
        /// </summary>
        /// <value>The mobile product name.</value>
        string MobileProductName { get; }

        /// <summary>
        /// Gets the mobile server application name short.
        /// </summary>
        /// <value>The mobile server application name short.</value>
        string MobileServerApplicationNameShort { get; }
        /// <summary>
        /// Gets the mobile server current user registry key.
        /// </summary>
        /// <value>The mobile server current user registry key.</value>
        string MobileServerCurrentUserRegistryKey { get; }
        /// <summary>
        /// Gets the mobile server local machine registry key.
        /// </summary>
        /// <value>The mobile server local machine registry key.</value>
        string MobileServerLocalMachineRegistryKey { get; }

        /// <summary>
        /// Gets the name of the mobile server manager.
        /// </summary>
        /// <value>The name of the mobile server manager.</value>
        string MobileServerManagerName { get; }
        /// <summary>
        /// Gets the mobile server service description.
        /// </summary>
        /// <value>The mobile server service description.</value>
        string MobileServerServiceDescription { get; }

        /// <summary>
        /// Gets the mobile server tray controller gateway server icon.
        /// </summary>
        /// <value>The mobile server tray controller gateway server icon.</value>
        Icon MobileServerTrayControllerGatewayServerIcon { get; }
        /// <summary>
        /// Gets the mobile server tray controller mobile16 x16 icon.
        /// </summary>
        /// <value>The mobile server tray controller mobile16 x16 icon.</value>
        Icon MobileServerTrayControllerMobile16X16Icon { get; }
        /// <summary>
        /// Gets the mobile server tray controller mobile icon.
        /// </summary>
        /// <value>The mobile server tray controller mobile icon.</value>
        Icon MobileServerTrayControllerMobileIcon { get; }
        /// <summary>
        /// Gets the mobile server tray controller registry key.
        /// </summary>
        /// <value>The mobile server tray controller registry key.</value>
        string MobileServerTrayControllerRegistryKey { get; }
        /// <summary>
        /// Gets the mobile server tray controller service disconnected icon.
        /// </summary>
        /// <value>The mobile server tray controller service disconnected icon.</value>
        Icon MobileServerTrayControllerServiceDisconnectedIcon { get; }
        /// <summary>
        /// Gets the mobile server tray controller service missing icon.
        /// </summary>
        /// <value>The mobile server tray controller service missing icon.</value>
        Icon MobileServerTrayControllerServiceMissingIcon { get; }

        /// <summary>
        /// Gets the mobile server tray controller service pending icon.
        /// </summary>
        /// <value>The mobile server tray controller service pending icon.</value>
        Icon MobileServerTrayControllerServicePendingIcon { get; }
        /// <summary>
        /// Gets the mobile server tray controller service running icon.
        /// </summary>
        /// <value>The mobile server tray controller service running icon.</value>
        Icon MobileServerTrayControllerServiceRunningIcon { get; }
        /// <summary>
        /// Gets the mobile server tray controller service stopped icon.
        /// </summary>
        /// <value>The mobile server tray controller service stopped icon.</value>
        Icon MobileServerTrayControllerServiceStoppedIcon { get; }
        /// <summary>
        /// Gets the mobile server tray controller service stopping icon.
        /// </summary>
        /// <value>The mobile server tray controller service stopping icon.</value>
        Icon MobileServerTrayControllerServiceStoppingIcon { get; }

        /// <summary>
        /// Gets the mobile server tray log path.
        /// </summary>
        /// <value>The mobile server tray log path.</value>
        string MobileServerTrayLogPath { get; }

        /// <summary>
        /// Gets the name of the oem manifacturer program files folder.
        /// </summary>
        /// <value>The name of the oem manifacturer program files folder.</value>
        string OemManifacturerProgramFilesFolderName { get; }

        /// <summary>
        /// Gets the name of the oem vendor program data folder.
        /// </summary>
        /// <value>The name of the oem vendor program data folder.</value>
        string OemVendorProgramDataFolderName { get; }

        /// <summary>
        /// Gets the privacy guide page of the mobile products web site.
        /// </summary>
        /// <value>The Privacy Guide URL.</value>
        string PrivacyGuideUrl { get; }
        /// <summary>
        /// Gets the product help link tray manager.
        /// </summary>
        /// <value>The product help link tray manager.</value>
        string ProductHelpLinkTrayManager { get; }

        /// <summary>
        /// Gets the product help link upnp discovery service.
        /// </summary>
        /// <value>The product help link upnp discovery service.</value>
        string ProductHelpLinkUpnpDiscoveryService { get; }

        /// <summary>
        /// Gets the name of the product without company.
        /// </summary>
        /// <value>The name of the product without company.</value>
        string ProductNameWithoutCompany { get; }

        /// <summary>
        /// Gets the product version.
        /// </summary>
        /// <value>The product version.</value>
        string ProductVersion { get; }

        /// <summary>
        /// Gets the push notifications address.
        /// </summary>
        /// <value>The push notifications address.</value>
        string PushNotificationsAddress { get; }

        /// <summary>
        /// Gets the push notifications API alias.
        /// </summary>
        /// <value>The push notifications API alias.</value>
        string PushNotificationsApiAlias { get; }
        /// <summary>
        /// Gets a value indicating whether [push notifications enabled].
        /// </summary>
        /// <value><c>true</c> if [push notifications enabled]; otherwise, <c>false</c>.</value>
        bool PushNotificationsEnabled { get; }
        /// <summary>
        /// Gets the push notifications port.
        /// </summary>
        /// <value>The push notifications port.</value>
        int PushNotificationsPort { get; }
        /// <summary>
        /// Gets the name of the surveillance server product.
        /// </summary>
        /// <value>The name of the surveillance server product.</value>
        string SurveillanceServerProductName { get; }
        /// <summary>
        /// Gets the video push channel password.
        /// </summary>
        /// <value>The video push channel password.</value>
        string VideoPushChannelPassword { get; }

        /// <summary>
        /// Gets the web client accent color blue.
        /// </summary>
        /// <value>The web client accent color blue.</value>
        int WebClientAccentColorBlue { get; }
        /// <summary>
        /// Gets the web client accent color green.
        /// </summary>
        /// <value>The web client accent color green.</value>
        int WebClientAccentColorGreen { get; }

        /// <summary>
        /// Gets the web client accent color red.
        /// </summary>
        /// <value>The web client accent color red.</value>
        int WebClientAccentColorRed { get; }

        /// <summary>
        /// Gets the web client background image. This is the background image used on the login screen.
        /// </summary>
        /// <value>The web client background image.</value>
        Image WebClientBackgroundImage { get; }
        /// <summary>
        /// Gets the web client brand name database export package.
        /// </summary>
        /// <value>The web client brand name database export package.</value>
        string WebClientBrandNameDatabaseExportPackage { get; }

        /// <summary>
        /// Gets the web client bookmark help link.
        /// </summary>
        /// <value>The web client bookmark help link.</value>
        string WebClientBookmarkHelpLink { get; }

        /// <summary>
        /// Gets the name of the web client company.
        /// </summary>
        /// <value>The name of the web client company.</value>
        string WebClientCompanyFullName { get; }
        /// <summary>
        /// Gets the name of the web client company.
        /// </summary>
        /// <value>The name of the web client company.</value>
        string WebClientCompanyShortName { get; }
        /// <summary>
        /// Gets the web client favicon. This icon is the small icon displayed in the browser when navigating to the specified URL.
        /// </summary>
        /// <value>The web client favicon.</value>
        Icon WebClientFavicon { get; }

        /// <summary>
        /// Gets the web client help link.
        /// </summary>
        /// <value>The web client help link.</value>
        string WebClientHelpLink { get; }

        /// <summary>
        /// Gets a value indicating whether [web client is oemed].
        /// </summary>
        /// <value><c>true</c> if [web client is oemed]; otherwise, <c>false</c>.</value>
        bool WebClientIsOemed { get; }

        /// <summary>
        /// Gets the web client legal link.
        /// </summary>
        /// <value>The web client legal link.</value>
        string WebClientLegalLink { get; }
        /// <summary>
        /// Gets the web client logo image. This is the logo showed on the login page.
        /// </summary>
        /// <value>The web client logo image.</value>
        VectorGraphicsResource WebClientLogoImage { get; }

        /// <summary>
        /// Gets the name of the web client.
        /// </summary>
        /// <value>The name of the web client.</value>
        string WebClientName { get; }

        /// <summary>
        /// Gets the name of the web client name admin plugin.
        /// </summary>
        /// <value>The name of the web client name admin plugin.</value>
        string WebClientNameAdminPlugin { get; }

        /// <summary>
        /// Gets the name of the web client name tray manager.
        /// </summary>
        /// <value>The name of the web client name tray manager.</value>
        string WebClientNameTrayManager { get; }
        /// <summary>
        /// Gets the name of the web client product.
        /// </summary>
        /// <value>The name of the web client product.</value>
        string WebClientProductName { get; }

        /// <summary>
        /// Gets the name of the web client product name versioned.
        /// </summary>
        /// <value>The name of the web client product name versioned.</value>
        string WebClientProductNameVersioned { get; }
        /// <summary>
        /// Gets the web client product title.
        /// </summary>
        /// <value>The web client product title.</value>
        string WebClientProductTitle { get; }

        /// <summary>
        /// Gets the web client slogan image. This is the slogan showed on the login page.
        /// </summary>
        /// <value>The web client slogan image.</value>
        VectorGraphicsResource WebClientSloganImage { get; }


        /// <summary>
        /// Gets the company tile service URL.
        /// </summary>
        string CompanyTileServiceUrl { get; }

        #endregion Common Properties
    }
}
