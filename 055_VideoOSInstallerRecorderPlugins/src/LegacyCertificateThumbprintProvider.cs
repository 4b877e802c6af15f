/*
 * Derives the encryption setting that was in force before this install, for the image server and
 * for the recording server web API. Both queries share one lazily loaded copy of the recorder
 * config file. The image server reads the newer encryption node and then falls back to the older
 * certificate node. The recording server instead reads the web API port from the file and looks up
 * the certificate hash bound to that port in http.sys.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using VideoOS.Common.Integration;
using VideoOS.Installer.Interfaces.Content;
using VideoOS.Utilities.EnvironmentServices;
using VideoOS.Utilities.Windows.Http;

namespace VideoOS.Installer.RecorderPlugins
{
  public class LegacyCertificateThumbprintProvider
  {
    private readonly IFileService _configFileService;
    private readonly IOemResources _oemResources;
    /// <summary>
    /// Shared cache for both Get methods; it stays null while the config file is absent, so every
    /// call retries OpenConfiguration until the file exists.
    /// </summary>
    private XmlDocument _doc;

    public LegacyCertificateThumbprintProvider(IFileService configFileService, IOemResources oemResource)
    {
      _configFileService = configFileService;
      _oemResources = oemResource;
    }

    /// <summary>
    /// Reads the config file and returns the encryption thumbprint/settings.
    /// </summary>
    /// <returns></returns>
    public LegacyEncryption GetImageServerLegacyEncryption()
    {
      _doc = _doc ?? OpenConfiguration();

      if (_doc == null)
      {
        return LegacyEncryption.Empty;
      }

      var legacyEncryption = LegacyEncryption.Empty;
      // Try to read possible setting from new encryption node
      legacyEncryption = ConvertSettingsToThumbprint(RecorderConfigEncryptionReader.ReadEncryptionSettings(_doc));
      // Backwards compatible reading from old certificate node
      if (!legacyEncryption.HasValue)
      {
        legacyEncryption = ConvertSettingsToThumbprint(RecorderConfigEncryptionReader.ReadOldConfiguration(_doc));
      }

      return legacyEncryption;
    }

    /// <summary>
    /// Reads the certificate used by http.sys to bind the recorder web api port. This serves as the legacy setting for recorder's outbound http communication (targeting the failover, in particular).
    /// </summary>
    /// <returns></returns>
    public LegacyEncryption GetRecordingServerLegacyEncryption()
    {
      _doc = _doc ?? OpenConfiguration();

      if (_doc == null)
      {
        return LegacyEncryption.Empty;
      }

      ushort uiPort;
      try
      {
        // Any missing element along recorderconfig/webapi/port makes the chain yield null, giving
        // Empty rather than an exception.
        var port = _doc["recorderconfig"]?["webapi"]?["port"]?.InnerText;
        if (port == null)
        {
          return LegacyEncryption.Empty;
        }

        // "8080" gives 8080; "abc" throws FormatException and "70000" throws OverflowException,
        // and both are caught and return Empty.
        uiPort = Convert.ToUInt16(port, CultureInfo.InvariantCulture);
      }
      catch (FormatException)
      {
        return LegacyEncryption.Empty;
      }
      catch(OverflowException)
      {
        return LegacyEncryption.Empty;
      }

      var hashOrNull = new CertificateRegistration.Common.HttpSysSettings(WellKnownAppIds.RecorderApiService, uiPort, 1).CertificateHash;

      // A binding with no certificate hash means the port was served without TLS, hence
      // Unencrypted rather than Empty.
      if (hashOrNull == null || hashOrNull.Length == 0)
      {
        return LegacyEncryption.Unencrypted;
      }

      return LegacyEncryption.Encrypted(AsString(hashOrNull));

    }

    private static string AsString(byte[] input)
    {
      if (input == null)
      {
        throw new ArgumentNullException(nameof(input));
      }

      // Each byte becomes two uppercase hex digits with no separator, e.g. {0x0A, 0xFF} gives
      // "0AFF".
      return string.Join("", input.Select(b => b.ToString("X2", CultureInfo.InvariantCulture)));
    }

    private XmlDocument OpenConfiguration()
    {
      // A missing file returns null instead of throwing; a malformed file still makes
      // XmlDocument.Load throw.
      if (!_configFileService.Exists(_oemResources.Recorder.ConfigFilePath))
      {
        return null;
      }
      var doc = new XmlDocument();
      using (var stream = _configFileService.Open(_oemResources.Recorder.ConfigFilePath, FileMode.Open, FileAccess.Read))
      {
        doc.Load(stream);
      }

      return doc;
    }

    /// <summary>
    /// null gives Empty; disabled gives Unencrypted whatever the hash; enabled with an empty hash
    /// gives Empty; otherwise Encrypted with the hash.
    /// </summary>
    private static LegacyEncryption ConvertSettingsToThumbprint(CertificateEncryptionSettings settings)
    {
      if (settings == null)
      {
        return LegacyEncryption.Empty;
      }

      if (!settings.EncryptionEnabled)
      {
        return LegacyEncryption.Unencrypted;
      }

      if (string.IsNullOrEmpty(settings.CertificateHash))
      {
        return LegacyEncryption.Empty;
      }

      return LegacyEncryption.Encrypted(settings.CertificateHash);
    }
  }
}
