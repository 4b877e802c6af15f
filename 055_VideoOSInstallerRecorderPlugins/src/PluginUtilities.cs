using System;
using Microsoft.Win32;
using VideoOS.Installer.Common;

namespace VideoOS.Installer.RecorderPlugins
{
  /// <summary>
  /// What the recorder pages and tasks ask about this installation: the track the user chose and what is already
  /// installed, read from the installer data and from HKLM.
  /// </summary>
  public interface IPluginUtilities
  {
    bool IsTypical { get; }

    bool IsCustom { get; }

    bool FailoverInstallation { get; }

    string LookupRegistryKey { get; }

    string LookupUser { get; }

    string GetValueFromRegistry(string keyName, string parameter);

    void DeleteValueFromRegistry(string keyName, string parameter);

    bool IsRecorderInstalledInHWMM();

    PluginUtilities.CalbeviaServerTypes InstalledCalbeviaServices();
  }

  public class PluginUtilities : IPluginUtilities
  {
    public const string RecorderRegistryKey = @"SOFTWARE\VideoOS\Recorder\Installation";
    public const string FailoverRegistryKey = @"SOFTWARE\VideoOS\FailoverServer\Installation";

    [Flags]
    public enum CalbeviaServerTypes
    {
      None = 0,
      RecordingServer = 1,
      Failover = 2
    }

    public static PluginUtilities Instance { get; } = new PluginUtilities();

    /// <summary>The installation mode the user chose (INSTALLATION_MODE) is Typical.</summary>
    public bool IsTypical => InstallationModeIs("Typical");

    /// <summary>The installation mode the user chose (INSTALLATION_MODE) is Custom.</summary>
    public bool IsCustom => InstallationModeIs("Custom");

    /// <summary>The chosen track (TRECK_ID) is the failover server's.</summary>
    public bool FailoverInstallation =>
      GlobalData.TryGetValue("TRECK_ID", out string track) && string.Equals(track, "failover", StringComparison.OrdinalIgnoreCase);

    /// <summary>The installation key of the server type being installed.</summary>
    public string LookupRegistryKey => FailoverInstallation ? FailoverRegistryKey : RecorderRegistryKey;

    /// <summary>The value of that key that holds the service account (RECSERVICEACCOUNT).</summary>
    public string LookupUser => "ServiceAccount";

    /// <summary>
    /// The value from HKLM, 64-bit view first, then the 32-bit view when that gives nothing; empty when neither has it.
    /// </summary>
    public string GetValueFromRegistry(string keyName, string parameter)
    {
      string value = RegistryHelper.GetRegistryValue(keyName, parameter, RegistryView.Registry64);
      if (string.IsNullOrEmpty(value))
      {
        value = RegistryHelper.GetRegistryValue(keyName, parameter, RegistryView.Registry32);
      }
      return value ?? string.Empty;
    }

    public void DeleteValueFromRegistry(string keyName, string parameter)
    {
      RegistryHelper.DeleteRegistryValue(keyName, parameter, RegistryView.Registry64);
      RegistryHelper.DeleteRegistryValue(keyName, parameter, RegistryView.Registry32);
    }

    /// <summary>
    /// A recorder installed in hardware manufacturer mode has its installation key but no recorder name (the install
    /// task removes the name in that mode).
    /// </summary>
    public bool IsRecorderInstalledInHWMM()
    {
      return KeyExists(RecorderRegistryKey) && string.IsNullOrEmpty(GetValueFromRegistry(RecorderRegistryKey, "RecorderName"));
    }

    /// <summary>
    /// A recording server is installed when its key holds a recorder name; a failover server when its key holds the
    /// failover id.
    /// </summary>
    public CalbeviaServerTypes InstalledCalbeviaServices()
    {
      var types = CalbeviaServerTypes.None;
      if (!string.IsNullOrEmpty(GetValueFromRegistry(RecorderRegistryKey, "RecorderName")))
        types |= CalbeviaServerTypes.RecordingServer;
      if (!string.IsNullOrEmpty(GetValueFromRegistry(FailoverRegistryKey, "FailoverIDOnMachine")))
        types |= CalbeviaServerTypes.Failover;
      return types;
    }

    private static bool InstallationModeIs(string mode)
    {
      return GlobalData.TryGetValue("INSTALLATION_MODE", out string value) && string.Equals(value, mode, StringComparison.OrdinalIgnoreCase);
    }

    private static bool KeyExists(string keyName)
    {
      foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
      {
        using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
        using (var key = baseKey.OpenSubKey(keyName))
        {
          if (key != null)
            return true;
        }
      }
      return false;
    }
  }
}
