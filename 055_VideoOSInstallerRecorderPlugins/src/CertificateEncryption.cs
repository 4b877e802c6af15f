/*
 * Reads and stores the encryption choice for the image server channel. That choice is a flag and a
 * certificate hash held in CertificateEncryptionSettings. The settings come from three places: the
 * newer encryption node of a recorder config XML document, the older certificate node of that
 * document (which names a certificate store search), or an installer parameter that holds the
 * settings as serialized XML. The serializer round-trips settings through UTF-16 text so that a
 * serialized value can be stored as a parameter and read back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.Xml.XPath;
using VideoOS.Common.Integration;
using VideoOS.Utilities.Formatting;
using VideoOS.Mobile.Helpers.Certificates;

namespace VideoOS.Installer.RecorderPlugins
{
  public class CertificateEncryptionSettings
  {
    /// <summary>
    /// Defaults apply both to new objects and to XmlSerializer output when an element is missing,
    /// so absent XML yields enabled with an empty hash.
    /// </summary>
    public bool EncryptionEnabled { get; set; } = true;

    public string CertificateHash { get; set; } = string.Empty;
  }

  public static class CertificateEncryptionSettingsSerializer
  {
    /// <summary>
    /// Built once and reused by both methods, since XmlSerializer construction for a type is costly
    /// and the instance serves repeated Serialize/Deserialize calls.
    /// </summary>
    private static XmlSerializer Serializer { get; } = new XmlSerializer(typeof(CertificateEncryptionSettings));

    public static string SerializeAsString(this CertificateEncryptionSettings value)
    {
      if (value == null)
      {
        throw new ArgumentNullException(nameof(value));
      }

      // StringWriter reports UTF-16, so the XML declaration written names utf-16; Deserialize
      // matches this by encoding the text with Encoding.Unicode.
      using (var stringWriter = new StringWriter(CultureInfo.InvariantCulture))
      {
        Serializer.Serialize(stringWriter, value);
        return stringWriter.ToString();
      }
    }

    public static CertificateEncryptionSettings Deserialize(string value)
    {
      if (value == null)
      {
        throw new ArgumentNullException(nameof(value));
      }

      // The string is turned into UTF-16 bytes and read as a stream; malformed or foreign XML
      // makes XmlSerializer throw InvalidOperationException.
      using (var stringReader = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(value)))
      {
        return (CertificateEncryptionSettings) Serializer.Deserialize(stringReader);
      }
    }
  }

  public static class RecorderConfigEncryptionReader
  {
    /// <summary>
    /// Read the certificate parameters of the old recorder.config file and convert it to the new data structure.
    /// </summary>
    /// <param name="doc">The recorder.config document.</param>
    public static CertificateEncryptionSettings ReadOldConfiguration(IXPathNavigable doc)
    {
      if (doc == null)
      {
        throw new ArgumentNullException(nameof(doc));
      }

      var certificateNode = doc.CreateNavigator().SelectSingleNode("/recorderconfig/webserver/certificate");

      if (certificateNode == null)
      {
        // With no old certificate node the result is enabled with no hash, not null, so callers
        // cannot tell this case from an enabled node whose search found nothing.
        return new CertificateEncryptionSettings {EncryptionEnabled = true, CertificateHash = string.Empty};
      }

      // All four attributes must be present. bool.Parse accepts "true"/"false" in any case and
      // throws FormatException otherwise. Both Enum.Parse calls ignore case, so "findbythumbprint"
      // parses to X509FindType.FindByThumbprint.
      var enabled = bool.Parse(certificateNode.SelectSingleNode("@enabled").Value);

      var findTypeString = certificateNode.SelectSingleNode("@findType").Value;
      var findType = (X509FindType) Enum.Parse(typeof(X509FindType), findTypeString, true);

      var findValue = certificateNode.SelectSingleNode("@findValue").Value;

      var storeLocationString = certificateNode.SelectSingleNode("@storeLocation").Value;
      var storeLocation = (StoreLocation) Enum.Parse(typeof(StoreLocation), storeLocationString, true);

      // A search that matches no usable certificate gives null, which becomes an empty hash while
      // keeping the enabled flag as read.
      var certificate = FindCertificateFromOldSearchCriteria(storeLocation, findType, findValue);

      return new CertificateEncryptionSettings
      {
        EncryptionEnabled = enabled,
        CertificateHash = certificate == null ? string.Empty : certificate.CertificateHash.AsString()
      };
    }

    private static CertificateData FindCertificateFromOldSearchCriteria(StoreLocation storeLocation, X509FindType findType, string findValue)
    {
      // Only the Personal (My) store is searched; OpenExistingOnly makes Open throw instead of
      // creating a store that is not there.
      using (var store = new X509Store(StoreName.My, storeLocation))
      {
        store.Open(OpenFlags.OpenExistingOnly);

        // Find is called with validOnly false, so chain validity is not checked here. Matches pass
        // through FilterServerValidCertificates, and the one with the latest NotBefore is
        // returned.
        return store.Certificates.Find(findType, findValue, false)
          .Cast<X509Certificate2>()
          .Select(i => new CertificateData(i))
          .FilterServerValidCertificates()
          .OrderByDescending(c => c.NotBefore)
          .FirstOrDefault();
      }
    }

    public static CertificateEncryptionSettings ReadEncryptionSettings(IXPathNavigable doc)
    {
      if (doc == null)
      {
        throw new ArgumentNullException(nameof(doc));
      }

      var navigator = doc.CreateNavigator().SelectSingleNode("/recorderconfig/webserver/encryption");

      if (navigator == null)
      {
        // Null, not defaults, signals that the newer node is absent, which callers use to fall
        // back to ReadOldConfiguration.
        return null;
      }

      var enabled = bool.Parse(navigator.SelectSingleNode("@enabled").Value);

      var certificateHash = navigator.SelectSingleNode("@certificateHash").Value;

      return new CertificateEncryptionSettings
      {
        EncryptionEnabled = enabled,
        CertificateHash = certificateHash
      };
    }
  }

  public static class CertificateEncryptionParameterReader
  {
    public static CertificateEncryptionSettings GetEncryptionSettings(string encryptionSettingParameterName, Dictionary<string, string> parameters)
    {
      if (parameters == null)
      {
        throw new ArgumentNullException(nameof(parameters));
      }

      CertificateEncryptionSettings certificateEncryptionSettings = null;
      // A missing key, a null value or an empty value all give null; only a non-empty value is
      // deserialized, and it throws if it is not valid XML.
      if (parameters.TryGetValue(encryptionSettingParameterName, out string parameterValue))
      {
        if (!string.IsNullOrEmpty(parameterValue))
        {
          certificateEncryptionSettings = CertificateEncryptionSettingsSerializer.Deserialize(parameterValue);
        }
      }

      return certificateEncryptionSettings;
    }
  }
}
