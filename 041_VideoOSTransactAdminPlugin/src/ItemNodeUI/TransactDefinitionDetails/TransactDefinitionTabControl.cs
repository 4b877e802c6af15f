/*
 * Wraps a WPF tab page of type T in a WinForms detail control so it can appear in the platform's
 * tabbed admin UI. The wrapper stores the item, client and managers at Init, but creates the T
 * instance only when the tab is Selected and hosts it in an ElementHost. Deselected can apply the
 * page's settings to the item, then closes and drops the page, so each visit builds a fresh
 * instance. The pending-changes flag lives on the wrapper and is copied into whichever page
 * exists, and page events are re-raised with the wrapper as sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VideoOS.Platform.Admin;
using VideoOS.Platform.UI;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.WCF.Client;

namespace VideoOS.Transact.AdminPlugin.ItemNodeUI.TransactDefinitionDetails
{
    /// <summary>
    /// Contract for the WPF tab pages that the wrapper creates, initializes, validates, applies and
    /// closes.
    /// </summary>
    internal interface IInternalTransactDefinitionTabControl
    {
        event EventHandler ConfigurationChangedByUser;
        event EventHandler ForceSaveConfiguration;

        System.Windows.Controls.UserControl WpfUserControl { get; }

        bool ConfigurationChangesPending { get; set; }

        void Init(TransactDefinitionItem transactDefinitionItem, TransactAdminClient client, ITransactDefinitionItemManager transactDefinitionItemManager, ITransactSourceItemManager transactSourceItemManager);

        void Close();

        void ApplyConfigurationToTransactDefinitionItem();

        bool ValidateConfiguration();
    }

    /// <summary>
    /// Outer contract through which the tab manager drives every wrapper without knowing its page
    /// type.
    /// </summary>
    internal interface ITransactDefinitionTabControl
    {
        event EventHandler ConfigurationChangedByUser;

        bool ConfigurationChangesPending { get; set; }

        void Init(TransactDefinitionItem transactDefinitionItem, TransactAdminClient client, TransactDefinitionItemManagerAdmin transactDefinitionItemManager, ITransactSourceItemManager transactSourceItemManager);

        void Close();
    }

    /// <summary>
    /// The new() constraint is what lets Selected create the page with new T().
    /// </summary>
    internal sealed class TransactDefinitionTabControl<T> : DetailedUserControl, ITransactDefinitionTabControl where T : IInternalTransactDefinitionTabControl, new()
    {
        private TransactDefinitionItem _transactDefinitionItem;
        private TransactAdminClient _client;
        private TransactDefinitionItemManagerAdmin _transactDefinitionItemManager;
        private ITransactSourceItemManager _transactSourceItemManager;
        /// <summary>
        /// Null whenever the tab is not selected; the methods below treat null as nothing to apply,
        /// validate or close.
        /// </summary>
        private IInternalTransactDefinitionTabControl _detailUserControl;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Integration.ElementHost _elementHost;

        private bool _configurationChangesPending = false;
        public bool ConfigurationChangesPending
        {
            get { return _configurationChangesPending; }
            set
            {
                // The value is kept even when no page exists, so Selected can copy it into the
                // next page it creates.
                _configurationChangesPending = value;
                if (_detailUserControl != null)
                    _detailUserControl.ConfigurationChangesPending = _configurationChangesPending;
            }
        }

        public event EventHandler ConfigurationChangedByUser = (c, e) => { };
        public event EventHandler ForceSaveConfiguration = (c, e) => { };

        public TransactDefinitionTabControl(string tabDisplayName, Image tabImage, string tabHelpId)
        {
            InitializeComponent();
            TabDisplayName = tabDisplayName;
            TabHelpId = tabHelpId;
            Image = tabImage;
        }

        public void Init(TransactDefinitionItem transactDefinitionItem, TransactAdminClient client, TransactDefinitionItemManagerAdmin transactDefinitionItemManager, ITransactSourceItemManager transactSourceItemManager)
        {
            _transactDefinitionItem = transactDefinitionItem;
            _client = client;
            _transactDefinitionItemManager = transactDefinitionItemManager;
            _transactSourceItemManager = transactSourceItemManager;
        }

        public void Close()
        {
            if (_detailUserControl != null)
            {
                _detailUserControl.Close();
                _detailUserControl = null;
                _elementHost.Child = null;
            }

            // Tears down any live page without applying its settings, then disposes the wrapper
            // itself.
            base.Dispose();
        }

        public override void Selected()
        {
            if (_detailUserControl == null)
            {
                _detailUserControl = new T();
                // Copied before Init so the new page starts with the pending state the manager set
                // earlier, for example after an edit on another tab.
                _detailUserControl.ConfigurationChangesPending = _configurationChangesPending;
                _detailUserControl.Init(_transactDefinitionItem, _client, _transactDefinitionItemManager, _transactSourceItemManager);
                _detailUserControl.ConfigurationChangedByUser += _detailUserControl_ConfigurationChangedByUser;
                _detailUserControl.ForceSaveConfiguration += _detailUserControl_ForceSaveConfiguration;
                _elementHost.Child = _detailUserControl.WpfUserControl;
            }
        }

        /// <param name="saveDetails">Are details values to be saved?</param>
        public override void Deselected(bool saveDetails)
        {
            if (_detailUserControl != null)
            {
                // With saveDetails false the page's edits are dropped, because the page is closed
                // and the next Selected starts again from the item.
                if (saveDetails)
                {
                    _detailUserControl.ApplyConfigurationToTransactDefinitionItem();
                }

                _detailUserControl.Close();
                _detailUserControl = null;
                _elementHost.Child = null;
            }
        }

        public override bool ValidateDetails()
        {
            if (_detailUserControl != null)
                return _detailUserControl.ValidateConfiguration();

            // A tab that was never opened, or has already been left, has no page to check, so it
            // counts as valid.
            return true;
        }

        private void _detailUserControl_ConfigurationChangedByUser(object sender, EventArgs e)
        {
            // Re-raised with the wrapper as sender and new args, so listeners see the tab and not
            // the WPF page.
            ConfigurationChangedByUser(this, new EventArgs());
        }

        private void _detailUserControl_ForceSaveConfiguration(object sender, EventArgs e)
        {
            ForceSaveConfiguration(this, new EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // _elementHost
            // 
            this._elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this._elementHost.Location = new System.Drawing.Point(0, 0);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(800, 800);
            this._elementHost.TabIndex = 0;
            this._elementHost.Text = "elementHost";
            this._elementHost.Child = null;
            // 
            // DetailUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._elementHost);
            this.Name = "DetailUserControl";
            this.Size = new System.Drawing.Size(800, 800);
            this.ResumeLayout(false);
        }
    }
}
