/*
 * Holds one added user's name, role, type, display name, password and identity. Dispose releases
 * the password once. Two helpers count as the same user when their names match case-insensitively
 * under the current culture and their user types are equal.
 */
using System;
using System.Security;
using System.Globalization;
using VideoOS.Management.Common;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    // should be 1 helper per added user
    public class AddedUsersHelper : IAddedUsersHelper, IDisposable
    {
        private bool _disposed;

        public string UserName { get; set; }
        public string RoleName { get; set; }
        public string UserTypeDisplayName { get; set; }
        public SecureString Password { get; set; }
        public Identity Identity { get; set; }
        public UserPageViewModel.UserType UserType { get; set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The _disposed flag makes a repeat Dispose leave Password alone, and nulling it
                // keeps later readers off the disposed SecureString.
                if (!_disposed && Password != null)
                {
                    Password.Dispose();
                    Password = null;
                }
                _disposed = true;
            }
        }

        public override bool Equals(object obj)
        {
            AddedUsersHelper instance = obj as AddedUsersHelper;
            if (instance == null)
            {
                return false;
            }
            // Example: "admin" and "ADMIN" as basic users are equal, but "admin" as a basic user
            // and "admin" as a Windows user are not.
            return UserName.ToUpper(CultureInfo.CurrentCulture).Equals(instance.UserName.ToUpper(CultureInfo.CurrentCulture)) ? UserType.Equals(instance.UserType) : false;
        }

        public override int GetHashCode()
        {
            return UserName.ToUpper(CultureInfo.CurrentCulture).GetHashCode() ^ UserType.GetHashCode();
        }
    }
}
