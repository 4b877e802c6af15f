/*
 * Tests when the device-pack prerequisite page asks to show its warning, and where that warning's
 * text comes from. The first test writes two version values to the machine registry, runs the
 * page's activation check as a device-pack installer, and removes the key again. The second test
 * writes a signed resource file beside the page's assembly. It checks that an altered copy is
 * refused and that the intact copy feeds the subscriber's content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using CheckDPCPrerequisitesPage;
using Microsoft.Win32;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Installer.UI.Framework;
using Xunit;

public class CheckDPCPrerequisitesTests
{
    private const string DriversKey = @"SOFTWARE\VideoOS\DeviceDrivers";

    /// <summary>
    /// Returns what BeforeActivatePage reports for one pair of stored versions. The key is deleted
    /// in finally, with missing-key errors turned off, so no pair carries over into the next call.
    /// </summary>
    private static bool WarningShown(string versionC, string versionCL)
    {
        using (var key = Registry.LocalMachine.CreateSubKey(DriversKey))
        {
            key.SetValue("VersionC", versionC);
            key.SetValue("VersionCL", versionCL);
        }
        try
        {
            return new CheckDPCPrerequisitesPageActions().BeforeActivatePage(new Dictionary<string, string> { { "IsDPInstaller", "true" } });
        }
        finally
        {
            Registry.LocalMachine.DeleteSubKey(DriversKey, false);
        }
    }

    [Fact]
    public void DevicePackOlderThanMinimumShowsTheWarning()
    {
        Assert.True(WarningShown("10.5a", ""));
        Assert.False(WarningShown("11.3a", ""));
        Assert.False(WarningShown("", "1.0a"));           // no device pack at all: nothing to compare
        Assert.True(WarningShown("12.0a", "1.2a"));       // a legacy pack alone decides
        // Here VersionCL is set, and the warning stays off even with VersionC at 9.9a.
        Assert.False(WarningShown("9.9a", "2.0b"));
        Assert.False(new CheckDPCPrerequisitesPageActions().BeforeActivatePage(new Dictionary<string, string>()));  // no upgrade, no recorder
    }

    [Fact]
    public void WarningContentComesFromTheSignedResourceFileOnly()
    {
        string path = Path.Combine(Path.GetDirectoryName(typeof(CheckDPCPrerequisitesPageActions).Assembly.Location), "dp_resources.xml");
        var doc = new XmlDocument { PreserveWhitespace = true };
        doc.LoadXml("<Resources><Resource Name=\"VendorDPDriverListLink\">http://127.0.0.1/devices</Resource><Resource Name=\"VendorDPDownloadLink\">http://127.0.0.1/download</Resource></Resources>");
        // A fresh RSA key signs the whole document through an enveloped signature, and the public
        // key travels in KeyInfo, so the test expects a file verifiable from its own contents to
        // load.
        var signed = new SignedXml(doc) { SigningKey = RSA.Create() };
        var reference = new Reference("");
        reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
        signed.AddReference(reference);
        signed.KeyInfo.AddClause(new RSAKeyValue((RSA)signed.SigningKey));
        signed.ComputeSignature();
        doc.DocumentElement.AppendChild(doc.ImportNode(signed.GetXml(), true));
        try
        {
            // Changing a Resource after signing breaks the digest; putting the same text back
            // below makes the signature valid again.
            doc.DocumentElement.FirstChild.InnerText = "http://127.0.0.1/changed";
            doc.Save(path);
            Assert.Throws<UIFrameworkErrorException>(() => CheckDPCPrerequisitesPageActions.LoadOemResourcesFile());

            doc.DocumentElement.FirstChild.InnerText = "http://127.0.0.1/devices";
            doc.Save(path);
            // The subscriber type is looked up by name and created with nonPublic set, so a
            // non-public constructor is also accepted.
            var subscriber = (IWizardCommonPageSubscription<WarningPageContent>)Activator.CreateInstance(
                typeof(CheckDPCPrerequisitesPageActions).Assembly.GetType("CheckDPCPrerequisitesPage.CheckDPCPrerequisitesSubscriber"), true);
            string content = subscriber.GetContent().ToString();
            Assert.Contains("http://127.0.0.1/devices", content);
            Assert.Contains("http://127.0.0.1/download", content);
        }
        finally
        {
            File.Delete(path);
        }
    }
}
