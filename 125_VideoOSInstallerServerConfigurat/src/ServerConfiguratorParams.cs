namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    /// <summary>
    /// Names of installer properties; they must match the names the setup package passes in.
    /// </summary>
    public static class ServerParameterNames
    {
        /// <summary>
        /// Name of the setting that identifies the destination directory
        /// </summary>
        public const string DestinationDirectory = "INSTALLLOCATION";

        /// <summary>
        /// Account name of service account/account name for IIS account
        /// </summary>
        public const string AccountName = "ACCOUNTNAME";

        /// <summary>
        /// The WebAPIPort number
        /// </summary>
        public const string WebApiPort = "WEBAPIPORT";

        /// <summary>
        /// Issuer URI of the Identity provider
        /// </summary>
        public const string Authority = "AUTHORITY";
        
        /// <summary>
        /// Indicating whether user has chosen to send usage data
        /// </summary>
        public const string UsageData = "USAGEDATA";
    }

    // Do not add new items in the middle or re-order members of this enum. To add new item, add it at the end.
    /// <summary>
    /// Parameter enum for Server Configurator. The value match the INI parameter file sections
    /// </summary>
    enum ServerParameters
    {
        /// <summary>
        /// The numeric values match the sections of the INI parameter file, so existing numbers
        /// must never change. New members go after SqlConnectionStringLog = 25, for example as 26.
        /// </summary>
        DestinationDir = 0,
        DbOverwrite = 1,
        SqlScriptsFolder = 2,          
        IisFolder = 3,                 
        CertificatePathIssuer = 4,     
        CertificatePathKey = 5,        
        LicenseKey = 6,                
        LogLocation = 7,               
        WebSiteId = 8,                 
        WebSiteAddress = 9,            
        WebSitePort = 10,              
        UserAccount = 11,              
        AccountName = 12,              
        AccountPassword = 13,          
        CreateDatabase = 14,           
        ProductSku = 15,               
        ClientRegistrationId = 16,      
        WebSiteSSLPort = 17,
        SystemPassword = 18,
        CollectUsageData = 19,
        IsExternallyManaged = 20,
        SqlConnectionStringMs = 21,
        SqlConnectionStringIdp = 22,
        SqlConnectionStringIm = 23,
        SqlConnectionStringEs = 24,
        SqlConnectionStringLog = 25,
    }
}
