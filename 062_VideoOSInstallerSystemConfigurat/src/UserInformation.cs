using System.Security;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// One row of the camera user name / password page.
    /// </summary>
    public class UserInformation : IUserInformation
    {
        public UserInformation(string userName, SecureString password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; set; }

        public SecureString Password { get; set; }

        public void Dispose()
        {
            Password?.Dispose();
        }
    }
}
