/*
 * Tests the recording server wizard plugins: the retention warning and certificate pages, the
 * server configuration page action, and the encryption settings reader. Page decisions are driven
 * by values in the static GlobalData store or by the dictionary passed to BeforeActivate. Tests
 * that change GlobalData therefore clear it again when they finish. One test writes a failover id
 * under the local machine registry and removes the key in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using VideoOS.Installer.Common;
using VideoOS.Installer.RecorderPlugins;
using Xunit;

public class RecorderPluginsTests
{
    [Fact]
    public void RetentionWarningShowsOnFreshInstallsOnly()
    {
        var subscriber = new RetentionWarningPageSubscriber();
        GlobalData.Clear();
        // With empty GlobalData the page is shown and its body mentions privacy; setting either
        // IS_UPGRADE or HARDWARE-MANUFACTURER-MODE to "true" hides it.
        Assert.True(subscriber.BeforeActivate(null));
        Assert.Contains("privacy", subscriber.GetContent().Body.ToString());
        GlobalData.SetValue("IS_UPGRADE", "true", "test");
        Assert.False(subscriber.BeforeActivate(null));
        GlobalData.Clear();
        GlobalData.SetValue("HARDWARE-MANUFACTURER-MODE", "true", "test");
        Assert.False(subscriber.BeforeActivate(null));
        GlobalData.Clear();
    }

    [Fact]
    public void CertificatePageListsFailoverEndpointsOnlyForAFailoverServer()
    {
        var subscriber = new RecordingServerCertificateSubscriber();
        subscriber.BeforeActivate(new Dictionary<string, string> { { "ISFAILOVER", "true" } });
        var content = subscriber.GetContent();
        // For a failover server the failover endpoint is listed, and there are two client
        // endpoints and two certificate groups.
        Assert.Contains(content.ServerEndpoints, e => e.Id == ServerConfiguratorData.FailoverServerId);
        Assert.Equal(2, content.ClientEndpoints.Count);
        Assert.Equal(2, content.ServerCertificateGroups.Count);

        // The value "False1" is not taken as failover, so the failover endpoint is absent and only
        // one client endpoint remains.
        subscriber.BeforeActivate(new Dictionary<string, string> { { "ISFAILOVER", "False1" } });
        content = subscriber.GetContent();
        Assert.DoesNotContain(content.ServerEndpoints, e => e.Id == ServerConfiguratorData.FailoverServerId);
        Assert.Single(content.ClientEndpoints);
    }

    [Fact]
    public void ServerConfigurationPageIsSkippedInHardwareManufacturerMode()
    {
        var action = new ServerConfigurationPageAction();
        GlobalData.Clear();
        GlobalData.SetValue("HARDWARE-MANUFACTURER-MODE", "true", "test");
        // In hardware manufacturer mode the page is skipped even with a null dictionary; without
        // that mode a null dictionary throws, so the mode check comes before the argument is used.
        Assert.False(action.BeforeActivatePage(null));
        GlobalData.Clear();
        Assert.Throws<ArgumentNullException>(() => action.BeforeActivatePage(null));
        Assert.True(action.BeforeActivatePage(new Dictionary<string, string>()));   // nothing installed yet

        // A failover server on this machine may not be replaced by a recording server (or the other way round).
        using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(PluginUtilities.FailoverRegistryKey))
            key.SetValue("FailoverIDOnMachine", Guid.NewGuid().ToString());
        try
        {
            GlobalData.SetValue("TRECK_ID", "Recording", "test");
            // With a failover id recorded on the machine, choosing a recording server throws
            // UIFrameworkErrorException, while choosing a failover server lets the page show.
            Assert.Throws<VideoOS.Installer.UI.Framework.UIFrameworkErrorException>(() => action.BeforeActivatePage(new Dictionary<string, string>()));
            GlobalData.SetValue("TRECK_ID", "Failover", "test");
            Assert.True(action.BeforeActivatePage(new Dictionary<string, string>()));
        }
        finally
        {
            // Passing false means no exception if the key is already gone.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(PluginUtilities.FailoverRegistryKey, false);
            GlobalData.Clear();
        }
    }

    [Fact]
    public void EncryptionSettingsAreReadFromTheRecorderConfiguration()
    {
        var doc = new XmlDocument();
        doc.LoadXml("<recorderconfig><webserver><encryption enabled=\"true\" certificateHash=\"AB12\" /></webserver></recorderconfig>");
        // The enabled and certificateHash attributes of webserver/encryption fill the settings.
        var settings = RecorderConfigEncryptionReader.ReadEncryptionSettings(doc);
        Assert.True(settings.EncryptionEnabled);
        Assert.Equal("AB12", settings.CertificateHash);

        // The SerializeAsString output round-trips through a parameter dictionary entry that is
        // read back by its key.
        var parameters = new Dictionary<string, string> { { "ENC", settings.SerializeAsString() } };
        Assert.Equal("AB12", CertificateEncryptionParameterReader.GetEncryptionSettings("ENC", parameters).CertificateHash);

        doc.LoadXml("<recorderconfig><webserver /></recorderconfig>");
        // Without an encryption element the reader returns null rather than default settings.
        Assert.Null(RecorderConfigEncryptionReader.ReadEncryptionSettings(doc));
    }
}
