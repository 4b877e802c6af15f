/*
 * Tests LicenseProvider.CheckLicense against a licence file in a temporary folder. Document is
 * both the loader LicenseFactory uses and the licence that loader returns, and SLC.Validator is
 * replaced to accept or record the software licence code. Dispose resets both static hooks so
 * later tests see their defaults. The cases cover no loader, missing files and unknown types, a
 * rejected code, a wrong SKU and expiry. They also cover an accepted licence whose features land
 * in GlobalData and whose file is copied for the installer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VideoOS.Common.Integration.LicenseInfo;
using VideoOS.Common.Interfaces.Licensing;
using VideoOS.Installer.Common;
using VideoOS.Installer.Logging;
using VideoOS.Licensing;
using Xunit;

namespace VideoOS.Installer.CoLicensePlugin.Tests
{
    public class LicenseProviderTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string _licence;

        public LicenseProviderTests()
        {
            Directory.CreateDirectory(_folder);
            LogManager.LogFolder = _folder;
            GlobalData.Clear();
            _licence = Path.Combine(_folder, "customer.lic");
            File.WriteAllText(_licence, "licence");
        }

        public void Dispose()
        {
            // Both hooks are static, so without this reset a later test would inherit this test's
            // loader and validator.
            LicenseFactory.Loader = null;
            SLC.Validator = null;
        }

        private class Document : ILicenseDocument, ILicenseLoader
        {
            public string ProductName => "Test Product";
            public string ProductSku => "SKU1";
            /// <summary>
            /// The code is padded and lower-case; the accepted case shows it is trimmed and
            /// upper-cased before validation.
            /// </summary>
            public string SoftwareLicenseCode => " m01-abc ";
            public bool IsLicenseExpired { get; set; }
            public IEnumerable<string> AllFeatureNames => new[] { "EvidenceLock" };
            public ILicenseDocument ImportLicenseFile(string fileName) => this;
        }

        [Fact]
        public void CheckLicenseAnswersUnlicensedWithoutTheLicenceEngine()
        {
            var provider = new LicenseProvider();

            // With no loader set, the answer is InvalidLicense, no display name is returned and
            // LICENSEPATH is not recorded.
            Assert.Equal(LicenseStatus.InvalidLicense, provider.CheckLicense(_licence, "LicenseFile", null));
            Assert.Equal(LicenseStatus.InvalidLicense, provider.CheckLicenseAndGetDisplayName(_licence, "LicenseFile", out string name, out _));
            Assert.Null(name);
            Assert.False(GlobalData.HasParameter("LICENSEPATH"));
        }

        [Fact]
        public void CheckLicenseRejectsMissingFilesAndUnknownTypes()
        {
            var provider = new LicenseProvider();

            // A missing path, an empty path and any type other than LicenseFile give
            // LicenseNotFound, while LicenseKey throws NotSupportedException instead.
            Assert.Equal(LicenseStatus.LicenseNotFound, provider.CheckLicense(Path.Combine(_folder, "none.lic"), "LicenseFile", null));
            Assert.Equal(LicenseStatus.LicenseNotFound, provider.CheckLicense(string.Empty, "LicenseFile", null));
            Assert.Equal(LicenseStatus.LicenseNotFound, provider.CheckLicense(_licence, "Other", null));
            Assert.Throws<NotSupportedException>(() => provider.CheckLicense("key", "LicenseKey", null));
        }

        [Fact]
        public void CheckLicenseRefusesTheCodeOrAnExpiredOrOtherProduct()
        {
            var document = new Document();
            LicenseFactory.Loader = document;
            var provider = new LicenseProvider();

            // With the default validator the code is rejected; a validator that throws nothing
            // lets the check go on to the SKU comparison and then to expiry.
            Assert.Equal(LicenseStatus.InvalidLicense, provider.CheckLicense(_licence, "LicenseFile", null));
            SLC.Validator = (slc, vendor, major, minor) => { };
            Assert.Equal(LicenseStatus.ProductCodeInvalid, provider.CheckLicense(_licence, "LicenseFile", "SKU2"));
            document.IsLicenseExpired = true;
            Assert.Equal(LicenseStatus.ExpiredLicense, provider.CheckLicense(_licence, "LicenseFile", "SKU1"));
        }

        [Fact]
        public void AcceptedLicenceRecordsFeaturesAndIsCopiedForTheInstaller()
        {
            LicenseFactory.Loader = new Document();
            string code = null;
            // Records the code and vendor passed to validation, so the assertion can check both.
            SLC.Validator = (slc, vendor, major, minor) => code = slc + "/" + vendor;

            var status = new LicenseProvider().CheckLicense(_licence, "LicenseFile", "SKU1");

            Assert.Equal("M01-ABC/VOS", code);
            Assert.Contains("<Feature name=\"EvidenceLock\" />", GlobalData.Parameters["LicenseInformation"]);
            // The copy lands at a fixed path under CommonApplicationData and is deleted here so it
            // does not outlive the test.
            string copy = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VideoOS", "VideoOS", "Management Server", "license.tmp");
            Assert.Equal("licence", File.ReadAllText(copy));
            File.Delete(copy);
            // The Everyone ACL is Windows-only: where it can't be set the check answers InvalidLicense.
            if (Type.GetType("Mono.Runtime") == null)
            {
                Assert.Equal(LicenseStatus.Success, status);
                Assert.Equal(copy, GlobalData.Parameters["LICENSEPATH"]);
            }
        }
    }
}
