/*
 * Tests small utility types: the NullCheck extension, SecretHandler over a file-backed secret
 * provider, and OemResourcePackage signature checks and resource lookup. The secret test writes a
 * secret and has it user-encrypted. It then checks that the temporary file is gone, the permanent
 * file does not hold the plain text, and reading gives the secret back. The OEM test signs an XML
 * document with a fresh RSA key in an enveloped signature, then changes it after signing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using VideoOS.Utilities.Cryptography;
using VideoOS.Utilities.OemResource;
using VideoOS.Utilities.Validation;
using Xunit;

namespace VideoOS.Utilities.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void NullCheck_ReturnsValueAndRefusesNull()
        {
            Assert.Equal("x", "x".NullCheck("value"));
            // The exception's ParamName is the name passed to NullCheck.
            var e = Assert.Throws<ArgumentNullException>(() => ((object)null).NullCheck("installParameters"));
            Assert.Equal("installParameters", e.ParamName);
        }

        [Fact]
        public void SecretHandler_ProtectsTheHandedOverSecretAndReadsItBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // The provider takes a folder and the names of a temporary and a permanent secret file
            // inside it.
            var provider = new FileSecretProvider(folder, "idp.tmp", "idp.sec");
            using (var handler = new SecretHandler(provider))
            {
                handler.WriteSecret(System.Text.Encoding.UTF8.GetBytes("s3cret"), null);
                handler.EnsureUserEncryptedSecret();

                Assert.False(File.Exists(Path.Combine(folder, "idp.tmp")));
                Assert.NotEqual("s3cret", File.ReadAllText(Path.Combine(folder, "idp.sec")));
                Assert.Equal("s3cret", new string(handler.ReadSecret()));
            }
            provider.DeletePermSecret();
            // After the permanent secret is deleted, a new handler cannot read one and throws
            // SecretException.
            Assert.Throws<SecretException>(() => new SecretHandler(provider).ReadSecret());
        }

        [Fact]
        public void OemResourcePackage_AcceptsSignedFileAndRefusesChangedOrUnsignedOne()
        {
            var document = new XmlDocument { PreserveWhitespace = true };
            document.LoadXml("<OemResources><Resource Name=\"CompanyName\">Acme</Resource><Resource Name=\"Port\" Type=\"Int\">80</Resource></OemResources>");
            // A document without a signature fails validation.
            Assert.False(new OemResourcePackage(document).ValidateSignature());

            using (var key = RSA.Create())
            {
                var signedXml = new SignedXml(document) { SigningKey = key };
                // An empty reference URI covers the whole document, and the enveloped transform
                // leaves out the Signature element that is appended to the root.
                var reference = new Reference("");
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                signedXml.AddReference(reference);
                // The RSA public key is embedded in the signature's KeyInfo.
                signedXml.KeyInfo.AddClause(new RSAKeyValue(key));
                signedXml.ComputeSignature();
                document.DocumentElement.AppendChild(document.ImportNode(signedXml.GetXml(), true));
            }

            var package = new OemResourcePackage(document);
            Assert.True(package.ValidateSignature());
            // Lookup ignores case, so "companyname" finds CompanyName. Type="Int" turns "80" into
            // the number 80, and an unknown name gives null.
            Assert.Equal("Acme", package.GetResourceItem("companyname").ResourceValueAsObject);
            Assert.Equal(80, package.GetResourceItem("Port").ResourceValueAsObject);
            Assert.Null(package.GetResourceItem("Missing"));

            // Changing the first resource's text after signing makes validation fail.
            document.DocumentElement.FirstChild.InnerText = "Other";
            Assert.False(new OemResourcePackage(document).ValidateSignature());
        }
    }
}
