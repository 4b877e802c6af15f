/*
 * Decides which SKU the system runs as from a server URI, reporting each step through
 * UpdateNotification. The URI must be absolute http or https. If its host is this machine, the
 * 32-bit registry view is searched for an install path holding ImageServer.exe, and a
 * configuration.xml under common application data is read for the image server port. The result is
 * SKU.XPE only when that port equals the URI's port; every other outcome, including a remote host,
 * gives SKU.XPCO. Update throws, so the result is only available from AutoDetectSystem.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Xml;

using Microsoft.Win32;

namespace EventServerDbUpdate.UpdateActions
{
    public class AutoDetectSystemAction: IUpdateAction
    {
        /// <summary>
        /// Starts with an empty handler, so OnNotification can raise the event without a null check
        /// even when nothing subscribes.
        /// </summary>
        public event UpdateEventHandler UpdateNotification = delegate { };

        public SKU AutoDetectSystem(string serverUriString)
        {
            // Runs outside the try, so an invalid URI surfaces with its own message rather than
            // the wrapped AutoDetectSystem one.
            Uri serverUri = CheckServerUriString(serverUriString);
            OnNotification("AutoDetectSysten(): Attempting to auto detect base system.");

            try
            {
                // Check if a local Image Server is installed (= XPEnterprise)
                if (IsServerLocal(serverUri.Host))
                {
                    bool isImageServerInstalled = false;
                    RegistryKey isRootKey = null;
                    // Registry32 opens the 32-bit view of HKLM, so on 64-bit Windows the key is
                    // read from the 32-bit part of the registry.
                    RegistryKey rootKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32);
                    if (rootKey != null)
                    {
                        isRootKey = rootKey.OpenSubKey(@"SOFTWARE\SurveillanceSystem");
                        if (isRootKey != null)
                        {
                            string isRootPath = (string)isRootKey.GetValue("InstallPath", null);
                            if (!String.IsNullOrEmpty(isRootPath))
                            {
                                // Check image server runtime, either in the main folder or in the x64 folder.
                                isImageServerInstalled =
                                    File.Exists(Path.Combine(isRootPath, "ImageServer.exe"))
                                    || File.Exists(Path.Combine(isRootPath, "x64", "ImageServer.exe"));
                            }
                        }
                    }

                    // If IS fond but file not, file has not been configured yet.
                    // If file found but not IS, IS might not be configured.
                    // Both must be true here.
                    if (isImageServerInstalled)
                    {
                        // The configuration file is checked only once the executable is found, and
                        // a missing file falls through to XPCO.
                        string imageServerFile = Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                            "Contoso", "Contoso Video", "configuration.xml"
                        );

                        if (File.Exists(imageServerFile))
                        {
                            XmlDocument isConfigDoc = new XmlDocument();
                            isConfigDoc.Load(imageServerFile);
                            XmlNode isPortNode = isConfigDoc.SelectSingleNode("config/ImageServer/engine/port");
                            if (isPortNode != null)
                            {
                                if (isPortNode.InnerText == serverUri.Port.ToString())
                                {
                                    OnNotification("AutoDetectSystem(): Setting base system to XPEnterprise.");
                                    return SKU.XPE;
                                }
                            }
                            // XPath names are case-sensitive, so the element is also tried as
                            // "Engine" when "engine" found no match or a different port.
                            isPortNode = isConfigDoc.SelectSingleNode("config/ImageServer/Engine/port");
                            if (isPortNode != null)
                            {
                                if (isPortNode.InnerText == serverUri.Port.ToString())
                                {
                                    OnNotification("AutoDetectSystem(): Setting base system to XPEnterprise.");
                                    return SKU.XPE;
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during detection, such as unreadable XML, becomes a new exception
                // that carries only the original message text and has no inner exception.
                throw new Exception(String.Format(CultureInfo.InvariantCulture, "AutoDetectSystem(): Failed with message: {0}", ex.Message));
            }
            OnNotification("AutoDetectSysten(): Setting base system to XPCorporate.");
            return SKU.XPCO;
        }

        public string Name
        {
            get { return "AutoDetectSystemAction"; }
        }

        /// <summary>
        /// Literal local names and the machine name match without DNS; any other host is decided by
        /// IsSameSystem's name resolution.
        /// </summary>
        private bool IsServerLocal(string hostName)
        {
            //first the obvious check
            if (String.Equals(hostName, "localhost", StringComparison.OrdinalIgnoreCase) ||
                String.Equals(hostName, "127.0.0.1", StringComparison.OrdinalIgnoreCase) ||
                String.Equals(hostName, "::1", StringComparison.OrdinalIgnoreCase) ||
                String.Equals(hostName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return IsSameSystem(hostName, Environment.MachineName);
        }

        /// <summary>
        /// Resolves both names with Dns.GetHostEntry and compares the returned host names, ignoring
        /// case. A resolution failure is reported and counted as different, so an unresolvable host
        /// is treated as remote and leads to XPCO.
        /// </summary>
        private bool IsSameSystem(string hostName1, string hostName2)
        {
            string dnsHost1 = "";
            string dnsHost2 = "";
            try
            {
                dnsHost1 = Dns.GetHostEntry(hostName1).HostName;
                dnsHost2 = Dns.GetHostEntry(hostName2).HostName;
                return String.Equals(dnsHost1, dnsHost2, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception ex)
            {
                OnNotification(String.Format(CultureInfo.InvariantCulture, "IsSameSystem, Failed to compare dns host names, accountName = {0}, MachineName = {1}. Exception = {2}", dnsHost1, dnsHost2, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Accepts only a non-empty absolute URI with the http or https scheme. Anything else, such
        /// as a relative path or an ftp URI, throws before detection starts. The host and port
        /// reported here are the values later compared against.
        /// </summary>
        private Uri CheckServerUriString(string serverUriString)
        {
            OnNotification("CheckServerUriString(), Starting...");
            Uri serverUri = null;
            bool valid = false;
            if (!String.IsNullOrEmpty(serverUriString) &&
                System.Uri.TryCreate(serverUriString, UriKind.Absolute, out serverUri))
            {
                if (serverUri.Scheme == Uri.UriSchemeHttp ||
                    serverUri.Scheme == Uri.UriSchemeHttps)
                {
                    valid = true;
                }
            }
            if (!valid)
            {
                throw new Exception("Failed to get server host name from URI");
            }

            OnNotification(String.Format("CheckServerUriString(), Setting SERVERHOSTNAME={0}", serverUri.Host));
            OnNotification(String.Format("CheckServerUriString(), Setting SERVERPORT={0}", serverUri.Port.ToString()));
            OnNotification("CheckServerUriString(), OK!");
            return serverUri;
        }

        /// <summary>
        /// Detection is not an update step: its result comes only from AutoDetectSystem, and
        /// calling Update throws NotSupportedException.
        /// </summary>
        public void Update()
        {
            throw new NotSupportedException();
        }

        private void OnNotification(string message)
        {
            UpdateNotification(this, new UpdateEventArgs(message));
        }
    }
}
