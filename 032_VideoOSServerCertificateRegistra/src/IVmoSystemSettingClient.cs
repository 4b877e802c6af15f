using System;
using System.Collections.Generic;
using VideoOS.Management.VmoClient;

namespace VideoOS.Server.CertificateRegistration
{
    /// <summary>
    /// Converges the use of VMO API to retrieve or replace XProtect server configuration
    /// </summary>
    public interface IVmoSystemSettingClient : IDisposable
    {
        /// <summary>
        /// Connects to XProtect VMS server
        /// </summary>
        void Connect();

        /// <summary>
        /// Disconnects from XProtect VMS server
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Get the value of XProtect server config by the name as key
        /// </summary>
        /// <param name="name">the key of server config</param>
        /// <returns></returns>
        string GetSystemSetting(string name);

        /// <summary>
        /// Save XProtect server config
        /// </summary>
        /// <param name="name">the key of server config</param>
        /// <param name="value">the value of server config</param>
        void SetSystemSetting(string name, string value);

        /// <summary>
        /// XProtect Management Server address
        /// </summary>
        IEnumerable<Address> ManagementServerAddresses { get; }

        /// <summary>
        /// Remove ManagementServer addresses from XProtect Server
        /// </summary>
        /// <param name="addresses">the addresses need to be removed</param>
        void RemoveSiteAddresses(IEnumerable<Address> addresses);
    }
}
