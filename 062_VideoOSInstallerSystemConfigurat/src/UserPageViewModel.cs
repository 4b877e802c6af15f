using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;
using System.Security.Principal;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.Management.Common;
using VideoOS.UI.Common.WPF.Utils.MvvmHelpers;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// View model of the add-users page: the roles the server has, and the users chosen to be
    /// created (basic users) or added (Windows users) to a role when the page continues.
    /// </summary>
    public class UserPageViewModel : ViewModelBase, IDisposable
    {
        public enum UserType
        {
            WindowsUser,
            BasicUser,
        }

        private string _errorMessage = string.Empty;

        public ObservableCollection<string> Roles { get; } = new ObservableCollection<string>();

        public ObservableCollection<IAddedUsersHelper> AddedUsers { get; } = new ObservableCollection<IAddedUsersHelper>();

        public string Header { get; private set; }

        public string HeaderInfo { get; private set; }

        public string ErrorMessage
        {
            get => _errorMessage;
            private set => SetProperty(ref _errorMessage, value);
        }

        public void LoadResources()
        {
            Header = Resources.UserPageHeader;
            HeaderInfo = Resources.UserPageHeaderInfo;
            OnPropertyChanged(nameof(Header));
            OnPropertyChanged(nameof(HeaderInfo));
        }

        public void LoadRoles(IEnumerable<string> roles)
        {
            Roles.Clear();
            foreach (string role in roles)
            {
                Roles.Add(role);
            }
        }

        /// <summary>
        /// Adds a user to the list; false, with ErrorMessage set, when a basic user's passwords
        /// differ, a Windows user's name resolves to no account, or the same user of the same type
        /// is already in the list. A Windows user without a picked identity gets the one its name
        /// resolves to.
        /// </summary>
        public bool AddUser(UserType userType, string userName, SecureString password, SecureString repeatPassword, string roleName, Identity identity)
        {
            if (userType == UserType.BasicUser && password.ConvertToUnsecureString() != repeatPassword.ConvertToUnsecureString())
            {
                ErrorMessage = Resources.UserPagePasswordDoNotMatch;
                return false;
            }
            if (userType == UserType.WindowsUser)
            {
                identity = identity ?? ResolveIdentity(userName);
                if (identity == null)
                {
                    ErrorMessage = Resources.UserPageInvalidIdentity;
                    return false;
                }
            }

            var user = new AddedUsersHelper
            {
                UserType = userType,
                UserName = userName,
                Password = password,
                RoleName = roleName,
                Identity = identity,
                UserTypeDisplayName = userType == UserType.BasicUser ? Resources.UserPageUserTypeBasic : Resources.UserPageUserTypeWindows,
            };
            if (AddedUsers.Contains(user))
            {
                ErrorMessage = Resources.UserPageUserAlreadyAdded;
                return false;
            }

            AddedUsers.Add(user);
            ErrorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// The Windows account a name stands for (its name and SID), or null when it names none.
        /// </summary>
        private static Identity ResolveIdentity(string userName)
        {
            try
            {
                var sid = (SecurityIdentifier)new NTAccount(userName).Translate(typeof(SecurityIdentifier));
                return new Identity { Name = sid.Translate(typeof(NTAccount)).Value, Sid = sid.Value };
            }
            catch (Exception ex) when (ex is IdentityNotMappedException || ex is ArgumentException)
            {
                return null;
            }
        }

        public void Dispose()
        {
            foreach (IAddedUsersHelper user in AddedUsers)
            {
                user.Dispose();
            }
            AddedUsers.Clear();
        }
    }
}
