/*
 * Tests small helpers of the integration library: building HTTP URIs and parsing ports, the data
 * folders that OemResources defines, and configuration read from XML. ConfigurationTests builds a
 * typed ConfigurationDataSet from an inline XML string holding one recorder, one recording storage
 * and one archive storage row. It hands that dataset to a ConfigurationManager whose loader does
 * no dynamic loading, so lookups run only against those rows. RecorderConfig is loaded from an
 * XmlDocument, first a complete one and then one whose recorder element has no id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using VideoOS.Common.Integration;
using VideoOS.Common.Integration.Communication;
using VideoOS.Common.Integration.Configuration;
using Xunit;

namespace VideoOS.Common.Integration.Tests
{
    public class UriHandlerTests
    {
        [Fact]
        public void CreateHttpUri_AddsTheSchemeThatTheSecureFlagAsksFor_AndKeepsAGivenOne()
        {
            // Without a scheme, the secure flag picks http or https, and AbsoluteUri adds the
            // trailing slash. A string that already has a scheme keeps it even when secure is
            // requested. The int overload puts the port into the authority, giving "server:7563".
            Assert.Equal("http://server:8080/", UriHandler.CreateHttpUri("server:8080", false).AbsoluteUri);
            Assert.Equal("https://server/", UriHandler.CreateHttpUri("server", true).AbsoluteUri);
            Assert.Equal("http://server:81/", UriHandler.CreateHttpUri("http://server:81/", true).AbsoluteUri);
            Assert.Equal("server:7563", UriHandler.CreateHttpUri("server", 7563).Authority);
        }

        [Theory]
        [InlineData("")]
        [InlineData("-1")]
        [InlineData("65536")]
        [InlineData("port")]
        public void ConvertStringToPort_RejectsWhatIsNoPort(string text)
        {
            // Empty text, a negative number, a value above 65535 and non-numeric text all throw
            // FormatException.
            Assert.Throws<FormatException>(() => UriHandler.ConvertStringToPort(text));
        }
    }

    public class OemResourcesTests
    {
        [Fact]
        public void ServerFolders_LieUnderProgramDataCompany()
        {
            var recorder = OemResources.Instance.Recorder;
            var programData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The recorder's data folder must start with the common application data folder joined
            // with the company name. Its config path is that folder joined with the config file
            // name.
            Assert.StartsWith(Path.Combine(programData, OemResources.Instance.App.CompanyName), recorder.CommonApplicationDataFolder);
            Assert.Equal(Path.Combine(recorder.CommonApplicationDataFolder, recorder.ConfigFileName), recorder.ConfigFilePath);
            // An unknown resource key gives an empty string, not null or an exception.
            Assert.Equal(string.Empty, OemResources.Instance.App.LookupResourceString("NoSuchKey"));
        }
    }

    public class ConfigurationTests
    {
        private static readonly Guid RecorderId = new Guid("11111111-2222-3333-4444-555555555510");

        private static ConfigurationDataSet ReadDataSet()
        {
            // The recorder's pkid is the fixed RecorderId so the test can look it up. The storage
            // keys are random because only their other columns are checked.
            var xml = "<ConfigurationDataSet>" +
                      "<Recorder><pkid>" + RecorderId + "</pkid><name>Recorder A</name></Recorder>" +
                      "<RecordingStorage><pkid>" + Guid.NewGuid() + "</pkid><path>C:\\Media</path></RecordingStorage>" +
                      "<ArchiveStorage><pkid>" + Guid.NewGuid() + "</pkid><path>D:\\Archive</path><folder>A1</folder></ArchiveStorage>" +
                      "</ConfigurationDataSet>";
            var dataSet = new ConfigurationDataSet();
            // With XmlReadMode.Auto, the typed dataset's existing schema takes the rows into its
            // own tables.
            dataSet.ReadXml(new StringReader(xml), System.Data.XmlReadMode.Auto);
            return dataSet;
        }

        [Fact]
        public void ConfigurationManager_FindsRecorderAndStorageRowsOfTheCachedDataset()
        {
            using (var manager = new ConfigurationManager(ReadDataSet(), new NoDynamicLoadDatasetLoader()))
            {
                // Recorders is indexed by the recorder row's pkid Guid.
                Assert.Equal("Recorder A", manager.Recorders[RecorderId].Name);
                Assert.Equal("C:\\Media", ((ConfigurationDataSet.RecordingStorageRow)manager.Dataset.RecordingStorage.Rows[0]).path);
                Assert.Equal("A1", ((ConfigurationDataSet.ArchiveStorageRow)manager.Dataset.ArchiveStorage.Rows[0]).folder);
            }
        }

        [Fact]
        public void ConfigurationManager_UnknownRecorderIdThrows()
        {
            using (var manager = new ConfigurationManager(ReadDataSet(), new NoDynamicLoadDatasetLoader()))
                Assert.Throws<KeyNotFoundException>(() => manager.Recorders[Guid.NewGuid()]);
        }

        [Fact]
        public void RecorderConfig_ReadsRecorderIdAndDefaultDatabase_AndRejectsAFileWithoutId()
        {
            var config = new RecorderConfig();
            var doc = new XmlDocument();
            // LoadXml reads the id from recorder/id and the default database path from
            // database/database_default/path.
            doc.LoadXml("<recorderconfig><recorder><id>" + RecorderId + "</id></recorder><database><database_default><path>E:\\db</path></database_default></database></recorderconfig>");
            config.LoadXml(doc);
            Assert.Equal(RecorderId, config.Main.RecorderId);
            Assert.Equal("E:\\db", config.Database.DefaultPath);

            doc.LoadXml("<recorderconfig><recorder/></recorderconfig>");
            // The same XmlDocument is reloaded with a recorder element that has no id, and LoadXml
            // then throws XmlException.
            Assert.Throws<XmlException>(() => config.LoadXml(doc));
        }
    }
}
