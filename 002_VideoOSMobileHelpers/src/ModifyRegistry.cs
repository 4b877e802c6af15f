/*
 * Wraps one registry hive and view, opened once as a base key, plus a fixed sub-key path that each
 * operation reopens relative to that base. Each read, write, delete or listing opens the sub-key
 * afresh in a using block, so only the base key stays open until Dispose. Value names are
 * upper-cased with the invariant culture first, so callers reach the same value in any case.
 * Failures are swallowed: reads give default or null and the other methods return false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace VideoOS.Mobile.Helpers
{
	/// <summary>
	/// ModifyRegistry: 
	/// </summary>
	public class ModifyRegistry : IDisposable
	{
		private readonly RegistryKey _baseRegistryKey;
		private readonly string _subKeyPath;

		[ExcludeFromCodeCoverage]
		public ModifyRegistry(RegistryHive baseRegistryHive, RegistryView baseRegistryView, string subKeyPath)
		{
			_baseRegistryKey = RegistryKey.OpenBaseKey(baseRegistryHive, baseRegistryView);
			_subKeyPath = subKeyPath;
		}

		[ExcludeFromCodeCoverage]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		[ExcludeFromCodeCoverage]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _baseRegistryKey.Close();
            }
        }

		[ExcludeFromCodeCoverage]
		public string Read(string keyName)
		{
			return ReadT<string>(keyName);
		}

		/// <summary>
		/// Alias for 'Read'
		/// </summary>
		public T ReadT<T>(string keyName)
		{

			try
			{
				// A null name throws here but lands in the catch below, so ReadT returns
				// default(T) instead of propagating; the other methods handle null the same way.
				keyName = keyName?.ToUpper(CultureInfo.InvariantCulture) ?? throw new ArgumentNullException(nameof(keyName));

				using (var rk = _baseRegistryKey.OpenSubKey(_subKeyPath))
				{
					// A missing sub-key leaves rk null and a stored value of another type fails
					// the cast; both end in the catch, giving default(T), e.g. null for string or
					// 0 for int.
					return (T)rk.GetValue(keyName.ToUpper(CultureInfo.InvariantCulture));
				}
			}
			catch (Exception)
			{
			}
			return default(T);
		}

		public bool Write(string keyName, object value)
		{
			try
			{
				keyName = keyName?.ToUpper(CultureInfo.InvariantCulture) ?? throw new ArgumentNullException(nameof(keyName));

				// CreateSubKey opens the path writable and creates missing keys, so Write succeeds
				// where Read on the same path would return default.
				using (var rk = _baseRegistryKey.CreateSubKey(_subKeyPath, true))
				{
					rk.SetValue(keyName, value);
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool DeleteKey(string keyName)
		{
			try
			{
				keyName = keyName?.ToUpper(CultureInfo.InvariantCulture) ?? throw new ArgumentNullException(nameof(keyName));

				// Opened writable because deletion needs write access; a missing path or name
				// throws into the catch and yields false.
				using (var rk = _baseRegistryKey.OpenSubKey(_subKeyPath, true))
				{
						rk.DeleteValue(keyName);
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool DeleteSubKeyTree(string keyName)
		{
			try
			{
				keyName = keyName?.ToUpper(CultureInfo.InvariantCulture) ?? throw new ArgumentNullException(nameof(keyName));

				using (var rk = _baseRegistryKey.OpenSubKey(_subKeyPath, true))
				{
					rk.DeleteSubKeyTree(keyName);
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public string[] GetSubKeyNames()
		{
			try
			{
				using (var rk = _baseRegistryKey.OpenSubKey(_subKeyPath))
				{
					// A missing sub-key path gives null, as any failure does, not an empty array.
					if (rk == null) return null;
					return rk.GetSubKeyNames();
				}
			}
			catch (Exception)
			{
			}

			return null;
		}

		public bool SetAccountRight(WellKnownSidType sId, RegistryRights rights = RegistryRights.FullControl,
			InheritanceFlags inheritanceFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
			PropagationFlags propagationFlags = PropagationFlags.None,
			AccessControlType accessControl = AccessControlType.Allow)
		{
			var success = false;
			try
			{
				// The SID is translated to an account name because the rule is built from a name
				// string.
				var sid = new SecurityIdentifier(sId, null);
				var targetSid = sid.Translate(typeof(NTAccount)) as NTAccount;
				var userName = targetSid.ToString();

				var rule = new RegistryAccessRule(userName, rights, inheritanceFlags, propagationFlags, accessControl);

				using (var rk = _baseRegistryKey.CreateSubKey(_subKeyPath))
				{
					// The current ACL is read, the rule merged in and the whole ACL written back,
					// so existing entries stay.
					var ac = rk.GetAccessControl();

					ac.AddAccessRule(rule);
					rk.SetAccessControl(ac);
				}

				success = true;
			}
			catch (Exception)
			{
			}

			return success;
		}
        /// <summary>
        /// Same as the SID overload but with a caller-supplied account name; any exception building
        /// or applying the rule returns false.
        /// </summary>
        public bool SetAccountRight(string userName, RegistryRights rights = RegistryRights.FullControl,
            InheritanceFlags inheritanceFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
            PropagationFlags propagationFlags = PropagationFlags.None,
            AccessControlType accessControl = AccessControlType.Allow)
        {
            var success = false;
            try
            {
                var rule = new RegistryAccessRule(userName, rights, inheritanceFlags, propagationFlags, accessControl);

                using (var rk = _baseRegistryKey.CreateSubKey(_subKeyPath))
                {
                    var ac = rk.GetAccessControl();

                    ac.AddAccessRule(rule);
                    rk.SetAccessControl(ac);
                }

                success = true;
            }
            catch (Exception)
            {
            }

            return success;
        }
	}
}
