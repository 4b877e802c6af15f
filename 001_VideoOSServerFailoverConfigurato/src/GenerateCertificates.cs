/*
 * Downloads a CA certificate over HTTPS from port 9001 on the local machine and saves it as
 * serverCert.crt in SaveToFolder. ExecuteAsync runs GetAuthorityCertificate on the thread pool.
 * That method builds an authenticated POST with PrepareWebRequest, sends it through
 * ProcessRequest, and streams the response body into the file. CaPassword and SaveToFolder must be
 * set before ExecuteAsync; the builder gives this step the same password it gives the certificate
 * server step.
 */
using System;
using System.IO;
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Server.Failover.Configurator
{
    internal class GenerateCertificates : IConfigurationStep
    {
        private const string CaUserName = "CA_admin";
        public string CaPassword { get; set; }
        public string SaveToFolder { get; set; }
        private ILog Log { get; }


        public async Task ExecuteAsync()
        {
            //GetAuthorityCertificate
            await Task.Run(() => { GetAuthorityCertificate(); });
        }

        public GenerateCertificates(ILog log)
        {
            Log = log;
        }

        // Function for certificate generation
        private WebRequest PrepareWebRequest(string Uri, string user, string pass, string message)
        {
            // Credentials and Method must be set before GetRequestStream, because opening the
            // request stream starts the request. With an empty message the POST body is empty.
            var request = WebRequest.CreateHttp(Uri);
            request.Credentials = new NetworkCredential(user, pass);
            request.Method = "POST";

            request.ServerCertificateValidationCallback += 
                (sender, certificate, chain, sslPolicyErrors) => true;

            using (var sw = new StreamWriter(request.GetRequestStream(), new ASCIIEncoding()))
            {
                try
                {
                    sw.Write(message);
                }
                catch (ObjectDisposedException e)
                {
                    Log.LogError("PrepareWebRequest failed with ObjectDisposedException : {0}", e.Message);
                }
                catch (NotSupportedException e)
                {
                    Log.LogError("PrepareWebRequest failed with NotSupportedException : {0}", e.Message);
                }
                catch (IOException e)
                {
                    Log.LogError("PrepareWebRequest failed with IOException : {0}", e.Message);
                }
            }
            return request;
        }
        private static HttpWebResponse ProcessRequest(WebRequest request)
        {
            try
            {
                // A non-success HTTP status makes GetResponse throw a WebException. When a
                // response is attached, it is reported with its status code and description.
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                if (e.Response is HttpWebResponse response)
                {
                    throw new ScriptErrorException(
                        string.Format(CultureInfo.InvariantCulture,
                            "Remote server call {0} {1} resulted in a http error {2} {3}.", 
                            "Process Request", request.RequestUri,
                            response.StatusCode, response.StatusDescription), e);
                }

                // Without a response, such as on a connection failure, only the URI is reported,
                // and the WebException is kept as the inner exception.
                throw new ScriptErrorException(
                    string.Format(CultureInfo.InvariantCulture,
                        "Remote server call {0} {1} resulted in an error.", 
                        "Process Request", request.RequestUri), e);
            }
            catch (Exception e)
            {
                // A ScriptErrorException thrown from the handler above is not caught by this
                // sibling handler. Here only the message is kept, with no inner exception.
                throw new ScriptErrorException("Unknown exception occurred when generating certificates. " + e.Message);
            }
        }

        // Function for getting authority certificate
        private void GetAuthorityCertificate()
        {
            var requiredCertificateUri = 
                "https://" + Environment.MachineName + ":9001/certs/cacert.crt";
            var downloadDestination = SaveToFolder + "\\serverCert.crt";

            var response = ProcessRequest(PrepareWebRequest(requiredCertificateUri, CaUserName, CaPassword, ""));
            // FileMode.Create overwrites an existing serverCert.crt.
            using (var fileStream = new FileStream(downloadDestination, FileMode.Create, FileAccess.Write))
            {
                var readBuffer = new byte[16 * 1024];
                int readSize;
                do
                {
                    // Reads in 16 KB chunks until Read returns 0. The final pass writes zero
                    // bytes, which changes nothing.
                    readSize = response.GetResponseStream().Read(readBuffer, 0, 16 * 1024);
                    fileStream.Write(readBuffer, 0, readSize);
                } while (readSize > 0);
            }
        }
    }
}
