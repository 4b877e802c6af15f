/*
 * Reads the mobile server's XML settings file into a tree of setting objects. Load parses the
 * whole file up front, then fills each property through small local readers that look up a path
 * below the configuration root. Missing values fall back to a default, which is null, 0, false or
 * Guid.Empty by type, instead of failing. LoadDefault applies Load to the file in the program's
 * base directory.
 */
using System;
using System.IO;
using System.Xml;

namespace VideoOS.Mobile.Configuration
{
    /// <summary>
    /// The mobile server's settings, read from its settings file (VideoOS.MobileServer.Service.exe.config, the file the tray
    /// controller and the registrars edit).
    /// </summary>
    public class InternalConfig
    {
        public const string ConfigFileName = "VideoOS.MobileServer.Service.exe.config";

        public class AddressSettings
        {
            public int Port { get; set; }
            public bool Enabled { get; set; }
            public Uri Uri { get; set; }
        }

        public class ChannelSettings
        {
            /// <summary>
            /// The nested objects are get-only and created with their owner, so Load fills them in
            /// place and they are never null.
            /// </summary>
            public AddressSettings Address { get; } = new AddressSettings();
        }

        public class CredentialSettings
        {
            public string UserName { get; set; }
            public string Password { get; set; }
            public string AuthType { get; set; }
        }

        public class ManagementServerSettings
        {
            public AddressSettings Address { get; } = new AddressSettings();
            public CredentialSettings Credentials { get; } = new CredentialSettings();
            public bool IsSecured { get; set; }
            /// <summary>
            /// Null when the Timeouts attribute is missing or cannot be parsed as a TimeSpan.
            /// </summary>
            public TimeSpan? ConnectionTimeout { get; set; }
            public TimeSpan? SuccessLoginTimeout { get; set; }
            public TimeSpan? FailLoginTimeout { get; set; }
        }

        public class IdentificationSettings
        {
            /// <summary>
            /// Guid.Empty when the ServiceId is missing or is not a valid GUID.
            /// </summary>
            public Guid ServiceId { get; set; }
        }

        public class ServerSettingsSection
        {
            public IdentificationSettings Identification { get; } = new IdentificationSettings();
        }

        public ManagementServerSettings ManagementServer { get; } = new ManagementServerSettings();
        public ChannelSettings HttpMetaChannel { get; } = new ChannelSettings();
        public ChannelSettings HttpSecureMetaChannel { get; } = new ChannelSettings();
        public ServerSettingsSection ServerSettings { get; } = new ServerSettingsSection();
        public string SystemInfoUserName { get; set; }
        public string SystemInfoPassword { get; set; }

        /// <summary> Reads the settings file; a missing element leaves its settings at their defaults. </summary>
        public static InternalConfig Load(string path)
        {
            var document = new XmlDocument();
            // A missing file or malformed XML throws here; Load does not catch it.
            document.Load(path);
            // Returns the attribute of the first element matching the path below the root. A
            // missing element gives null, and a present element without the attribute gives "".
            string Read(string node, string attribute) => (document.SelectSingleNode("configuration/" + node) as XmlElement)?.GetAttribute(attribute);
            // The text is parsed as a TimeSpan, such as "00:00:30", using the current culture. A
            // missing or invalid value gives null.
            TimeSpan? Time(string attribute) => TimeSpan.TryParse(Read("ManagementServer/Timeouts", attribute), out var value) ? value : (TimeSpan?)null;
            // A missing or non-numeric Port gives 0.
            int Port(string node) => int.TryParse(Read(node + "/Address", "Port"), out var port) ? port : 0;

            var config = new InternalConfig();
            var scheme = Read("ManagementServer/Address", "Scheme");
            config.ManagementServer.Address.Port = Port("ManagementServer");
            config.ManagementServer.Address.Uri = new UriBuilder(string.IsNullOrEmpty(scheme) ? Uri.UriSchemeHttp : scheme, Read("ManagementServer/Address", "Ip"), config.ManagementServer.Address.Port).Uri;
            // Derived only from the scheme. Uri lower-cases the scheme, so "HTTPS" in the file
            // also counts as secured.
            config.ManagementServer.IsSecured = config.ManagementServer.Address.Uri.Scheme == Uri.UriSchemeHttps;
            config.ManagementServer.Credentials.UserName = Read("ManagementServer/Credentials", "UserName");
            config.ManagementServer.Credentials.Password = Read("ManagementServer/Credentials", "Password");
            config.ManagementServer.Credentials.AuthType = Read("ManagementServer/Credentials", "AuthType");
            config.ManagementServer.ConnectionTimeout = Time("Connection");
            config.ManagementServer.SuccessLoginTimeout = Time("SuccessLogin");
            config.ManagementServer.FailLoginTimeout = Time("FailLogin");
            config.HttpMetaChannel.Address.Port = Port("HttpMetaChannel");
            // Enabled only when the attribute is "true" in any letter case; a missing value, "1"
            // or "yes" all give false.
            config.HttpMetaChannel.Address.Enabled = string.Equals(Read("HttpMetaChannel/Address", "Enabled"), bool.TrueString, StringComparison.OrdinalIgnoreCase);
            config.HttpSecureMetaChannel.Address.Port = Port("HttpSecureMetaChannel");
            config.HttpSecureMetaChannel.Address.Enabled = string.Equals(Read("HttpSecureMetaChannel/Address", "Enabled"), bool.TrueString, StringComparison.OrdinalIgnoreCase);
            config.ServerSettings.Identification.ServiceId = Guid.TryParse(Read("ServerSettings/Identification", "ServiceId"), out var id) ? id : Guid.Empty;
            config.SystemInfoUserName = Read("SystemInfo", "UserName");
            config.SystemInfoPassword = Read("SystemInfo", "Password");
            return config;
        }

        /// <summary> The settings file beside the running program. </summary>
        public static InternalConfig LoadDefault()
        {
            // Uses the application domain's base directory, not the current working directory.
            return Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFileName));
        }
    }
}
