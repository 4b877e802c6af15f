/*
 * Defines what the backup/restore host calls on a component to back up its configuration, and the
 * result objects that components return. Every result type has a private constructor, so the only
 * way to get one is through its CreateSuccessResult or CreateErrorResult factory. A success
 * factory sets Success to true and leaves the message and exception null; an error factory sets
 * Success to false and stores what it is given. The two delegates let a running component report
 * progress and ask whether it should stop.
 */
using System;
using System.Collections.Generic;

namespace VideoOS.Vms.BackupRestore
{
    /// <summary>Tells the backup/restore host how far a component is (0 to 100).</summary>
    public delegate void ReportComponentStatus(string componentName, int progress);

    /// <summary>True when the user has asked the backup/restore to stop.</summary>
    public delegate bool AbortRequested();

    /// <summary>
    /// A component whose configuration the host backs up.
    /// </summary>
    public interface IConfigBackup
    {
        string ComponentName { get; }
        /// <summary>
        /// ValidateForBackup and Backup both receive the host's callbacks. A component can report
        /// its name with a progress of 0 to 100, and can poll abortRequested between steps.
        /// </summary>
        BackupValidationResult ValidateForBackup(ReportComponentStatus reportStatus, AbortRequested abortRequested);
        /// <summary>
        /// The returned result lists the files the backup wrote. An error result always carries an
        /// empty list (see the BackupComponentResult constructor).
        /// </summary>
        BackupComponentResult Backup(string folderPath, ReportComponentStatus reportStatus, AbortRequested abortRequested);
        string ConfigData();
    }

    /// <summary>Why a restore was refused.</summary>
    public enum RestoreConfigError
    {
        /// <summary>
        /// None is the only named value, and RestoreValidationResult's success factory sets it. The
        /// error factory stores whatever value it is given, and a cast can produce an unnamed one.
        /// </summary>
        None = 0
    }

    /// <summary>
    /// A component's answer: success, or an error with its message.
    /// </summary>
    public abstract class ComponentResult
    {
        /// <summary>
        /// The constructor is protected, so only derived result types set these values. The values
        /// cannot be changed once the object exists.
        /// </summary>
        protected ComponentResult(bool success, string errorMessage, Exception exception)
        {
            Success = success;
            ErrorMessage = errorMessage;
            Exception = exception;
        }

        public bool Success { get; }
        public string ErrorMessage { get; }
        public Exception Exception { get; }
    }

    public class BackupValidationResult : ComponentResult
    {
        /// <summary>
        /// The constructor is private, so a result can only be made through the two factories
        /// below.
        /// </summary>
        private BackupValidationResult(bool success, string errorMessage, Exception exception) : base(success, errorMessage, exception)
        {
        }

        public static BackupValidationResult CreateSuccessResult() => new BackupValidationResult(true, null, null);
        public static BackupValidationResult CreateErrorResult(string errorMessage, Exception exception) => new BackupValidationResult(false, errorMessage, exception);
    }

    /// <summary>
    /// A finished backup and the files it wrote.
    /// </summary>
    public class BackupComponentResult : ComponentResult
    {
        private BackupComponentResult(bool success, IList<string> files, string errorMessage, Exception exception) : base(success, errorMessage, exception)
        {
            // A null file list becomes an empty array, so Files is never null. CreateErrorResult
            // passes null, so an error result always has zero files, and a success created with
            // null has zero files too.
            Files = files ?? new string[0];
        }

        public IList<string> Files { get; }

        public static BackupComponentResult CreateSuccessResult(IList<string> files) => new BackupComponentResult(true, files, null, null);
        public static BackupComponentResult CreateErrorResult(string errorMessage, Exception exception) => new BackupComponentResult(false, null, errorMessage, exception);
    }

    public class RestoreValidationResult : ComponentResult
    {
        private RestoreValidationResult(bool success, RestoreConfigError error, string errorMessage, Exception exception) : base(success, errorMessage, exception)
        {
            Error = error;
        }

        public RestoreConfigError Error { get; }

        /// <summary>
        /// A success always carries RestoreConfigError.None. The error factory does not check its
        /// error argument, so it will also accept None.
        /// </summary>
        public static RestoreValidationResult CreateSuccessResult() => new RestoreValidationResult(true, RestoreConfigError.None, null, null);
        public static RestoreValidationResult CreateErrorResult(RestoreConfigError error, string errorMessage, Exception exception) => new RestoreValidationResult(false, error, errorMessage, exception);
    }

    public class RestoreComponentResult : ComponentResult
    {
        private RestoreComponentResult(bool success, string errorMessage, Exception exception) : base(success, errorMessage, exception)
        {
        }

        public static RestoreComponentResult CreateSuccessResult() => new RestoreComponentResult(true, null, null);
        public static RestoreComponentResult CreateErrorResult(string errorMessage, Exception exception) => new RestoreComponentResult(false, errorMessage, exception);
    }
}
