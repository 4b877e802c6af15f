/*
 * Calls the central server's InterCommunication WCF service to generate a report, using
 * certificate-based message security. The constructor puts the service's embedded public
 * certificate into the current user's TrustedPeople store. Each client built by
 * CreateIntercommunicationCommandClient then validates the server by peer trust against that store
 * and signs in with an embedded client certificate. GenerateReport builds a fresh client per
 * attempt, may add a session header, retries on general failures and closes or aborts the channel
 * after each attempt.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;


namespace VideoOS.Reporting.Web.Plugin.ServiceClients.Intercommunication
{
    public class IntercommunicationCommandAgent
    {
        /// <summary>
        /// This is the total number of attempts for failures other than endpoint-not-found and
        /// service faults, not the number of extra retries.
        /// </summary>
        private readonly int DEFAULT_RETRY_COUNT = 2;
        private const int EVENT_SERVER_TIMEOUT = 120000;

        /// <summary>
        /// These limits let large report payloads through the serializer and the binding.
        /// 500,000,000 bytes is about 477 MB.
        /// </summary>
        private const int MAX_ITEMS_IN_OBJECT_GRAPH = 1000000;
        private const int MESSAGE_BUFFER_SIZE = 500000000;

        public IntercommunicationCommandAgent()
        {
            Assembly thisAssembly = Assembly.GetAssembly(typeof(IntercommunicationCommandAgent));
            string certificateName = string.Format(
                CultureInfo.InvariantCulture,
                "{0}.ServiceClients.Intercommunication.EvviRixServerSide.public.cer",
                thisAssembly.GetName().Name);

            using (Stream stream = thisAssembly.GetManifestResourceStream(certificateName))
            {
                int count = (int)stream.Length;
                var certificateBytes = new byte[count];
                using (var sr = new BufferedStream(stream)) 
                { 
                    sr.Read(certificateBytes, 0, count);
                }

                using (var store = new X509Store(StoreName.TrustedPeople, StoreLocation.CurrentUser))
                {
                    using (var certificate = new X509Certificate2())
                    {
                        // Adding the certificate to the CurrentUser TrustedPeople store is what
                        // lets the PeerTrust validation set on each client accept the server. The
                        // instance method GenerateReport can only run after this constructor has
                        // run.
                        store.Open(OpenFlags.ReadWrite);
                        certificate.Import(certificateBytes);
                        store.Add(certificate);
                    }
                }
            }
        }

        static InterCommunicationCommandClient CreateIntercommunicationCommandClient(string serverAddress, int timeout)
        {
            var builder = new UriBuilder(serverAddress)
            {
                Path = "Central/InterCommunication"
            };

            // WCF checks that the server's certificate matches this DNS identity, whatever host
            // serverAddress names. The address's path is replaced by Central/InterCommunication.
            EndpointIdentity identity = EndpointIdentity.CreateDnsIdentity("EvviRixServerSide");
            EndpointAddress address = new EndpointAddress(builder.Uri,
                                                        identity);

            SecurityMode securityMode;

            // Plain http uses message-level security, and any other scheme, such as https, uses
            // transport security with message credentials. Both use certificate client
            // credentials.
            if (builder.Uri.Scheme == Uri.UriSchemeHttp)
            {
                securityMode = SecurityMode.Message;
            }
            else
            {
                securityMode = SecurityMode.TransportWithMessageCredential;
            }
            var wsHttpBinding = new WSHttpBinding(securityMode)
            {
                Security =
                {
                    Message =
                    {
                        ClientCredentialType = MessageCredentialType.Certificate
                    }
                },
                CloseTimeout = TimeSpan.FromMilliseconds(timeout),
                OpenTimeout = TimeSpan.FromMilliseconds(timeout),
                ReceiveTimeout = TimeSpan.FromMilliseconds(timeout),
                SendTimeout = TimeSpan.FromMilliseconds(timeout),
                MaxReceivedMessageSize = MESSAGE_BUFFER_SIZE
            };

            var channel = new InterCommunicationCommandClient(wsHttpBinding, address);

            // Applies the object-graph limit to each operation that has a DataContractSerializer
            // behavior.
            foreach (OperationDescription operation in channel.Endpoint.Contract.Operations)
            {
                var dataContractBehavior =
                    operation.Behaviors.Find<DataContractSerializerOperationBehavior>() as
                        DataContractSerializerOperationBehavior;
                if (dataContractBehavior != null)
                {
                    dataContractBehavior.MaxItemsInObjectGraph = MAX_ITEMS_IN_OBJECT_GRAPH;
                }
            }

            Assembly thisAssembly = Assembly.GetAssembly(typeof(IntercommunicationCommandAgent));
            using (Stream sr = thisAssembly.GetManifestResourceStream(string.Format(CultureInfo.InvariantCulture,
                "{0}.ServiceClients.Intercommunication.EvviRixClientSide.private.pfx", thisAssembly.GetName().Name)))
            {
                int count = (int)sr.Length;
                var certBytes = new byte[count];
                using (var sr2 = new BufferedStream(sr))
                {
                    sr2.Read(certBytes, 0, count);
                }

                var certificate = new X509Certificate2();
                certificate.Import(certBytes);
                channel.ClientCredentials.ClientCertificate.Certificate = certificate;
            }

            // Peer trust accepts the service certificate only if it is in the CurrentUser
            // TrustedPeople store, which the constructor fills.
            channel.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.PeerTrust;
            channel.ClientCredentials.ServiceCertificate.Authentication.TrustedStoreLocation = StoreLocation.CurrentUser;

            return channel;
        }

        /// <summary>
        /// A null timeZone throws ArgumentNullException before any call, and only timeZone.Id is
        /// sent. EndpointNotFoundException and service faults pass up at once, and any other
        /// exception is retried. With a count of 2, the first failure drops it to 1 and loops, and
        /// the second drops it to 0 and is rethrown.
        /// </summary>
        public IntercommunicationReport GenerateReport(string serverAddress, string token, string culture, TimeZoneInfo timeZone, Guid wcfSessionId, IntercommunicationReportRequest request)
        {
            if (timeZone == null)
                throw new ArgumentNullException("timeZone");

            int retryCount = DEFAULT_RETRY_COUNT;

            IntercommunicationReport report;
            do
            {
                // Each attempt gets a new client with a 140000 ms binding timeout, longer than the
                // 120000 ms EVENT_SERVER_TIMEOUT passed to the service call.
                int timeout = 140000;
                InterCommunicationCommandClient channel = CreateIntercommunicationCommandClient(serverAddress, timeout);
                // Guid.Empty means no session. Otherwise the id goes out as header
                // client-session-id in namespace csid on each request of this channel.
                if (wcfSessionId != Guid.Empty)
                {
                    channel.ChannelFactory.Endpoint.Behaviors.Add(new CustomHeaderEndpointBehavior(() =>
                    {
                        MessageHeader<string> header = new MessageHeader<string>(wcfSessionId.ToString());
                        return header.GetUntypedHeader("client-session-id", "csid");
                    }));
                }
                try
                {
                    report = channel.GenerateReportToken(token, culture, timeZone.Id, request, EVENT_SERVER_TIMEOUT);

                    break; //If we succeed => we break out
                }
                catch (EndpointNotFoundException)
                {
                    throw;
                }
                catch (FaultException<IntercommunicationServiceFault>)
                {
                    throw;
                }
                catch (Exception)
                {
                    retryCount--;
                    if (retryCount <= 0)
                        throw;
                }
                finally
                {
                    // Opened or never-opened channels are closed gracefully and faulted ones are
                    // aborted. Errors here are swallowed so they cannot replace the attempt's
                    // result or exception.
                    try
                    {
                        if (channel.State == CommunicationState.Opened || channel.State == CommunicationState.Created)
                        {
                            channel.Close();
                        }
                        else
                        {
                            channel.Abort();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            } while (true);

            return report;
        }
    }
}
