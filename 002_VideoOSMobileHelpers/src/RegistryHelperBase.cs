using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.Windows.Forms;

namespace VideoOS.Mobile.Helpers
{
    /// <summary>
    /// part of library is meant to work on Windows.
    /// In our world that is the 32bit dumb part and still the part we want to focus on.
    /// </summary>
    public class RegistryHelperBase : IRegistryHelper, IDisposable
    {
        /// <summary>
        /// Check if value from Registry is matching user value.
        /// 
        /// there is a chance that customer is using older/custom solution.
        /// we should not change it.
        /// for the few up to date solutions we should check if it's ok to take the value
        /// </summary>
        /// <param name="data">Type of T</param>
        /// <returns>true if provided value is allow to update registry value</returns>
        [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Justification to be done")]
        public delegate bool CheckValue<in T>(T data);

        /// <summary>
        /// Provide Setting handling with either manually or by code
        /// </summary>
        public string SubKeyName { get; set; }

        /// <summary>
        /// Provide ModifyRegistry handling with current Provided context
        /// </summary>
        private ModifyRegistry _registry;
        /// <summary>
        /// provide registry handling with current UserContext either NT SERVICE\\VideoOSServerService or network access by default
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ModifyRegistry Registry
        {
            get
            {
                // Created lazily, so SubKeyName must be set before first use; later changes to
                // SubKeyName do not affect this cached instance.
                if (_registry == null)
                {
                    // Always the 32-bit registry view, so on 64-bit Windows the keys live under
                    // the redirected WOW6432Node path.
                    _registry = new ModifyRegistry(RegistryHive.LocalMachine, RegistryView.Registry32, SubKeyName);
                }

                return _registry;
            }
        }

        /// <summary>
        /// Dispose current ModifyRegistry/Registry context
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Used by "dispose"
        /// </summary>
		protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _registry?.Dispose();
            }
        }

        /// <summary>
        /// redirect call. helps to debug, or examine calls from other part
        /// </summary>
		[ExcludeFromCodeCoverage]
		public string Read(string name)
        {
            return Registry.Read(name);
        }

        /// <summary>
        /// setting registry entries. values will be added later by executable based on executing account (NT SERVICE\\VideoOSServerService or network access)
        /// </summary>
        /// <param name="entryName">Name of entry for registry setting this value should be unique</param>
        /// <param name="entryValue"> This value can be anything that can be handled by registry, this will be the entry value.</param>
        /// <returns>if the value is set or not</returns>
        [ExcludeFromCodeCoverage]
        public bool Write(string entryName, object entryValue)
        {
            return Registry.Write(entryName, entryValue);
        }

        /// <summary>
        /// Remove registry value
        /// </summary>
        /// <param name="key">registry name</param>
        [ExcludeFromCodeCoverage]
        public bool DeleteKey(string key)
        {
            return Registry.DeleteKey(key);
        }

        /// <summary>
        /// remove registry with all possible children it may contain
        /// </summary>
        /// <param name="key">registry name</param>
        [ExcludeFromCodeCoverage]
        public bool DeleteSubKeyTree(string key)
        {
            return Registry.DeleteSubKeyTree(key);
        }
        [ExcludeFromCodeCoverage]
        public bool SetAccountRights(string userName)
        {
            return Registry.SetAccountRight(userName, RegistryRights.FullControl);
        }

        /// <summary>
        /// retrieves value from any place in registry
        /// </summary>
        /// <param name="hive">where in registry we should look for</param>
        /// <param name="subKey">key in registry</param>
        /// <param name="regView">by default it should set to don't mind.</param>
        [ExcludeFromCodeCoverage]
        public ModifyRegistry GetExplicitRegistryEntry(RegistryHive hive, string subKey, RegistryView regView = RegistryView.Default)
        {
            // The caller owns the returned ModifyRegistry and must dispose it; this class does not
            // track it.
            return new ModifyRegistry(hive, regView, subKey);
        }

        /// <summary>
        /// retrieves absolute value from localmachine in view
        /// </summary>
        /// <param name="subKey">absolute key</param>
        [ExcludeFromCodeCoverage]
        public ModifyRegistry GetExplicitRegistryEntry(string subKey)
        {
            return new ModifyRegistry(RegistryHive.LocalMachine, RegistryView.Registry32, subKey);
        }

        /// <summary>
        /// retrieves relative path from the default product key
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ModifyRegistry GetRelativeRegistryEntry(string relativeSubKey)
        {
            relativeSubKey = relativeSubKey ?? throw new ArgumentNullException(nameof(relativeSubKey));
            // The caller owns the returned instance. With SubKeyName "SOFTWARE\X", both "Y" and
            // "\Y" give "SOFTWARE\X\Y".
            return new ModifyRegistry(RegistryHive.LocalMachine, RegistryView.Registry32, MakeRelativePath(relativeSubKey));
        }

        /// <summary>
        /// Bridge to set the default text in a control.
        /// </summary>
        /// <param name="value">default value</param>
        /// <param name="entryName">registry entry name</param>
        public string InitValue(string value, string entryName)
        {
            var retVal = value;
            try
            {
                // Empty or missing registry values keep the default passed in; only a non-empty
                // stored value replaces it.
                var read = Registry.Read(entryName);
                if (!string.IsNullOrEmpty(read))
                    retVal = read;
            }
            catch (Exception)
            {
                //In case of failure the UI will be initialized with empty value
            }

            return retVal;
        }

        /// <summary>
        /// Bridge to init textbox with value
        /// </summary>
        public string InitTextBox(TextBox textBox, string entryName)
        {
            // Whitespace-only values leave the text box unchanged, but the raw value is still
            // returned.
            var val = Registry.Read(entryName);
            if (!string.IsNullOrWhiteSpace(val) && textBox != null)
            {
                textBox.Text = val;
            }
            return val;
        }

        /// <summary>
        /// Check current registry value with the given checker
        /// </summary>
        /// <returns>in the case of setting new value or</returns>
        public bool HasValue<T>(string entryName, CheckValue<T> checker)
        {
            var retVal = false;
            try
            {
                // A null checker is caught below and reported as false, the same as a failed
                // check.
                checker = checker ?? throw new ArgumentNullException(nameof(checker));
                // A missing value reaches the checker as default(T), e.g. null for string or 0 for
                // int.
                var fromFile = Registry.ReadT<T>(entryName);
                retVal = checker(fromFile);
            }
            catch (Exception)
            {
            }
            return retVal;
        }

        /// <summary>
        /// Currently known ID's that are not valid and an older version of SCS has created
        /// </summary>
        public static readonly IEnumerable<Guid> ClonnedServerIdsByHusky = new List<Guid>()
        {
            new Guid("904292d0-5809-417e-8aa2-f9d20ead518c"),
            new Guid("806A069D-D7CC-45EC-8932-1EA951B33D2E")
        }; 

        /// <summary>
        /// Fetch or create current instance id
        /// <param name="name">name of registry entry</param>
        /// <param name="initialValue">predicted initial value in case there is no previous occurrence</param>
        /// <returns>returns Service instance value, normally used by Mobile/EvidenceLock</returns>
        /// </summary>
        public Guid InitServerId(string name, Guid initialValue)
        {
            var val = initialValue;
            var s = Read(name);

            try
            {
                // An unreadable or missing value leaves initialValue, which may itself be replaced
                // below.
                val = new Guid(s);
            }
            catch (Exception)
            {
            }

            //mobile and Evidenece lock pcking up wrong id's as being valid ID's for other servers. this is only to make sure.
            if (val == Guid.Empty || ClonnedServerIdsByHusky.Contains(val))
            {
                val = Guid.NewGuid();
            }

            // Written back every time, so the ID in use is stored even when it was only just made.
            // A failed write is ignored.
            Write(name, val);

            return val;
        }

        internal string MakeRelativePath(string relativeSubKey)
        {
            // Adds exactly one separator unless the relative path already starts with a backslash.
            return SubKeyName + (relativeSubKey.StartsWith("\\", StringComparison.Ordinal) ? relativeSubKey : "\\" + relativeSubKey);
        }

        /// <summary>
        /// Convert value if something needs to be converted.
        /// </summary>
        /// <param name="value">entry value</param>
        public delegate string Convertor(string value);
    }
}
