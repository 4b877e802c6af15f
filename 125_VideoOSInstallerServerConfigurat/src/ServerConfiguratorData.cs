/*
 * Holds fixed identifiers for the server configurator, each named after the server part it belongs
 * to: GUIDs and assembly-qualified type names of registrar classes. It also defines the exception
 * type that the configurator raises. Neither class has behavior of its own; other code reads these
 * values directly.
 */
using System;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    public static class ServerConfiguratorData
    {
        /// <summary>
        /// A Guid cannot be a compile-time constant, so these identifiers are static readonly
        /// fields, created once when the class is first used.
        /// </summary>
        public static readonly Guid ManagementServerId = new Guid("2CA9F093-7A8E-42A6-968F-750F15B6CB36"); // Fixed value, never change!
        public static readonly Guid ManagementServerClientId = new Guid("F48D6874-DBC0-4DF9-A012-3415FF13AE5C"); // Fixed value, never change!
        public static readonly Guid ManagementServerConfigurationElementId = new Guid("86FC038E-26D2-4058-AA9F-417161D3F178"); // Fixed value, never change!
        public static readonly Guid ReportServerId = new Guid("FF358961-2F09-4AC1-8FF1-9A8488FE2C4D"); // Fixed value, never change!
        public static readonly Guid DownloadManagerClientId = new Guid("4DD7B894-0238-4E80-A237-B2D4C425AE4E"); // Fixed value, never change!
        public static readonly Guid IncidentManagerClientId = new Guid("DDBE73F1-7804-4630-8F4D-DD2A43DA3965"); // Fixed value, never change!
        public static readonly Guid IncidentManagerServerId = new Guid("20DFAF9C-FD74-4EDD-BD19-A6C0983E4EC2"); // Fixed value, never change!

        /// <summary>
        /// Each string uses the assembly-qualified format: full type name, assembly name, then
        /// Version, Culture and PublicKeyToken. A type resolved from it must match all of these, so
        /// a change to the registrar assembly's version or signing key means updating these
        /// strings.
        /// </summary>
        public const string ManagementServerRegisterImplementationType = "VideoOS.Server.CertificateRegistration.ManagementServerEndpointRegistrar, VideoOS.Server.CertificateRegistration, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";
        public const string ManagementClientRegisterImplementationType = "VideoOS.Server.CertificateRegistration.ManagementServerClientEndpointRegistrar, VideoOS.Server.CertificateRegistration, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";
        public const string ManagementServerSystemConfigurationImplementationType = "VideoOS.Server.CertificateRegistration.ManagementServerSystemConfigurationRegistrar, VideoOS.Server.CertificateRegistration, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";
        public const string ReportServerRegisterThisServerImplementationType = "VideoOS.Server.CertificateRegistration.ReportServerRegisterService, VideoOS.Server.CertificateRegistration, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";
        public const string ReportServerRegisterImplementationType = "VideoOS.Server.CertificateRegistration.ReportServerEndpointRegistrar, VideoOS.Server.CertificateRegistration, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";
        /// <summary>
        /// Unlike its neighbors this is a static readonly field rather than a const, so other
        /// assemblies read its value at run time instead of having it copied in at compile time.
        /// </summary>
        public readonly static string DownloadManagerSetManagementServerImplementationType = "VideoOS.Server.CertificateRegistration.DownloadManagerSetManagementServerRegistrar, VideoOS.Server.CertificateRegistration, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";
        public const string IncidentManagerServerAddressRegistrarImplementationType = "VideoOS.IM.Server.Registrars.IncidentManagerSetManagementServerRegistrar, VideoOS.IM.Server.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";
        public const string IncidentManagerClientEndpointRegistrarImplementationType = "VideoOS.IM.Server.Registrars.IncidentManagerClientEndpointRegistrar, VideoOS.IM.Server.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";
        public const string IncidentManagerRegisterEndpointRegistrarImplementationType = "VideoOS.IM.Server.Registrars.IncidentManagerRegisterEndpointRegistrar, VideoOS.IM.Server.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";
        public const string IncidentManagerServiceRegistrationUpdateRegistrarImplementationType = "VideoOS.IM.Server.Registrars.IncidentManagerServiceRegistrationUpdateRegistrar, VideoOS.IM.Server.Registrars, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bc60fba4a7969f89";
    }

    /// <summary>
    /// Serializable exception with the standard constructor set; the protected constructor restores
    /// it from serialized data. ConfigurationTaskUninstall raises it when the old authorization
    /// server settings cannot be read.
    /// </summary>
    [Serializable]
    public class ServerConfiguratorFailedException : Exception
    {
        public ServerConfiguratorFailedException() { }
        public ServerConfiguratorFailedException(string message) : base(message) { }
        public ServerConfiguratorFailedException(string message, Exception inner) : base(message, inner) { }
        protected ServerConfiguratorFailedException(
  System.Runtime.Serialization.SerializationInfo info,
  System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
