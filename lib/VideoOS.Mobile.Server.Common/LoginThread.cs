using System;
using VideoOS.Mobile.Portable.Log;
using VideoOS.WebService.Common.ServiceRegistrationService;

namespace VideoOS.Mobile.LoginThread
{
    /// <summary> What the login thread reads of the server's settings. </summary>
    public interface ILoginConfiguration
    {
        int HttpMetaChannelPort { get; }
        int HttpSecureMetaChannelPort { get; }
        string SystemInfoUsername { get; }
        string SystemInfoPassword { get; }
        TimeSpan ManagementServerConnectionTimeout { get; }
        TimeSpan ManagementServerSuccessLoginTimeout { get; }
        TimeSpan ManagementServerFailLoginTimeout { get; }
        Guid ServerIdentificationId { get; }
    }

    /// <summary> The account and address the server logs in to the management server with. </summary>
    public interface ILoginData
    {
        string Username { get; }
        string Password { get; }
        bool AdUser { get; }
        Uri ServerUri { get; }
        Platform.FQID ServerFqid { get; set; }
        Guid XpmoInstance { get; }
        bool IsSecured { get; }
    }

    /// <summary> Calls on a management server made outside a login session. </summary>
    public static class DrarivelSdkStandaloneActions
    {
        /// <summary> Removes the service's registration from the management server; nothing happens when it is not registered. </summary>
        public static void UnregisterGracefully(Uri managementServer, Guid serviceId, string username, string password, bool windowsCredentials)
        {
            using (IServiceRegistration registration = new ServiceRegistrationClient(managementServer))
            {
                registration.UnregisterService(serviceId);
            }
            Log.Info(nameof(UnregisterGracefully), $"Service {serviceId} unregistered from {managementServer} as {(windowsCredentials ? "the Windows user" : username)}");
        }
    }
}
