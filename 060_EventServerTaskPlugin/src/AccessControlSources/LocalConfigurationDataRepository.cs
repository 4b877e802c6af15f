/*
 * Reads and writes configuration documents stored as files named by GUID under the event server's
 * folder in common application data. Get collects files from config\data and then from the legacy
 * displaydata folder. Save writes only to config\data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EventServerInstallerCommon;
using EventServerInstallerCommon.XmlDocument;
using VideoOS.Utilities.Validation;

namespace EventServerTaskPlugin.AccessControlSources
{
    public class LocalConfigurationDataRepository : IKeyValueRepository
    {
        private readonly string _configDataDirectoryPath;
        private readonly string _legacyDataDirectoryPath;
        /// <summary>
        /// Reports the runtime type name, which for this class is its own class name.
        /// </summary>
        public string UpdateMessage => GetType().Name;
        private const string ConfigFolder = "config";
        private const string DataFolder = "data";

        public LocalConfigurationDataRepository()
        {
            var companyName = EventServerOemResources.CompanyNameShort;
            var appName = EventServerOemResources.EventServerApplicationNameShort;
            var commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            var applicationDataPath = Path.Combine(commonAppDataPath, companyName, appName);
            var configFolderPath = Path.Combine(applicationDataPath, ConfigFolder);
            _configDataDirectoryPath = Path.Combine(configFolderPath, DataFolder);
            // Resolves to a sibling of config, i.e. <CommonAppData>\<company>\<app>\displaydata;
            // the ".." segment is left in the string.
            _legacyDataDirectoryPath = Path.Combine(configFolderPath, "..", "displaydata");
        }
        public IEnumerable<KeyValuePair<string, string>> Get()
        {
            var legacyPath = _legacyDataDirectoryPath;
            // The current folder is read before the legacy one, with no removal of duplicates, so
            // a file name present in both folders appears twice.
            var documentLocations = new[] { _configDataDirectoryPath, legacyPath };

            var keyValuePairs = new List<KeyValuePair<string, string>>();

            foreach (var documentLocation in documentLocations)
            {
                if (Directory.Exists(documentLocation))
                {
                    var directoryInfo = new DirectoryInfo(documentLocation);
                    var documentFiles = directoryInfo.GetFiles();
                    foreach (var documentFile in documentFiles)
                    {
                        var fileNameGuid = Guid.Empty;
                        // The whole file name must parse as a GUID, so a name with an extension
                        // such as ".xml" is skipped.
                        var parsedSucceeded = Guid.TryParse(documentFile.Name, out fileNameGuid);
                        if (parsedSucceeded)
                        {
                            using (var streamReader = new StreamReader(documentFile.FullName))
                            {
                                // The key is the bare file name and the value is the full file
                                // text.
                                keyValuePairs.Add(new KeyValuePair<string, string>(documentFile.Name, streamReader.ReadToEnd()));
                            }
                        }
                    }
                }
            }

            return keyValuePairs;
        }

        public void Save(params IEnumerable<KeyValuePair<string, string>>[] configurationDocuments)
        {
            configurationDocuments.NullCheck(nameof(configurationDocuments));

            // Only the first sequence is used and any others are ignored, while an empty params
            // array gives null here.
            List<KeyValuePair<string, string>> keyValuePairs = configurationDocuments.FirstOrDefault()?.ToList();
            keyValuePairs.NullCheck(nameof(keyValuePairs));

            // Creates any missing folders and has no effect if the folder already exists.
            Directory.CreateDirectory(_configDataDirectoryPath);
            foreach (var keyValuePair in keyValuePairs)
            {
                var filePath = Path.Combine(_configDataDirectoryPath, keyValuePair.Key);
                // Parsing and saving rewrites the document in XDocument's formatting, and invalid
                // XML throws mid-loop after earlier files have already been written.
                var xDocument = XDocument.Parse(keyValuePair.Value);
                xDocument.Save(filePath);
            }
        }
    }
}
