/*
 * Each read/write pair maps one XML root element and its attributes. A writer builds a new
 * document and saves it over the whole file. A reader loads the file, accepts it only when the
 * root has the expected name, and reads the attributes back. Load and Save turn file, access and
 * XML errors into null or false, so callers test results instead of catching.
 */
using System;
using System.IO;
using System.Xml;

namespace SELRANO.ExportManager.Shared.Configuration
{
    /// <summary>
    /// Reads and writes this machine's two local files: the access file (management server
    /// address, user and password) and the server-id file (identity and storage settings of the
    /// local export manager service). Readers return null when a file is missing or unreadable;
    /// writers return false when the file cannot be written.
    /// </summary>
    public static class LocalConfigReaderWriter
    {
        /// <summary>Returns { address, user, password }.</summary>
        public static string[] ReadLocalAccessConfiguration(string path)
        {
            XmlElement access = Load(path, "AccessConfiguration");
            if (access == null)
            {
                return null;
            }
            // A missing attribute reads as an empty string, so a right root with no attributes
            // gives three empty strings, not null.
            return new string[] { access.GetAttribute("url"), access.GetAttribute("user"), access.GetAttribute("password") };
        }

        public static bool WriteLocalAccessConfiguration(string path, string url, string user, string password)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement access = doc.CreateElement("AccessConfiguration");
            access.SetAttribute("url", url);
            access.SetAttribute("user", user);
            access.SetAttribute("password", password);
            doc.AppendChild(access);
            return Save(doc, path);
        }

        public static ExportServerService ReadLocalServerConfiguration(string path)
        {
            XmlElement server = Load(path, "ServerConfiguration");
            Guid serverId;
            int maxRetainDays, maxRetainSize;
            // The whole read is null if the id is not a GUID or either retention value is not an
            // integer ("30 days" fails); name, url and exportpath may be empty.
            if (server == null || !Guid.TryParse(server.GetAttribute("id"), out serverId)
                || !int.TryParse(server.GetAttribute("maxretdays"), out maxRetainDays)
                || !int.TryParse(server.GetAttribute("maxretsize"), out maxRetainSize))
            {
                return null;
            }
            // The trigger items and job counts are not stored in the file, so they keep their
            // defaults.
            return new ExportServerService(server.GetAttribute("name"), server.GetAttribute("url"), serverId,
                server.GetAttribute("exportpath"), maxRetainDays, maxRetainSize);
        }

        /// <summary>
        /// server is dereferenced, so it must not be null.
        /// </summary>
        public static bool WriteLocalServerConfiguration(string path, ExportServerService server)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement element = doc.CreateElement("ServerConfiguration");
            element.SetAttribute("name", server.Name);
            element.SetAttribute("url", server.URL);
            // Guid.ToString's default form is one Guid.TryParse reads back.
            element.SetAttribute("id", server.ServerId.ToString());
            element.SetAttribute("exportpath", server.ExportPath);
            element.SetAttribute("maxretdays", server.MaxRetainDays.ToString());
            element.SetAttribute("maxretsize", server.MaxRetainSize.ToString());
            doc.AppendChild(element);
            return Save(doc, path);
        }

        private static XmlElement Load(string path, string rootName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                // The whole document is loaded; only its root element is checked and returned.
                return doc.DocumentElement != null && doc.DocumentElement.Name == rootName ? doc.DocumentElement : null;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is XmlException || ex is ArgumentException || ex is NotSupportedException)
            {
                // A missing file (FileNotFoundException is an IOException) or a null or empty path
                // (ArgumentException) gives null; other exception types propagate.
                return null;
            }
        }

        private static bool Save(XmlDocument doc, string path)
        {
            try
            {
                // Any existing file is replaced.
                doc.Save(path);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is XmlException || ex is ArgumentException || ex is NotSupportedException)
            {
                // A null path raises ArgumentNullException, an ArgumentException, so it also gives
                // false.
                return false;
            }
        }
    }
}
