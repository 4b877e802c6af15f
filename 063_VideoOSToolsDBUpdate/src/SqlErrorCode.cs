namespace VideoOS.Tools.DBUpdate
{
    /// <summary>
    /// Error constants for success, server restart, SQL Server edition requirements.
    /// </summary>
    public enum SqlErrorCode
    {
        /// <summary>
        /// Zero means success; other members carry the SQL Server error numbers 5847 and 6510, so
        /// values must match those server codes exactly.
        /// </summary>
        NoError = 0,
        /// <summary>
        /// Internal error code 5847: Changing CLR status needs a server restart. Go to services.msc, restart SQL Service, then run this setup again.
        /// </summary>
        RequiresRestart = 5847,
        /// <summary>
        /// SQL Server error 6510: SQL Server Express Edition needs 4.0 .NET framework or better! SQL instance {0} has only .NET 2.0 installed. See release notes for more details.
        /// </summary>
        RequiresDotNetFramework = 6510
    }
}
