namespace VideoOS.Installer.SystemConfigurationPlugin
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using VideoOS.Installer.Common;
    using VideoOS.Installer.Common.Utilities;
    using VideoOS.Installer.SystemConfigurationPlugin.Properties;
    using VideoOS.Installer.UI.Framework;

    /// <summary>
    /// Wizard to add basic users and windows users to the system
    /// </summary>
    public class AddUsersWizard : WizardPageBase
    {
        private System.Windows.Forms.Integration.ElementHost _elementHost;
        private UserPageViewModel _viewModel;
        private System.ComponentModel.IContainer components;
        private UserPageControl _wpfControl = new UserPageControl();
        /// <summary>
        /// Port of the configuration service; 80 unless the server port in global data parses as an
        /// integer when the page activates.
        /// </summary>
        private int _port = 80;
        /// <summary>
        /// Filled by OnBeforeContinue and never cleared, so running it twice reports a user twice.
        /// </summary>
        private List<string> _addedUsers = new List<string>();
        private List<string> _failedUsers = new List<string>();
        private ICollection<string> _roles;

        /// <summary>
        /// Construct the wizard
        /// </summary>
        public AddUsersWizard() : base()
        {
            InitializeComponent();

            PageName = "AddUsersPage";

            _elementHost = new System.Windows.Forms.Integration.ElementHost();
            _elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            WizardPage.Controls.Add(_elementHost);
            _elementHost.Child = _wpfControl; // sets the WPF content control as the content of the ElementHost

            ReloadResources();
        }

        /// <summary>
        /// Method to collect parameters from the UI components on the wizard so that they can be used later on.
        /// </summary>
        /// <returns>dictionary of collected values</returns>
        public override Dictionary<string, string> CollectParameters()
        {
            // create the dictionary to save the parameters
            Dictionary<string, string> collected = new Dictionary<string, string>();

            // Added users are always reported, as an empty CSV when none succeeded; failed users
            // appear only when there is at least one.
            collected.Add(ServerParameters.AddedUsers.ToString(), SystemConfigurationHelper.ConvertCollectionToCsvString(_addedUsers));
            if (_failedUsers.Count > 0)
            {
                collected.Add(ServerParameters.FailedUsers.ToString(), SystemConfigurationHelper.ConvertCollectionToCsvString(_failedUsers));
            }

            return collected;
        }

        /// <summary>
        /// Method to set parameters for the UI components of the wizard
        /// </summary>
        /// <param name="parameters">Dictionary of values for the UI controls</param>
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // Without a roles parameter the view model still gets an empty list rather than null.
            ICollection<string> roles = new List<string>();
            string roleString = string.Empty;
            if (parameters.TryGetValue(ServerParameters.Roles.ToString(), out roleString))
            {
                roles = SystemConfigurationHelper.ConvertCsvStringToCollection(roleString);
            }

            // Depends on _viewModel set by ReloadResources in the constructor; a later culture
            // reload replaces it and the roles must be loaded again.
            _roles = roles;
            _viewModel.LoadRoles(roles);
        }

        /// <summary>
        /// Method called by the wizard engine just before the UI becomes visible.
        /// </summary>
        /// <returns>true if the initialization of the UI is successful</returns>
        public override bool OnBeforeActivate()
        {
            string roleString = string.Empty;
            // Without roles no user can be given one, so the page refuses to activate and leaves
            // the reason under the failed users key.
            if (!GlobalData.TryGetValue(ServerParameters.Roles.ToString(), out roleString))
            {
                GlobalData.SetValue(ServerParameters.FailedUsers.ToString(),
                    Resources.UserPageCouldNotLoadRoles,
                    "AddUsersWizard.OnBeforeActivate()");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method called by the wizard engine just before the wizard navigates to the next page.
        /// </summary>
        /// <returns>true if it is okay to move to the next page</returns>
        public override bool OnBeforeContinue()
        {
            // Reused across iterations; every path either assigns it before use or skips the user.
            string sid = string.Empty;
            RolePlugin rolePlugin = new RolePlugin(_port);

            using (ConfigurationApiServiceManager serviceManager = new
                ConfigurationApiServiceManager(_port))
            {
                // A failure for one user is recorded and the loop moves on, so the page always
                // allows continuing.
                foreach (IAddedUsersHelper addedUser in _viewModel.AddedUsers)
                {
                    // We need the SID of the user to add the user to the role.
                    if (addedUser.UserType == UserPageViewModel.UserType.BasicUser)
                    {
                        // A basic user must be created before the server can hand back its SID;
                        // the plain password exists only for this call.
                        if (rolePlugin.CreateBasicUser(serviceManager, addedUser.UserName, addedUser.Password.ConvertToUnsecureString()))
                        {
                            sid = rolePlugin.GetBasicUserSid(serviceManager, addedUser.UserName);
                            // A created user without a SID cannot be put in a role and counts as
                            // failed even though it exists.
                            if (string.IsNullOrEmpty(sid))
                            {
                                _failedUsers.Add(addedUser.UserName);
                                continue;
                            }
                        }
                        else
                        {
                            _failedUsers.Add(addedUser.UserName);
                            continue;
                        }
                    }
                    else
                    {
                        // Windows users already carry a SID from their identity and are not
                        // created here.
                        sid = addedUser.Identity.Sid;
                    }

                    if (rolePlugin.AddUserToRole(serviceManager, sid, addedUser.RoleName))
                    {
                        _addedUsers.Add(addedUser.UserName);
                    }
                    else
                    {
                        _failedUsers.Add(addedUser.UserName);
                    }
                }
            }

            return true;
        }

        /// <inheritdoc/>
        public override void ReloadResources(CultureInfo culture)
        {
            base.ReloadResources(culture);
            // Builds a new view model so the UI picks up strings in the new culture; the loaded
            // roles and the added users are carried over to it.
            UserPageViewModel previous = _viewModel;
            ReloadResources();
            if (_roles != null)
            {
                _viewModel.LoadRoles(_roles);
            }
            foreach (IAddedUsersHelper addedUser in previous.AddedUsers)
            {
                _viewModel.AddedUsers.Add(addedUser);
            }
        }

        private void ReloadResources()
        {
            _viewModel = new UserPageViewModel();
            _viewModel.LoadResources();

            _wpfControl.DataContext = _viewModel;
        }


        private void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            this.Wizard.CancelButton.Visible = true;
            this.Wizard.NextButton.Visible = true;
            this.Wizard.NextButton.Enabled = true;
            this.Wizard.NavigationPanel.Visible = true;
            this.Wizard.HidePreviousButton();
            string portString;
            if (GlobalData.TryGetValue(ServerParameters.ServerPort.ToString(), out portString))
            {
                // TryParse sets _port to 0 on failure, so it must be reset to the default.
                if (!int.TryParse(portString, out _port))
                {
                    // not valid, set to default
                    _port = 80;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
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
                        // The WPF control is detached before the host is disposed.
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
                    // The view model is disposed after the host that displays it.
                    _viewModel.Dispose();
                    _viewModel = null;
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WizardPage
            // 
            this.WizardPage.AutoScaleDimensions = new System.Drawing.SizeF(0F, 0F);
            this.WizardPage.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.WizardPage.BackColor = System.Drawing.Color.Transparent;
            this.WizardPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardPage.FinishPage = false;
            this.WizardPage.FlowId = new System.Guid("45984772-2c05-466c-adb8-fbca0067e62e");
            this.WizardPage.Location = new System.Drawing.Point(0, 0);
            this.WizardPage.Name = "WizardPage";
            this.WizardPage.Size = new System.Drawing.Size(634, 492);
            this.WizardPage.TabIndex = 0;
            this.WizardPage.PageActivated += new VideoOS.Installer.UI.Framework.PageEventHandler(this.WizardPage_PageActivated);
            // 
            // AddUsersWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AddUsersWizard";
            this.PageName = "AddUsersWizardPage";
            this.ResumeLayout(false);
        }
    }
}
