/*
 * Reads, writes and deletes one string value under a key in HKEY_LOCAL_MACHINE, in the registry
 * view the caller picks. Each method opens the base key, opens the subkey, acts only if the subkey
 * exists and then closes it. No method creates a key.
 */
using Microsoft.Win32;

namespace VideoOS.Installer.RecorderPlugins
{
  public static class RegistryHelper
  {
    public static string GetRegistryValue(string keyName, string parameter, RegistryView regView)
    {
      var ret = "";
      using (var basekey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, regView))
      {
        var key = basekey.OpenSubKey(keyName);
        if (key != null)
        {
          // A missing key returns "", but a missing value returns null, and a non-string value
          // such as a DWORD makes the cast throw InvalidCastException.
          ret = (string) key.GetValue(parameter);
          key.Close();
        }
      }
      return ret;
    }

    public static void SetRegistryValue(string keyName, string parameter, string regValue, RegistryView regView)
    {
      using (var basekey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, regView))
      {
        // Opened writable; if the key is missing nothing is written and no error is raised.
        var key = basekey.OpenSubKey(keyName, true);
        if (key != null)
        {
          key.SetValue(parameter, regValue);
          key.Close();
        }
      }
    }

    public static void DeleteRegistryValue(string keyName, string parameter, RegistryView regView)
    {
      using (var basekey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, regView))
      {
        var key = basekey.OpenSubKey(keyName, true);
        if (key != null)
        {
          // false suppresses the exception when the value does not exist.
          key.DeleteValue(parameter, false);
          key.Close();
        }
      }
    }
  }
}
