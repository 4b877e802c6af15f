using System;
using Microsoft.Win32;
using VideoOS.EventServer.Util.Resources;

namespace VideoOS.EventServer.Utils
{
    /// <summary>Writes the event server's settings to its registry key.</summary>
    public interface IRegistryTools
    {
        bool WriteRegistryValue(string name, string value);
    }

    public class RegistryTools : IRegistryTools
    {
        /// <summary>Writes a string value under HKLM (32-bit view); false when the key can't be written or the value is null.</summary>
        public bool WriteRegistryValue(string name, string value)
        {
            if (value == null)
                return false;
            try
            {
                using (var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                using (var key = root.CreateSubKey(OemResources.RegistryKey))
                {
                    key.SetValue(name, value, RegistryValueKind.String);
                }
                return true;
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.Security.SecurityException || ex is System.IO.IOException)
            {
                return false;
            }
        }
    }
}
