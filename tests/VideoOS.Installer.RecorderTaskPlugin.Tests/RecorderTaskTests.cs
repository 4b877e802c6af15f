/*
 * Tests the recording server task plugin. It covers writing the recorder configuration file from
 * its template and the installer values, keeping an ampersand in the display name, registering
 * with the management server, and a task run with no prepared parameters. The configuration tests
 * write to the real path from OemResources, so they first assert that no file exists there and
 * delete it in a finally block. Failures from the later access-control step are caught so the
 * written file can still be checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using VideoOS.Common.Integration;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.RecorderTaskPlugin;
using VideoOS.SoftwareManager.Core.Task;
using Xunit;

public class RecorderTaskTests
{
    [Fact]
    public void RecorderConfigurationIsWrittenFromTheTemplateAndTheInstallerValues()
    {
        // The real recorder configuration path; the test refuses to run if a file is already
        // there, so an installed server's configuration is not overwritten and then deleted.
        string file = OemResources.Instance.Recorder.ConfigFilePath;
        bool existed = File.Exists(file);
        Assert.False(existed, "a recording server is installed on this machine");
        var parameters = new Dictionary<string, string>
        {
            { "ISFAILOVER", "False" }, { "RECORDERNAME", "Rec-A" }, { "MEDIADBPATH", "/tmp/recorder-test-media" }, { "NUMBEROFINSTANCES", "1" },
            { "ACCOUNTTYPE", "true" }, { "ACCOUNTNAME", "svc-rec" }, { "IPV4ADDRESS", "127.0.0.1;" }, { "IPV6ADDRESS", "::1;" },
            { "MANAGEMENTSERVERURI", "http://127.0.0.1/" }, { "STORAGERETENTIONTIME", "7" }
        };
        // Adds generated ids to the dictionary, including NEWRECORDERGUID, which the id assertion
        // below reads.
        RecorderConfigFileUpdater.InitializeInstallerIds(parameters);
        try
        {
            try
            {
                RecorderConfigFileUpdater.UpgradeRecorderXmlFile(parameters, OemResources.Instance);
            }
            catch (RecorderConfigFileUpdaterFailException)
            {
                // Windows file ACLs: the file is written before its access control is set.
            }
            var doc = new XmlDocument();
            doc.Load(file);
            // The id comes from the generated GUID, the name and media path from the parameters,
            // and the failover flag from ISFAILOVER exactly as given.
            Assert.Equal(parameters["NEWRECORDERGUID"], doc.SelectSingleNode("/recorderconfig/recorder/id").InnerText);
            Assert.Equal("Rec-A", doc.SelectSingleNode("/recorderconfig/recorder/displayname").InnerText);
            Assert.Equal("/tmp/recorder-test-media", doc.SelectSingleNode("/recorderconfig/database/database_default/path").InnerText);
            Assert.Equal("False", doc.SelectSingleNode("/recorderconfig/failoverserver/installedasfailoverserver").InnerText);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void RecorderNameWithAnAmpersandIsWrittenAsText()
    {
        string file = OemResources.Instance.Recorder.ConfigFilePath;
        Assert.False(File.Exists(file), "a recording server is installed on this machine");
        var parameters = new Dictionary<string, string>
        {
            { "ISFAILOVER", "False" }, { "RECORDERNAME", "Lobby & Gate" }, { "MEDIADBPATH", "/tmp/recorder-test-media" }, { "NUMBEROFINSTANCES", "1" },
            { "ACCOUNTTYPE", "true" }, { "ACCOUNTNAME", "svc-rec" }, { "IPV4ADDRESS", "127.0.0.1;" }, { "IPV6ADDRESS", "::1;" },
            { "MANAGEMENTSERVERURI", "http://127.0.0.1/" }, { "STORAGERETENTIONTIME", "7" }
        };
        RecorderConfigFileUpdater.InitializeInstallerIds(parameters);
        try
        {
            try
            {
                RecorderConfigFileUpdater.UpgradeRecorderXmlFile(parameters, OemResources.Instance);
            }
            catch (RecorderConfigFileUpdaterFailException e) when (!(e.InnerException is XmlException))
            {
                // Windows file ACLs: the file is written before its access control is set.
            }
            var doc = new XmlDocument();
            doc.Load(file);
            // InnerText decodes entities, so matching the raw "Lobby & Gate" shows the ampersand
            // was stored as text.
            Assert.Equal("Lobby & Gate", doc.SelectSingleNode("/recorderconfig/recorder/displayname").InnerText);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void RegistrationIsSkippedOfflineAndFailsWithoutAServer()
    {
        var parameters = new Dictionary<string, string> { { "MANAGEMENTSERVERURI", "http://127.0.0.1:1/" }, { "IDPADDRESS", "http://127.0.0.1:1/IDP" } };
        GlobalData.Clear();
        GlobalData.SetValue("CONNECTEDTOSERVER", "false", "test");
        // With CONNECTEDTOSERVER set to "false" the call returns without error; after clearing it,
        // the same call tries the server on port 1 and throws
        // ManagementServerConfigurationException.
        ManagementServerConfiguration.AddRecorderToManagementServer(parameters);   // nothing to contact
        GlobalData.Clear();
        Assert.Throws<ManagementServerConfigurationException>(() => ManagementServerConfiguration.AddRecorderToManagementServer(parameters));
    }

    [Fact]
    public void InstallTaskWithoutParametersFails()
    {
        GlobalData.Clear();
        GlobalData.SetValue("FINALIZE-MODE", "true", "test");
        var task = new RecorderTaskInstall();
        try
        {
            // Run is called without an earlier Install, so the task has no parameters; it reports
            // Failed and keeps an InstallationAdapterException wrapping an
            // InvalidOperationException in LastError.
            Assert.Equal(TaskResult.Failed, task.Run("Recorder.msi"));
            Assert.IsType<InstallationAdapterException>(task.LastError);
            Assert.IsType<InvalidOperationException>(task.LastError.InnerException);
        }
        finally
        {
            GlobalData.Clear();
        }
    }
}
