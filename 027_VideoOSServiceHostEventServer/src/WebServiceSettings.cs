/*
 * Supplies the event server's web service port, maximum concurrent calls and receive timeout, each
 * read once from the application configuration's appSettings and cached in static fields shared by
 * every instance. Each getter parses its key and accepts only positive integers, with the port
 * also capped at 65535. Otherwise it keeps the built-in default and logs a debug message when the
 * key is present but unusable. The read flag is set even when parsing fails, so later calls return
 * the cached value without touching configuration again.
 */
using System.Configuration;
using System.Globalization;
using VideoOS.ServiceHost.Common;
using VideoOS.Utilities.Validation;

namespace VideoOS.ServiceHost.EventServer
{
    public sealed class WebServiceSettings : IWebServiceSettings
    {
        private readonly ICommunicationServiceHostLog _communicationServiceHostLog;
        /// <summary>
        /// These flags and values are static, so the first instance to read a setting fixes it for
        /// all instances in the process.
        /// </summary>
        private static bool _webServicePortRead;
        private static bool _concurrentConnectionsRead;
        private static bool _receiveTimeoutRead;
        /// <summary>
        /// Defaults used when a key is missing or invalid; 120000 milliseconds is two minutes.
        /// </summary>
        private static int _webServicePort = 22331;
        private static int _concurrentConnections = 100;
        private static int _receiveTimeout = 120000;

        /// <summary>
        /// The port on which the web service will listen for incoming connections
        /// </summary>
        public int WebServicePort
        {
            get
            {
                if (_webServicePortRead)
                    return _webServicePort;
                
                var portString = ConfigurationManager.AppSettings["WebServicePort"];

                // Example: "0" or "70000" fails the range test and "abc" fails TryParse, so 22331
                // is kept.
                if (!string.IsNullOrEmpty(portString) && int.TryParse(portString, out var servicePort) && servicePort > 0 && servicePort <= 65535)
                {
                    _webServicePortRead = true;
                    _webServicePort = servicePort;
                }

                // A missing key yields null and is not logged; only a present but empty or invalid
                // value is reported.
                if (portString != null && !_webServicePortRead)
                {
                    _communicationServiceHostLog.Debug("MapWebService", string.Format(CultureInfo.InvariantCulture, "Error reading WebServicePort from app.config, using default: {0}", _webServicePort));
                }

                // Marked as read even when the default was kept, so a bad value is logged once and
                // never re-parsed.
                _webServicePortRead = true;

                return _webServicePort;
            }
        }

        /// <summary>
        /// The maximum number of concurrent connections the web service will allow
        /// </summary>
        public int ConcurrentConnections
        {
            get
            {
                if (_concurrentConnectionsRead)
                    return _concurrentConnections;

                var concurrentConnectionsString = ConfigurationManager.AppSettings["WebServiceMaxConcurrentCalls"];

                // Zero and negative counts are rejected, but unlike the port there is no upper
                // bound.
                if (!string.IsNullOrEmpty(concurrentConnectionsString) && int.TryParse(concurrentConnectionsString, out var connections) && connections > 0)
                {
                    _concurrentConnectionsRead = true;
                    _concurrentConnections = connections;
                }

                if (concurrentConnectionsString != null && !_concurrentConnectionsRead)
                {
                    _communicationServiceHostLog.Debug("MapWebService", string.Format(CultureInfo.InvariantCulture, "Error reading WebServiceMaxConcurrentCalls from app.config, using default: {0}", _concurrentConnections));
                }

                _concurrentConnectionsRead = true;

                return _concurrentConnections;
            }
        }

        /// <summary>
        /// The timeout in milliseconds before the web service will disconnect
        /// inactive connections
        /// </summary>
        public int ReceiveTimeout
        {
            get
            {
                if (_receiveTimeoutRead)
                    return _receiveTimeout;

                var receiveTimeoutString = ConfigurationManager.AppSettings["WebServiceReceiveTimeout"];

                // The value is in milliseconds, so "30000" gives a 30-second timeout; zero or
                // negative keeps the default.
                if (!string.IsNullOrEmpty(receiveTimeoutString) && int.TryParse(receiveTimeoutString, out var receiveTimeout) && receiveTimeout > 0)
                {
                    _receiveTimeoutRead = true;
                    _receiveTimeout = receiveTimeout;
                }

                if (receiveTimeoutString != null && !_receiveTimeoutRead)
                {
                    _communicationServiceHostLog.Debug("MapWebService", string.Format(CultureInfo.InvariantCulture, "Error reading WebServiceReceiveTimeout from app.config, using default: {0}", _receiveTimeout));
                }

                _receiveTimeoutRead = true;

                return _receiveTimeout;
            }
        }

        /// <summary>
        /// The log is used only for debug messages about unusable settings.
        /// </summary>
        public WebServiceSettings(ICommunicationServiceHostLog communicationServiceHostLog)
        {
            communicationServiceHostLog.NullCheck(nameof(communicationServiceHostLog));
            _communicationServiceHostLog = communicationServiceHostLog;
        }
    }
}
