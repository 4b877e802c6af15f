/*
 * Shows a wizard page that hosts a WPF progress control inside Windows Forms and, each time the
 * page is activated, runs the view model's add-hardware work on a BackgroundWorker. The control's
 * DataContext is the AddHardwareViewModel, so header and progress changes made by the view model
 * reach the screen through binding. While the work runs, Cancel and the navigation buttons are
 * hidden. On success the wizard advances; on failure the error is shown and Cancel comes back.
 * CollectParameters later hands the view model's added hardware to the wizard as XML, and two
 * static helpers convert camera lists to and from comma-separated text.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Linq;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using VideoOS.Installer.UI.Framework;
using VideoOS.Installer.Logging;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary> Wizard for adding hardware </summary>
    public class AddHardwareWizard : WizardPageBase
    {
        /// <summary>
        /// Holds the worker from the most recent activation so that Dispose can release it.
        /// </summary>
        private BackgroundWorker _addThread;

        /// <summary> Constructor </summary>
        public AddHardwareWizard()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so this name replaces the PageName the designer
            // code assigns.
            PageName = "AddHardwarePage";

            _elementHost = new ElementHost { Dock = DockStyle.Fill };
            WizardPage.Controls.Add(_elementHost);

            _wpfControl = new ScanHardwareControl();
            _viewModel = new AddHardwareViewModel();
            // Header and progress values set on the view model reach the hosted control through
            // this DataContext.
            _wpfControl.DataContext = _viewModel;
            _elementHost.Child = _wpfControl;

            LoadResources();
        }

        /// <summary>
        /// Reload resources for localization
        /// Can be called directly in testcases
        /// </summary>
        public override void ReloadResources(System.Globalization.CultureInfo culture)
        {
            base.ReloadResources(culture);
            LoadResources();
        }

        /// <summary>
        /// Resets the headline, the header text and the progress to 0. ReloadResources calls this
        /// too, so a culture change mid-run also puts the bar back to 0.
        /// </summary>
        void LoadResources()
        {
            _wpfControl.labelHeadLine.Text = Resources.HardwareAddHeader;
            _viewModel.Header = Resources.HardwareAddInfo;
            _viewModel.SetProgress(0);
        }


        void WizardPage_PageActivated(object sender, PageEventArgs e)
        {
            // Hide the Cancel button
            Wizard.CancelButton.Visible = false;

            // Hide the navigation buttons
            Wizard.HideNavigationButtons();

            // A new worker is created on every activation, so coming back to this page runs the
            // add step again.
            _addThread = new BackgroundWorker();
            _addThread.DoWork += _viewModel.InitStartAddingHardware;
            _addThread.RunWorkerCompleted += addThread_RunWorkerCompleted;
            _addThread.WorkerReportsProgress = true;
            // The work runs on a pool thread. RunWorkerCompleted is raised back on the thread that
            // called RunWorkerAsync, here the UI thread.
            _addThread.RunWorkerAsync();
        }

        /// <summary>
        /// Moves on when the work completed. If it threw, the error is shown, Cancel is made
        /// visible again and the page does not advance.
        /// </summary>
        void addThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Wizard.CancelButton.Visible = true;
                MessageHelper.ShowInstallerMessageBox(Resources.HardwareAddHeader, e.Error.Message, InstallerMessageBoxIcon.Error);
                return;
            }

            Wizard.MoveToNextPage();
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The WPF child is detached before the host is disposed. The view model reference
                // is only dropped, not disposed.
                if (_elementHost != null)
                {
                    if (_elementHost.Child != null)
                    {
                        _elementHost.Child = null;
                    }

                    _elementHost.Dispose();
                    _elementHost = null;
                }

                if (_addThread != null)
                {
                    _addThread.Dispose();
                    _addThread = null;
                }

                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }

                if (_viewModel != null)
                {
                    _viewModel = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion
        /// <inheritdoc />
        [SuppressMessage("Potential Code Quality Issues", "RECS0165:Asynchronous methods should return a Task instead of void", Justification = "Better design when False")]
        public override Dictionary<string, string> CollectParameters()
        {
            // Serializes the view model's added hardware into one XML string under the
            // AddedHardware key. The entry is present even when the list is empty.
            return new Dictionary<string, string>
            {
                {ServerParameters.AddedHardware.ToString(), HardwareConfigurations.GetAsXml(_viewModel.AddedHardwareList.ToArray())}
            };
        }

        /// <summary>
        /// Convert the collection list to a comma separated string
        /// </summary>
        /// <param name="cameras">The cameras.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">cameras</exception>
        public static string AddedCameraListToString(List<string> cameras)
        {
            if (cameras == null) throw new ArgumentNullException(nameof(cameras));

            // For example, ["cam1", "cam2"] gives "cam1,cam2", and an empty list gives an empty
            // string.
            return string.Join(",", cameras.ToArray());
        }

        /// <summary>
        /// Create a collection list from a comma separated string
        /// </summary>
        /// <param name="cameras"></param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">cameras</exception>
        public static List<string> AddedCameraStringToList(string cameras)
        {
            if (cameras == null) throw new ArgumentNullException(nameof(cameras));

            // Split keeps empty pieces, so "" becomes a one-item list holding "", and "a,,b" gives
            // three items. This reverses AddedCameraListToString only when no name contains a
            // comma.
            return new List<string>(cameras.Split(','));
        }

        #region Designer variables
        private ElementHost _elementHost;
        private AddHardwareViewModel _viewModel;
        private ScanHardwareControl _wpfControl = new ScanHardwareControl();
        private IContainer components;
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
            // AddHardwareWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AddHardwareWizard";
            this.PageName = "AddHardwareWizardPage";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
