using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms.Integration;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.Configuration;
using VideoOS.Transact.Common.WCF.Client;
using VideoOS.Platform.Admin;
using System.Drawing;

namespace VideoOS.Transact.AdminPlugin.ItemNodeUI.TransactSourceDetails
{
    /// <summary>
    /// Base class for DetailUserControls to Transact Source ItemNode.
    /// </summary>
    internal class TransactSourceTabControl<T> : DetailedUserControl, ITransactSourceTabControl
        where T : IInternalTransactSourceTabControl, new()
    {
        private TransactSourceItem _transactSourceItem;
        private TransactAdminClient _client;
        private TransactDefinitionItemManagerAdmin _transactDefinitionItemManager;
        private ITransactSourceItemManager _transactSourceItemManager;

        private IInternalTransactSourceTabControl _detailUserControl;
        private bool _configurationChangesPending;

        private IContainer components;
        private ElementHost _elementHost;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tabDisplayName"></param>
        /// <param name="tabImage"></param>
        /// <param name="tabHelpId"></param>
        public TransactSourceTabControl(string tabDisplayName, Image tabImage, string tabHelpId)
        {
            // InitializeComponent creates the ElementHost, which Selected, Deselected and Close
            // all use as the holder of the child control.
            InitializeComponent();
            TabDisplayName = tabDisplayName;
            TabHelpId = tabHelpId;
            Image = tabImage;
        }

        /// <summary>
        /// Data initialization.  Sets selected item, client, and cached information.
        /// </summary>
        /// <param name="transactSourceItem"></param>
        /// <param name="client"></param>
        /// <param name="transactDefinitionItemManager"></param>
        /// <param name="transactSourceItemManager"></param>
        public void Init(TransactSourceItem transactSourceItem, TransactAdminClient client, TransactDefinitionItemManagerAdmin transactDefinitionItemManager, ITransactSourceItemManager transactSourceItemManager)
        {
            // Init only stores the references; they are passed to the child control each time
            // Selected creates it, so Init must be called before the first Selected.
            _transactSourceItem = transactSourceItem;
            _client = client;
            _transactDefinitionItemManager = transactDefinitionItemManager;
            _transactSourceItemManager = transactSourceItemManager;
        }

        /// <summary>
        /// Closes the details settings (when node is deselected).
        /// </summary>
        public void Close()
        {
            // Close can run without a prior Selected, or after Deselected already released the
            // child, so a null child is skipped.
            if (_detailUserControl != null)
            {
                _detailUserControl.Close();
                _detailUserControl = null;
                _elementHost.Child = null;
            }
        }

        /// <summary>
        /// The detail view has been shown.
        /// </summary>
        public override void Selected()
        {
            // Create the _detailUserControl.  This allows the Transact Source Item to appear to load quickly.
            if (_detailUserControl == null)
            {
                // The WPF child is built lazily on first selection and dropped again on
                // deselection, so each Selected after a Deselected builds a fresh instance that
                // reads current data from the item passed to Init.
                _detailUserControl = new T();

                // Notify the user control of changed config
                _detailUserControl.ConfigurationChangesPending = _configurationChangesPending;

                // Initialize the user control
                _detailUserControl.Init(_transactSourceItem, _client, _transactDefinitionItemManager, _transactSourceItemManager);

                // Attach listener to notify admin that configuration has been changed
                _detailUserControl.ConfigurationChangedByUser += _detailUserControl_ConfigurationChangedByUser;

                // Attach listener in case child class ever needs to force save.
                _detailUserControl.ForceSaveConfiguration += _detailUserControl_ForceSaveConfiguration;

                // Hosting the WPF control inside the ElementHost is the last step, so the control
                // is shown only after its pending flag, data and event handlers are in place.
                _elementHost.Child = _detailUserControl.WpfUserControl;
            }
        }

        /// <summary>
        /// The detail view has been deselected.
        /// </summary>
        /// <param name="saveDetails"></param>
        public override void Deselected(bool saveDetails)
        {
            if (_detailUserControl != null)
            {
                if (saveDetails)
                {
                    // Edits are written back to the source item only when the caller asks for a
                    // save; otherwise they are discarded with the child control.
                    _detailUserControl.ApplyConfigurationToTransactSourceItem();
                }

                // The child is closed and released on every deselection, whether or not it was
                // saved, so a later Selected never reuses stale state.
                _detailUserControl.Close();
                _detailUserControl = null;
                _elementHost.Child = null;
            }
        }

        /// <inheritdoc/>
        public override bool ValidateDetails()
        {
            // The _detailUserControl may not be set if selected was never called.
            return _detailUserControl == null || _detailUserControl.ValidateConfiguration();
        }

        /// <inheritdoc/>
        public bool ConfigurationChangesPending 
        {
            get { return _configurationChangesPending; }
            set
            {
                // The flag is kept here as well because the child may not exist yet; Selected
                // copies it into each new child so the state survives recreation.
                _configurationChangesPending = value;

                // The _detailUserControl may not be set if selected was never called.
                if (_detailUserControl != null)
                {
                    _detailUserControl.ConfigurationChangesPending = _configurationChangesPending;
                }
            }
        }
        /// <inheritdoc/>
        public event EventHandler ConfigurationChangedByUser = delegate { };

        /// <inheritdoc/>
        public event EventHandler ForceSaveConfiguration = delegate { };

        private void _detailUserControl_ConfigurationChangedByUser(object sender, EventArgs e)
        {
            // Child events are re-raised with this control as sender, so listeners subscribe once
            // here rather than to each short-lived child.
            ConfigurationChangedByUser(this, new EventArgs());
        }

        private void _detailUserControl_ForceSaveConfiguration(object sender, EventArgs e)
        {
            ForceSaveConfiguration(this, new EventArgs());
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _elementHost = new ElementHost();
            SuspendLayout();
            // 
            // _elementHost
            // 
            _elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            _elementHost.Location = new System.Drawing.Point(0, 0);
            _elementHost.Name = "_elementHost";
            _elementHost.Size = new System.Drawing.Size(800, 800);
            _elementHost.TabIndex = 0;
            _elementHost.Text = "elementHost";
            _elementHost.Child = null;
            // 
            // DetailUserControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_elementHost);
            Name = "DetailUserControl";
            Size = new System.Drawing.Size(800, 800);
            ResumeLayout(false);
        }
    }
}
