/*
 * Calls the event server's intercommunication web service to make it reload its configuration, or
 * to read which account the service runs as. The constructor first adds an embedded server
 * certificate to the current user's TrustedPeople store and sets _initialized; both public methods
 * give up at once (false or null) when that flag is not set. Each attempt builds a fresh client
 * through CreateIntercommunicationCommandClient, which signs in with an embedded client
 * certificate and accepts the service only by peer trust against that same store. The public
 * methods try each address in order, with up to MAX_TRY_COUNT attempts per address, and stop at
 * the first one that answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Threading;
using VideoOS.Common.Services;
using VideoOS.Management.Common;
using VideoOS.Vms.BackupRestore;

namespace VideoOS.Server.BackupRestoreComponent.EventServer.Intercommunication
{
    /// <summary>
    /// Provides a mechanism for calling the intercommunication service of the event server.
    /// </summary>
    public class IntercommunicationCommandAgent
    {
        /// <summary>
        /// Agent name
        /// </summary>
        private string _componentName;

        /// <summary>
        /// Flag to indicate whether or not the agent has been successfully initialized
        /// </summary>
        private bool _initialized = false;

        /// <summary>
        /// Time used for opening, sending, and receiving previously called methods.
        /// </summary>
        private const Int32 INITIAL_BINDING_TIMEOUT = 10000; // ms

        /// <summary>
        /// Maximum try count
        /// </summary>
        private const Int32 MAX_TRY_COUNT = 3;

        /// <summary>
        /// Constructs the <see cref="IntercommunicationCommandAgent"/> and trusts the embedded server certificate.
        /// </summary>
        /// <param name="componentName">The component name</param>
        public IntercommunicationCommandAgent(string componentName)
        {
            _componentName = componentName;
            // The resource name is the executing assembly's name plus a fixed suffix, so renaming
            // the assembly or moving the resource changes which resource is found.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.EventServer.Intercommunication.CalbeviaCentralServerSide.public.cer", Assembly.GetExecutingAssembly().GetName().Name)))
            {
                // The whole certificate is read into one buffer sized from the resource stream's
                // length.
                Int32 dataLength = (Int32)stream.Length;
                Byte[] data = new Byte[dataLength];
                using (BufferedStream bufferedStream = new BufferedStream(stream))
                {
                    bufferedStream.Read(data, 0, dataLength);
                }
                // The certificate goes into the current user's TrustedPeople store because the
                // client's PeerTrust validation, set up further down, looks for the service
                // certificate in that store.
                X509Store store = new X509Store(StoreName.TrustedPeople, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadWrite);
                X509Certificate2 certificate = new X509Certificate2();
                certificate.Import(data);
                store.Add(certificate);
                // The flag is set only after the certificate has been added, so a failure earlier
                // in the constructor leaves it unset.
                _initialized = true;
            }
        }

        /// <summary>
        /// Creates an <see cref="InterCommunicationCommandClient"/> that can be used for calling the intercommunication service.
        /// </summary>
        /// <param name="serverAddress">The server address.</param>
        /// <param name="timeout">The operation timeout.</param>
        /// <returns></returns>
        private static InterCommunicationCommandClient CreateIntercommunicationCommandClient(string serverAddress, Int32 timeout)
        {
            UriBuilder uriBuilder = new UriBuilder(serverAddress) { Path = "Central/InterCommunication" };
            // The expected service identity is a fixed DNS name rather than the host in the URL,
            // so the identity check gives the same result whichever address is used.
            EndpointIdentity endpointIdentity = EndpointIdentity.CreateDnsIdentity("CalbeviaCentralServerSide");
            EndpointAddress endpointAddress = new EndpointAddress(uriBuilder.Uri, endpointIdentity);
            // An http address uses message-level security, and any other scheme uses transport
            // security with message credentials. In both cases the client proves itself with a
            // certificate, and one timeout value covers open, close, send and receive.
            InterCommunicationCommandClient proxy = new InterCommunicationCommandClient(new WSHttpBinding(uriBuilder.Uri.Scheme == Uri.UriSchemeHttp ? SecurityMode.Message : SecurityMode.TransportWithMessageCredential)
            {
                Security = { Message = { ClientCredentialType = MessageCredentialType.Certificate } },
                CloseTimeout = TimeSpan.FromMilliseconds(timeout),
                OpenTimeout = TimeSpan.FromMilliseconds(timeout),
                ReceiveTimeout = TimeSpan.FromMilliseconds(timeout),
                SendTimeout = TimeSpan.FromMilliseconds(timeout)
            },
            endpointAddress);
            // The client certificate is loaded from an embedded pfx resource for every new client
            // and attached as the credential the service authenticates.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.EventServer.Intercommunication.CalbeviaCentralClientSide.private.pfx", Assembly.GetExecutingAssembly().GetName().Name)))
            {
                Int32 dataLength = (Int32)stream.Length;
                Byte[] data = new Byte[dataLength];
                using (BufferedStream bufferedStream = new BufferedStream(stream))
                {
                    bufferedStream.Read(data, 0, dataLength);
                }
                X509Certificate2 certificate = new X509Certificate2();
                certificate.Import(data);
                proxy.ClientCredentials.ClientCertificate.Certificate = certificate;
            }
            proxy.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerTrust;
            proxy.ClientCredentials.ServiceCertificate.Authentication.TrustedStoreLocation = StoreLocation.CurrentUser;
            return proxy;
         }

        /// <summary>
        /// Asks the event server to reload its configuration and reports progress until it is done.
        /// </summary>
        /// <param name="addresses">The addresses.</param>
        /// <param name="reportStatus">Report restore status</param>
        /// <returns>true if successful, otherwise false.</returns>
        /// <exception cref="ArgumentNullException">The argument cannot be null.</exception>
         public bool SendReloadConfiguration(IList<ServerAddress> addresses, ReportComponentStatus reportStatus)
        {
            if (addresses == null) throw new ArgumentNullException("addresses");
            if (reportStatus == null) throw new ArgumentNullException("reportStatus");
            // When the agent is not initialized, the method returns false before any call is made.
            if (!_initialized) return false;
            foreach (ServerAddress serverAddress in addresses)
            {
                // The retry count and timeout are reset for each address, so every address gets
                // its own full set of attempts.
                int tryCount = 0;
                int timeout = INITIAL_BINDING_TIMEOUT;
                while (tryCount < MAX_TRY_COUNT)
                {
                    try
                    {
                        // A new client is built on each attempt so that a doubled timeout takes
                        // effect.
                        InterCommunicationCommandClient interCommunicationCommandClient = CreateIntercommunicationCommandClient(serverAddress.URL, timeout);
                        try
                        {
                            interCommunicationCommandClient.Open();
                            // ReloadConfiguration only starts the reload; the loop below polls
                            // until the server reports that it is done.
                            interCommunicationCommandClient.ReloadConfiguration();

                            // check for progress while waiting for restart to finish
                            int lastProgress = 0;
                            // The loop ends only when the server reports done or a call throws, so
                            // a server that stops answering ends it through a timeout on a call.
                            while (true)
                            {
                                int progress = interCommunicationCommandClient.ReloadConfigurationProgress();
                                // Progress is passed on only after the reload has started and only
                                // when it rises, so polled values 10, 10, 5, 30 reach the callback
                                // as 10 and 30.
                                if (interCommunicationCommandClient.IsReloadConfigurationStarted() && progress > lastProgress)
                                {
                                    lastProgress = progress;
                                    reportStatus(_componentName, progress);
                                }

                                // The return inside the try still runs the finally block below, so
                                // the client is closed before true reaches the caller.
                                if (interCommunicationCommandClient.IsReloadConfigurationDone())
                                {
                                    return true;
                                }

                                // Polls every 100 ms.
                                Thread.Sleep(100);
                            }
                        }
                        finally
                        {
                            try
                            {
                                // Opened or newly created clients are closed normally, and a
                                // client in any other state is aborted. Faulted and timeout
                                // exceptions from this step are swallowed so that they do not
                                // replace the method's result or the exception being handled.
                                if (interCommunicationCommandClient.State == CommunicationState.Opened || interCommunicationCommandClient.State == CommunicationState.Created)
                                {
                                    interCommunicationCommandClient.Close();
                                }
                                else
                                {
                                    interCommunicationCommandClient.Abort();
                                }
                            }
                            catch (CommunicationObjectFaultedException)
                            { }
                            catch (TimeoutException)
                            { }
                        }
                    }
                    catch (EndpointNotFoundException)
                    {
                        // An address that cannot be reached is not retried; the loop moves on to
                        // the next address.
                        break;
                    }
                    catch (TimeoutException)
                    {
                        // After a timeout the timeout doubles, so the three attempts use 10000,
                        // 20000 and 40000 ms.
                        tryCount++;
                        if (tryCount == MAX_TRY_COUNT) break;
                        timeout *= 2;
                    }
                    catch (Exception)
                    {
                        // Any other failure counts as an attempt but keeps the same timeout.
                        tryCount++;
                        if (tryCount == MAX_TRY_COUNT) break;
                    }
                }
            }
            // Reached only when no address reported the reload as done.
            return false;
        }

        /// <summary>
        /// get the service account
        /// </summary>
        /// <param name="addresses">The addresses.</param>
        /// <returns>service account</returns>
        /// <exception cref="ArgumentNullException">The argument cannot be null.</exception>
        public string GetServiceAccount(IList<ServerAddress> addresses)
        {
            if (addresses == null) throw new ArgumentNullException("addresses");
            // When the agent is not initialized, the method returns null before any call is made.
            if (!_initialized) return null;
            foreach (ServerAddress serverAddress in addresses)
            {
                int tryCount = 0;
                int timeout = INITIAL_BINDING_TIMEOUT;
                while (tryCount < MAX_TRY_COUNT)
                {
                    try
                    {
                        InterCommunicationCommandClient interCommunicationCommandClient = CreateIntercommunicationCommandClient(serverAddress.URL, timeout);
                        try
                        {
                            interCommunicationCommandClient.Open();
                            var serviceAccount = interCommunicationCommandClient.GetServiceAccount();

                            if (serviceAccount != null && !String.IsNullOrWhiteSpace(serviceAccount.Name) && !String.IsNullOrWhiteSpace(serviceAccount.SID) && !String.IsNullOrWhiteSpace(serviceAccount.Location))
                            {
                                var domain = String.Empty;
                                var user = String.Empty;
                                // The location is split on backslashes: every part except the last
                                // is joined back into the domain, and the last part is the user.
                                // "DOM\SUB\PC1" gives domain "DOM\SUB" and user "PC1", and a value
                                // with no backslash gives only a user.
                                var locationSplit = serviceAccount.Location.Split('\\');
                                if (locationSplit.Length >= 2)
                                {
                                    for (int i = 0; i < (locationSplit.Length - 1); i++)
                                    {
                                        if (domain.Length > 0)
                                        {
                                            domain += "\\";
                                        }
                                        domain += locationSplit[i];
                                    }

                                    user = locationSplit[locationSplit.Length - 1];
                                }
                                else if (locationSplit.Length == 1)
                                {
                                    user = locationSplit[0];
                                }

                                // A malformed SID string makes the SecurityIdentifier constructor
                                // throw, which lands in the general catch and counts as one more
                                // attempt.
                                var sid = new System.Security.Principal.SecurityIdentifier(serviceAccount.SID);
                                var sidNetworkService = new System.Security.Principal.SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
                                // For the NetworkService account, when the user part differs from
                                // this machine's name, the machine account form is returned:
                                // domain "DOM" and user "PC1" give "DOM\PC1$", and an empty domain
                                // gives "PC1$". In every other case the reported Name is returned
                                // as it is.
                                if (sid.Equals(sidNetworkService) && user != Environment.MachineName)
                                {
                                    return String.IsNullOrWhiteSpace(domain) ? user + "$" : domain + "\\" + user + "$";
                                }
                                else
                                {
                                    return serviceAccount.Name;
                                }
                            }
                            return null;
                        }
                        finally
                        {
                            try
                            {
                                if (interCommunicationCommandClient.State == CommunicationState.Opened || interCommunicationCommandClient.State == CommunicationState.Created)
                                {
                                    interCommunicationCommandClient.Close();
                                }
                                else
                                {
                                    interCommunicationCommandClient.Abort();
                                }
                            }
                            catch (CommunicationObjectFaultedException)
                            { }
                            catch (TimeoutException)
                            { }
                        }
                    }
                    catch (EndpointNotFoundException)
                    {
                        break;
                    }
                    catch (TimeoutException)
                    {
                        tryCount++;
                        if (tryCount == MAX_TRY_COUNT) break;
                        timeout *= 2;
                    }
                    catch (Exception)
                    {
                        tryCount++;
                        if (tryCount == MAX_TRY_COUNT) break;
                    }
                }
            }
            // Returned when every address failed or was unreachable.
            return null;
        }
    }
}
