/*
 * Forwards registry reads and writes to Microsoft.Win32.Registry behind IRegistryService. GetValue
 * and SetValue take the full key path, and its root name picks the hive.
 */
using Microsoft.Win32;

namespace VideoOS.Common.EnvironmentServices
{
    /// <summary>The Windows registry behind an interface; key names are full paths such as HKEY_LOCAL_MACHINE\Software\...</summary>
    public interface IRegistryService
    {
        RegistryKey LocalMachine { get; }
        object GetValue(string keyName, string valueName, object defaultValue);
        void SetValue(string keyName, string valueName, object value, RegistryValueKind valueKind);
    }

    public class RegistryService : IRegistryService
    {
        public RegistryKey LocalMachine => Registry.LocalMachine;
        /// <summary>
        /// Registry.GetValue returns null when the key is missing, and returns defaultValue when
        /// only the value is missing.
        /// </summary>
        public object GetValue(string keyName, string valueName, object defaultValue) => Registry.GetValue(keyName, valueName, defaultValue);
        public void SetValue(string keyName, string valueName, object value, RegistryValueKind valueKind) => Registry.SetValue(keyName, valueName, value, valueKind);
    }
}
