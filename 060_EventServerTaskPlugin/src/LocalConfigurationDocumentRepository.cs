/*
 * Reads and writes the Event Server's XPconfig.xml, kept in a config folder under the common
 * application data path, the OEM company name and the application name. Get yields at most one
 * parsed document. Save first copies the current file to XPconfig.xml.previous and then writes the
 * first document it is given over the file, so one earlier version is kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EventServerInstallerCommon.XmlDocument;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin
{
    internal sealed class LocalConfigurationDocumentRepository : IDocumentRepository
    {
        private readonly string _configFilepath;
        private readonly string _previousFilePath;
        private const string ConfigFileName = "XPconfig.xml";
        private const string PreviousFileName = ConfigFileName + ".previous";
        private const string ConfigFolder = "config";

        /// <summary>
        /// Returns the type name, LocalConfigurationDocumentRepository.
        /// </summary>
        public string UpdateMessage => GetType().Name;

        public LocalConfigurationDocumentRepository()
        {
            var companyName = EventServerOemResources.CompanyNameShort;
            var applicationName = EventServerOemResources.EventServerApplicationNameShort;
            var appData =
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            var serviceBasePath =
                Path.Combine(appData, companyName, applicationName);
            var configDirPath = Path.Combine(serviceBasePath, ConfigFolder);

            _configFilepath = Path.Combine(configDirPath, ConfigFileName);

            _previousFilePath =
                Path.Combine(configDirPath, PreviousFileName);
        }

        public IEnumerable<XDocument> Get()
        {
            var configurationDocuments = new List<XDocument>();

            // A missing file gives an empty list rather than an error, and a file that is not
            // well-formed XML makes Parse throw.
            if (File.Exists(_configFilepath))
            {
                string configurationDocumentBody;

                using (var reader = new StreamReader(_configFilepath))
                {
                    configurationDocumentBody = reader.ReadToEnd();
                }

                var configurationDocment = XDocument.Parse(configurationDocumentBody);
                configurationDocuments.Add(configurationDocment);
            }

            return configurationDocuments;
        }

        public void Save(params IEnumerable<XDocument>[] configurationDocuments)
        {
            configurationDocuments.NullCheck();
            // Only the first document of the first sequence is written; any others are ignored.
            var configurationDocument = configurationDocuments[0].FirstOrDefault();
            configurationDocument.NullCheck();
            // The backup runs before the save, so the .previous file holds the content from just
            // before this write.
            CreatePreviousVersionFile();
            configurationDocument.Save(_configFilepath);
        }

        private void CreatePreviousVersionFile()
        {
            if (File.Exists(_previousFilePath))
            {
                File.Delete(_previousFilePath);
            }

            // Copy expects XPconfig.xml to exist and throws FileNotFoundException otherwise.
            File.Copy(_configFilepath, _previousFilePath, true);
        }
    }
}
