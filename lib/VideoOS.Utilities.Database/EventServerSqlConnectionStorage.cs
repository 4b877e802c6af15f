using System;
using Microsoft.Win32;

namespace VideoOS.Utilities.Database
{
    /// <summary>
    /// The event server's connection string as older installations kept it: unprotected, in
    /// HKLM\SOFTWARE\VideoOS\Database, value EventServerConnectionString.
    /// </summary>
    public class EventServerSqlConnectionStorage : ISqlConnectionSecureStorage
    {
        private const string ValueName = "EventServerConnectionString";

        /// <summary>Throws InvalidOperationException when none is stored.</summary>
        public string RetrieveConnectionString()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SqlConnectionSecureStorage.RegistryPath.TrimEnd('\\')))
            {
                var stored = key?.GetValue(ValueName) as string;
                if (string.IsNullOrEmpty(stored))
                    throw new InvalidOperationException("No event server connection string is stored.");
                return stored;
            }
        }
    }
}
