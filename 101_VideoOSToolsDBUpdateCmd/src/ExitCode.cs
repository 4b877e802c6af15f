namespace VideoOS.Tools.DBUpdateCmd
{
    /// <summary>
    /// Process exit codes set by CommandLine when a verb fails; 0 is success, -1 the default before a verb runs.
    /// Failure is 2, the code LookupCommand gives an unrecognized command.
    /// </summary>
    internal enum ExitCode
    {
        Failure = 2,
        DatabaseUpdateFailed = 3,
        ClrEnabledUpdatedRequiresServiceRestart = 4,
        DotNetFrameworkRequired = 5,
    }
}
