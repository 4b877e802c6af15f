namespace VideoOS.Tools.DBUpdate
{
    /// <summary>
    /// No matter which script source, a list of scripts (or uri) is available.
    /// </summary>
    public enum ScriptSourceType
    {
        /// <summary>
        /// Read scripts from file system folder, either server or client, plain files.
        /// </summary>
        FileSystem,
        /// <summary>
        /// Read scripts from embedded resources of assembly.
        /// </summary>
        Embedded
    }

    /// <summary>
    /// Misc constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Name of the clr enabled setting.
        /// </summary>
        public const string ClrEnabledSqlSetting = "clr enabled";
        /// <summary>
        /// Name of the clr strict security setting.
        /// </summary>
        public const string ClrStrictSecuritySqlSetting = "clr strict security";
        /// <summary>
        /// Sub key name in registry.
        /// </summary>
        public const string SubkeyName = @"SOFTWARE\\VideoOS\\Server";
        /// <summary>
        /// Database script version setting.
        /// </summary>
        public const string DatabaseScriptVersionSetting = "DatabaseScriptVersion";
        /// <summary>
        /// Old setting in clr_enabled transaction.
        /// </summary>
        public const string ClrEnabledRegistrySetting = "ClrEnabledOriginalSetting";
        /// <summary>
        /// Old setting in clr_strict_security transaction.
        /// </summary>
        public const string ClrStrictSecurityRegistrySetting = "ClrStrictSecurityOriginalSetting";
    }
}
