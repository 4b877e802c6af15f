/*
 * Describes a user entry with its account identity, user name, SecureString password, role, user
 * type and display name, and redeclares Equals and GetHashCode so implementations define equality.
 */
using System;
using System.Security;

using VideoOS.Management.Common;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    //Identity for users to be added
    public interface IAddedUsersHelper : IDisposable
    {
        Identity Identity { get; set; }

        string UserName { get; set; }

        SecureString Password { get; set; }

        string RoleName { get; set; }

        UserPageViewModel.UserType UserType { get; set;}

        string UserTypeDisplayName { get; set; }

        bool Equals(Object addedUsersHelper);

        int GetHashCode();
    }
}
