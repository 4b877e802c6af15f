// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: the base of service-account pages. It puts
// the account choice on WizardPage (a built-in account from a list, or a user account with password); the plug-in's
// page fills and reads these controls and stores the account in the installer data.
using System;
using System.Drawing;
using System.Linq;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.UI.Framework
{
    public class WizardPageServiceAccount : WizardPageBase
    {
        protected Label labelHeadline;
        protected Label labelSubHeading;
        protected RadioButton radioButtonPredefinedAccounts;
        protected ComboBox comboBoxPredefAccounts;
        protected RadioButton radioButtonAccounts;
        protected TextBox textBoxAccountName;
        protected TextBox textBoxPassword;
        private readonly string _defaultSubLine = "Select the account the service runs as.";

        public WizardPageServiceAccount()
            : this(false, null)
        {
        }

        /// <param name="userAccountSelected">Whether the user-account choice is selected at first.</param>
        /// <param name="excludedAccount">A built-in account (ServiceAccount name) the list leaves out.</param>
        public WizardPageServiceAccount(bool userAccountSelected, string excludedAccount)
        {
            labelHeadline = new Label { Location = new Point(40, 30), AutoSize = true, Font = new Font(FontFamily.GenericSansSerif, 14F) };
            labelSubHeading = new Label { Location = new Point(43, 70), Size = new Size(550, 30), Text = _defaultSubLine };
            radioButtonPredefinedAccounts = new RadioButton { Location = new Point(43, 110), Size = new Size(200, 22), Text = "This predefined account:" };
            comboBoxPredefAccounts = new ComboBox { Location = new Point(63, 135), Size = new Size(250, 22), DropDownStyle = ComboBoxStyle.DropDownList };
            radioButtonAccounts = new RadioButton { Location = new Point(43, 175), Size = new Size(200, 22), Text = "This account:" };
            var labelUser = new Label { Location = new Point(63, 203), Size = new Size(100, 20), Text = "User name:" };
            textBoxAccountName = new TextBox { Location = new Point(170, 200), Size = new Size(250, 22) };
            var labelPassword = new Label { Location = new Point(63, 233), Size = new Size(100, 20), Text = "Password:" };
            textBoxPassword = new TextBox { Location = new Point(170, 230), Size = new Size(250, 22), UseSystemPasswordChar = true };
            foreach (ServiceAccount account in new[] { ServiceAccount.LocalSystem, ServiceAccount.NetworkService, ServiceAccount.LocalService }
                .Where(a => !string.Equals(a.ToString(), excludedAccount, StringComparison.OrdinalIgnoreCase)))
            {
                comboBoxPredefAccounts.Items.Add(new ServiceAccountHelper.ServiceAccountItem(account.ToString(), account));
            }
            comboBoxPredefAccounts.SelectedIndex = comboBoxPredefAccounts.Items.Count > 0 ? 0 : -1;
            radioButtonAccounts.CheckedChanged += (s, e) => UpdateEnabled();
            radioButtonPredefinedAccounts.CheckedChanged += (s, e) => UpdateEnabled();
            radioButtonAccounts.Checked = userAccountSelected;
            radioButtonPredefinedAccounts.Checked = !userAccountSelected;
            UpdateEnabled();
            WizardPage.Controls.AddRange(new Control[] { labelHeadline, labelSubHeading, radioButtonPredefinedAccounts, comboBoxPredefAccounts,
                radioButtonAccounts, labelUser, textBoxAccountName, labelPassword, textBoxPassword });
        }

        /// <summary>Puts the page's first explanation back under the headline.</summary>
        protected void ResetSubLine()
        {
            labelSubHeading.Text = _defaultSubLine;
        }

        /// <summary>For a user account, both the user name and the password must be filled in; otherwise the user is told.</summary>
        protected bool ValidateEntersValues()
        {
            if (!radioButtonAccounts.Checked)
            {
                return true;
            }
            TextBox empty = string.IsNullOrWhiteSpace(textBoxAccountName.Text) ? textBoxAccountName
                : string.IsNullOrEmpty(textBoxPassword.Text) ? textBoxPassword : null;
            if (empty == null)
            {
                return true;
            }
            MessageHelper.ShowInstallerMessageBox("Service account", empty == textBoxAccountName ? "Enter a user name." : "Enter the password of the account.", InstallerMessageBoxIcon.Error);
            empty.Focus();
            return false;
        }

        private void UpdateEnabled()
        {
            comboBoxPredefAccounts.Enabled = radioButtonPredefinedAccounts.Checked;
            textBoxAccountName.Enabled = textBoxPassword.Enabled = radioButtonAccounts.Checked;
        }
    }

    /// <summary>The built-in accounts as the account list shows them.</summary>
    public static partial class ServiceAccountHelper
    {
        public class ServiceAccountItem : Common.ServiceAccountHelper.ServiceAccountItem
        {
            public ServiceAccountItem(string accountName, ServiceAccount serviceAccount)
                : base(accountName, serviceAccount)
            {
            }
        }
    }

    /// <summary>Qualifies a bare user name with the computer or the domain that knows it.</summary>
    public static class UserAccountHandling
    {
        /// <summary>"machine\user" when the computer has that user, else "domain\user" when the domain has it; the name unchanged when neither is found.</summary>
        public static string CheckDomainOrLocalUser(string userName, string machineName, string domainName)
        {
            foreach (string qualified in new[] { machineName + "\\" + userName, domainName + "\\" + userName })
            {
                try
                {
                    new NTAccount(qualified).Translate(typeof(SecurityIdentifier));
                    return qualified;
                }
                catch (Exception ex) when (ex is IdentityNotMappedException || ex is SystemException)
                {
                    LogManager.Write("Account " + qualified + " not found: " + ex.Message);
                }
            }
            return userName;
        }
    }
}
