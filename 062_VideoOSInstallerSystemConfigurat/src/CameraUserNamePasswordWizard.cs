/*
 * Hosts a WPF grid of camera user names and passwords inside a Windows Forms wizard page, and
 * moves the grid's contents in and out of the wizard's parameter dictionary. The constructor wraps
 * the WPF control in an ElementHost and binds it to a view model seeded with blank rows.
 * CollectParameters turns the rows into one encrypted XML string plus the HTTPS flag.
 * SetParameters decrypts such a string back into rows. Both load paths pad the list to at least
 * three rows before the view model receives it.
 */
using System;
using System.Collections.Generic;
using VideoOS.Installer.UI.Framework;
using System.Windows.Forms;
using VideoOS.Installer.Logging;
using System.Diagnostics;
using System.Linq;
using System.Collections.ObjectModel;
using System.Security;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms.Integration;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Management.Common;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Wizard page used for entering camera user names and passwords
    /// </summary>
    public class CameraUserNamePasswordWizard : WizardPageBase
    {
        private CameraUserNamePasswordControl _wpfControl = new CameraUserNamePasswordControl();
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private CameraUserNamePasswordViewModel _viewModel;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Minimum number of rows offered in the grid; EnsureAtLeastThreeUsers pads any collection
        /// up to this count.
        /// </summary>
        private static int userRowCount = 3;

        /// <summary>
        /// Constructor
        /// </summary>
        public CameraUserNamePasswordWizard()
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so it replaces the page name the designer code
            // sets.
            PageName = "CameraUserNamePasswordPage";
            _elementHost = new ElementHost { Dock = System.Windows.Forms.DockStyle.Fill };
            WizardPage.Controls.Add(_elementHost);
            _wpfControl = new CameraUserNamePasswordControl();
            // The view model starts with three empty rows, so the grid shows entry rows before any
            // stored credentials arrive through SetParameters.
            _viewModel = new CameraUserNamePasswordViewModel(CreateUserNamePasswordCollection());
            _wpfControl.DataContext = _viewModel;
            _elementHost.Child = _wpfControl;

            // Fills the WPF labels with localized text; it needs _wpfControl to be assigned, so it
            // runs last.
            ReloadResources();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_elementHost != null)
                {
                    if (_elementHost.Child != null)
                    {
                        // The WPF child is detached before its host is disposed, and the view
                        // model is released after both.
                        _elementHost.Child = null;
                    }
                    _elementHost.Dispose();
                    _elementHost = null;
                }
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
                if (_viewModel != null)
                {
                    _viewModel.Dispose();
                    _viewModel = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The method is called for the current <see cref="WizardPageBase"/> and all <see cref="WizardPageBase"/> instances that must be displayed after this page.
        /// </summary>
        /// <returns>
        /// Collected parameters.
        /// </returns>
        public override Dictionary<string, string> CollectParameters()
        {
            var parameters = new Dictionary<string, string>();

            // The user rows are serialized and encrypted into a single string value, while
            // UseHttps is stored as bool text such as "True".
            parameters.Add(ServerParameters.ScanDataUserNamePassword.ToString(), GetUserInfoAsXml(_viewModel.UserInfo));
            parameters.Add(ServerParameters.UseHttps.ToString(), _viewModel.UseHttps.ToString());
            return parameters;
        }

        /// <summary>
        /// The method is called for the current <see cref="WizardPageBase"/> (typically after CollectParameters)
        /// or all <see cref="WizardPageBase"/> instances that must be displayed before this.
        /// </summary>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // A missing key leaves the current rows as they are.
            if (parameters.TryGetValue(ServerParameters.ScanDataUserNamePassword.ToString(), out var userName))
            {
                try
                {
                    _viewModel.SetUsers(GetUserInfoFromXml(userName));
                }
                catch
                {
                    // Any failure to decrypt, parse or apply the stored value is swallowed and
                    // logged at Information level, so the page keeps its previous rows instead of
                    // stopping the wizard.
                    LogManager.Write("CameraUserNamePassword: Failed to extract data", TraceEventType.Information);
                }
            }
        }

        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            // Runs on each activation, so the button layout is applied again whenever the page is
            // shown.
            UpdateWizardButtons();
        }


        private void UpdateWizardButtons()
        {
            Wizard.NextButton.AutoSize = false;
            Wizard.HidePreviousButton();
        }

        /// <inheritdoc/>
        public override void ReloadResources(CultureInfo culture)
        {
            // The base resources are reloaded first, then this page's own WPF labels.
            base.ReloadResources(culture);
            ReloadResources();
        }

        private void ReloadResources()
        {
            _wpfControl.labelHeadLine.Text = Resources.UserNamePasswordHeader;
            _wpfControl.labelInfo.Text = Resources.UsernamePasswordInfo;
            _wpfControl.labelTip.Text = Resources.UserNamePasswordTip;
            _wpfControl.UserNameHeader.Text = Resources.UserName;
            _wpfControl.PasswordHeader.Text = Resources.Password;
        }

        private static string GetUserInfoAsXml(ObservableCollection<IUserInformation> userInformation)
        {
            // Each SecureString password is converted to a plain string so it can go into
            // ServerCameraCredential, and the resulting XML is encrypted before this method
            // returns it.
            var creds = userInformation.Select(userInfo => new ServerCameraCredential(userInfo.UserName, userInfo.Password.ConvertToUnsecureString())).ToArray();
            return EncryptHelper.EncryptPassword(ServerCameraCredentials.GetAsXml(creds), true);
        }

        /// <summary>
        /// Get username and password from encrypted string
        /// </summary>
        /// <param name="scanDataEncrypted"></param>
        /// <returns></returns>
        public static ObservableCollection<IUserInformation> GetUserInfoFromXml(string scanDataEncrypted)
        {
            // Reverses GetUserInfoAsXml by decrypting, parsing the XML and rebuilding each
            // password as a SecureString, then padding the result; a single stored credential
            // comes back as that row plus two blank ones.
            var cred = ServerCameraCredentials.GetFromXml(EncryptHelper.DecryptPassword(scanDataEncrypted, true));
            return EnsureAtLeastThreeUsers(new ObservableCollection<IUserInformation>(cred.Select(c => new UserInformation(c.UserName, GetSecureString(c.Password)))));
        }

        private static ObservableCollection<IUserInformation> EnsureAtLeastThreeUsers(ObservableCollection<IUserInformation> userInformation)
        {
            // This is zero or negative when the collection already holds three or more rows, so
            // the loop adds nothing; for example, 1 row gives 3 - 1 = 2 blanks. The passed
            // collection itself is modified and returned.
            var emptyRows = userRowCount - userInformation.Count();
            for (int index = 0; index < emptyRows; index++)
            {
                userInformation.Add(new UserInformation(string.Empty, new SecureString()));
            }
            return userInformation;
        }

        private static SecureString GetSecureString(string password)
        {
            var secureString = new SecureString();
            try
            {
                foreach (char c in password)
                {
                    secureString.AppendChar(c);
                }
            }
            catch
            {
                // If appending fails partway through, the partly filled SecureString is disposed
                // before the exception propagates.
                secureString.Dispose();
                throw;
            }

            return secureString;
        }

        private static ObservableCollection<IUserInformation> CreateUserNamePasswordCollection()
        {
            var userInformation = new ObservableCollection<IUserInformation>();
            // Creates a fresh collection padded to three blank rows for the initial view model.
            return EnsureAtLeastThreeUsers(userInformation);
        }
        
        #region Component Designer generated code
        /// <summary>
        /// Designer support - not for code editing
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // WizardPage
            // 
            WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            WizardPage.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            WizardPage.BackColor = System.Drawing.Color.Transparent;
            WizardPage.Dock = System.Windows.Forms.DockStyle.Fill;
            WizardPage.FinishPage = false;
            WizardPage.FlowId = new System.Guid("45984772-2c05-466c-adb8-fbca0067e62e");
            WizardPage.Location = new System.Drawing.Point(0, 0);
            WizardPage.Name = "WizardPage";
            WizardPage.Size = new System.Drawing.Size(634, 492);
            WizardPage.TabIndex = 0;
            WizardPage.PageActivated += new PageEventHandler(WizardPage_PageActivated);
            // 
            // CameraUserNamePasswordWizard
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "CameraUserNamePasswordWizard";
            PageName = "RecorderConfigurationPage";
            ResumeLayout(false);
        }
        #endregion
    }
}
