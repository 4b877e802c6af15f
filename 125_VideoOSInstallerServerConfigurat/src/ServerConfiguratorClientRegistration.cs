/*
 * Deletes the identity-provider secret files left by an installation, in two folders: the OEM
 * common application data folder and its IIS\ManagementServer subfolder. RemoveIDPSecrets calls
 * RemoveIDPSecret once per folder, and each call deletes the temporary "idp.tmp" secret before the
 * permanent "idp.sec" one.
 */
using System.IO;
using System.Diagnostics;

using VideoOS.Installer.Configuration;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.ServerConfiguratorPlugin
{
    /// <summary>
    /// Server Configurator pre-built class to handle actions related to Client Registration
    /// </summary>
    public static class ServerConfiguratorClientRegistration
    {
        internal static void RemoveIDPSecrets()
        {
            RemoveIDPSecret(VideoOS.Common.Integration.OemResources.Instance.Server.CommonApplicationDataFolder);
            RemoveIDPSecret(Path.Combine(VideoOS.Common.Integration.OemResources.Instance.Server.CommonApplicationDataFolder, "IIS", "ManagementServer"));
        }

        internal static void RemoveIDPSecret(string providerPath)
        {
            LogManager.Write("Remove Authorization Server SecretFile: Started...");
            try
            {
                VideoOS.Utilities.Cryptography.FileSecretProvider deleteSecrets = new VideoOS.Utilities.Cryptography.FileSecretProvider(providerPath, "idp.tmp", "idp.sec");
                deleteSecrets.DeleteTempSecret();
                deleteSecrets.DeletePermSecret();
            }
            catch (VideoOS.Utilities.Cryptography.RemoveFileSecretException ex)
            {
                // A RemoveFileSecretException is logged and swallowed, so uninstall continues; if
                // the temporary delete throws, the permanent delete in that call is skipped.
                LogManager.Write("Failed to delete Authorization Server secret during uninstallation", ex.ToString(), TraceEventType.Error);
            }
        }
    }

}
