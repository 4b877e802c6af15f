namespace VideoOS.Reporting.Web.Plugin.Base
{
    /// <summary>
    /// Indicates the type of ReportServer event
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// Normal success
        /// </summary>
        Success = 0,
        /// <summary>
        /// Indicates critical error
        /// </summary>
        Error = 1,
        /// <summary>
        /// Indicates problem that doesn't cause error but may affect expected result
        /// </summary>
        Warning = 2,
        /// <summary>
        /// Normal information for service notification
        /// </summary>
        Information = 4,
        /// <summary>
        /// Indicates a successful action
        /// </summary>
        AuditSuccess = 8,
        /// <summary>
        /// Indicates a failure in action
        /// </summary>
        AuditFailure = 16,
        /// <summary>
        /// Debug log entry
        /// </summary>
        Debug = 32
    }
}
