using System;
using System.Globalization;
using System.IO;
using System.Xml;
using VideoOS.ServiceHost.Common;
using VideoOS.Utilities.EnvironmentServices;
using VideoOS.Utilities.Validation;

namespace VideoOS.ServiceHost.EventServer
{
    /// <summary>
    /// The CertificateRepository class reads the endpoint configuration file
    /// to determine the certificate settings of the event server.
    /// </summary>
    public sealed class CertificateRepository : ICertificateRepository
    {
        private readonly string _fileDirectory;
        private readonly IFileService _fileService;
        private readonly ICommunicationServiceHostLog _eventServerCommunicationServiceHostLog;
        /// <summary>
        /// The cached results are static, so the first instance to read the file fixes the answer
        /// for every instance and for the life of the process, even if a later instance points at
        /// another directory.
        /// </summary>
        private static bool? _hasCertificate;
        private static bool? _hasServerCertificate;

        /// <summary>
        /// Gets a value indicating whether the event server is running with a certificate (certificate enabled in the endpoint configuration).
        /// </summary>
        /// <value><c>true</c> if a certificate is enabled; otherwise, <c>false</c>.</value>
        public bool HasCertificate => GetHasCertificate();

        /// <summary>
        /// Gets a value indicating whether the event server has certificates
        /// configured and needs to validate other servers.
        /// </summary>
        /// <value>
        /// <c>true</c> if the server has certificates; otherwise, <c>false</c>.
        /// </value>
        public bool HasServerCertificate => GetHasServerCertificate();

        /// <summary>
        /// Reads the endpoint configuration file and determines if TLS is enabled
        /// </summary>
        private bool GetHasCertificate()
        {
            // The file is read at most once. A failed read also sets the cache, so a later fix to
            // the file is not picked up until restart.
            if (_hasCertificate == null)
            {
                try
                {
                    var endpointsFilePath = Path.Combine(_fileDirectory, "config", "ServiceEndpoints.xml");
                    var document = new XmlDocument();
                            using (var stream = _fileService.Open(endpointsFilePath, FileMode.Open, FileAccess.Read))
                    {
                        document.Load(stream);
                        // If the element is absent, node is null and InnerXml throws. The catch
                        // then reports the certificate as disabled.
                        var node = document.CreateNavigator().CreateNavigator()
                            .SelectSingleNode("/eventserverconfig/CertificateEnabled");
                        // Anything other than "True" or "False" (any case, surrounding spaces
                        // allowed) throws FormatException and is treated as disabled.
                        _hasCertificate = Convert.ToBoolean(node.InnerXml, CultureInfo.InvariantCulture);
                    }

                }
                catch (Exception ex)
                {
                    _eventServerCommunicationServiceHostLog.Error(this, "Error reading endpoint configuration file. Verify it exists and has the proper format", ex);
                    // Any failure counts as no certificate, so a missing or malformed file falls
                    // back to unencrypted transport instead of stopping startup.
                    _hasCertificate = false;
                }
            }
            return _hasCertificate.Value;
        }

        /// <summary>
        /// Reads the endpoint configuration file and determines whether a server
        /// certificate hash is configured.
        /// </summary>
        private bool GetHasServerCertificate()
        {
            // This cache is separate from the one above, so the same file is opened and parsed
            // again when both properties are read.
            if (_hasServerCertificate == null)
            {
                try
                {
                            var endpointsFilePath = Path.Combine(_fileDirectory, "config", "ServiceEndpoints.xml");
                            var document = new XmlDocument();
                            using (var stream = _fileService.Open(endpointsFilePath, FileMode.Open, FileAccess.Read))
                    {
                        document.Load(stream);
                        var node = document.CreateNavigator().CreateNavigator()
                            .SelectSingleNode("/eventserverconfig/ServerEndpointsCertificateHash");
                        // Only presence is checked. Any non-empty text counts as a configured hash
                        // and is not validated here.
                        _hasServerCertificate = !string.IsNullOrEmpty(node.InnerXml);
                    }
                }
                catch (Exception ex)
                {
                    _eventServerCommunicationServiceHostLog.Error(this, "Error reading endpoint configuration file. Verify it exists and has the proper format", ex);
                    // A missing element throws on null and ends up here, so it counts the same as
                    // an empty hash.
                    _hasServerCertificate = false;
                }
            }
            return _hasServerCertificate.Value;
        }

        public CertificateRepository(string fileDirectory, IFileService fileService, ICommunicationServiceHostLog eventServerCommunicationServiceHostLog)
        {
            fileDirectory.NullCheck(nameof(fileDirectory));
            fileService.NullCheck(nameof(fileService));
            eventServerCommunicationServiceHostLog.NullCheck(nameof(eventServerCommunicationServiceHostLog));

            _fileDirectory = fileDirectory;
            _fileService = fileService;
            _eventServerCommunicationServiceHostLog = eventServerCommunicationServiceHostLog;
        }
    }
}
