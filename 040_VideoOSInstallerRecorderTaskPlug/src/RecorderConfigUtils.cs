using System;
using System.Diagnostics.CodeAnalysis;
using VideoOS.Installer.Common;
using VideoOS.Installer.Configuration;
using VideoOS.Management.VmoClient;

namespace VideoOS.Installer.RecorderTaskPlugin
{
    /// <summary>
    /// This interface is used to make it possible to inject a mock for IP helper.
    /// </summary>
    public interface IIPHelperWrapper
    {
        /// <summary>
        /// Host name used when the recorder is registered.
        /// </summary>
        string GetHostName();
    }

    /// <summary>
    /// This interface is used to make it possible to inject a mock for VMO.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public interface IVmoWrapper
    {
        /// <summary>
        /// Wraps the management server calls used during registration so they can be replaced in
        /// tests.
        /// </summary>
        bool RecorderExists(Guid id);
        void CreateRecorder(Guid id, string name, string hostName, string webServiceUri, RecordingServerCreateOptions options);
        Role GetAdministratorRole();
        void AddUserToAdminRole(Role theRole, string accountNameToUse);
        void Disconnect();
    }
}
