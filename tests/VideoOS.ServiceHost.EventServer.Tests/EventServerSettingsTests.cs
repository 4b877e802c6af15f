/*
 * Tests the event server's settings readers. WebServiceSettings reads appSettings and logs through
 * a Log that collects every message. An out-of-range port is logged once and replaced by a
 * default, while a missing key takes its default without a log line. CertificateRepository reads
 * config/ServiceEndpoints.xml under a given folder and reports whether a certificate is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VideoOS.ServiceHost.Common;
using VideoOS.ServiceHost.EventServer;
using VideoOS.Utilities.EnvironmentServices;
using Xunit;

namespace VideoOS.ServiceHost.EventServer.Tests
{
    public class EventServerSettingsTests
    {
        /// <summary>
        /// All three log levels go to one list, so the test can count messages no matter their
        /// level.
        /// </summary>
        private sealed class Log : ICommunicationServiceHostLog
        {
            public readonly List<string> Lines = new List<string>();
            public void Debug(string service, string format) => Lines.Add(format);
            public void Info(object service, string message) => Lines.Add(message);
            public void Error(object service, string message, Exception error) => Lines.Add(message);
        }

        [Fact]
        public void WebServiceSettings_ReadsAppSettings_InvalidPortLoggedAndDefaulted_AbsentKeyDefaultedSilently()
        {
            var log = new Log();
            var settings = new WebServiceSettings(log);

            // The port falls back to the default 22331 instead of being clamped.
            Assert.Equal(22331, settings.WebServicePort);          // 70000 is out of range
            Assert.Equal(50, settings.ConcurrentConnections);
            Assert.Equal(120000, settings.ReceiveTimeout);          // key absent
            // Exactly one line is logged, for the invalid port, and none for the absent key.
            Assert.Single(log.Lines);
            Assert.Contains("WebServicePort", log.Lines[0]);
        }

        [Fact]
        public void CertificateRepository_ReadsServiceEndpointsFile()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(dir, "config"));
            // The spaces around True show that the value is trimmed before it is parsed.
            File.WriteAllText(Path.Combine(dir, "config", "ServiceEndpoints.xml"),
                "<eventserverconfig><CertificateEnabled> True </CertificateEnabled><ServerEndpointsCertificateHash>AB12</ServerEndpointsCertificateHash></eventserverconfig>");
            var repository = new CertificateRepository(dir, new FileService(), new Log());

            // Both flags come from the one file written above: an enabled flag together with a
            // certificate hash.
            Assert.True(repository.HasCertificate);
            Assert.True(repository.HasServerCertificate);
        }
    }
}
