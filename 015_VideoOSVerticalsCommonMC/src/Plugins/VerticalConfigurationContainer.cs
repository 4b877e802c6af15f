/*
 * Hosts configuration pages as tabs in one WinForms control. It relays each page's user edits as a
 * single ConfigurationChangedByUser event, with the container as sender.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.Integration;
using VideoOS.Platform.Admin;
using VideoOS.Plugins.Common.MC.Configuration;

#pragma warning disable S3881 // "IDisposable" should be implemented correctly
namespace VideoOS.Verticals.Common.MC.Plugins
{
    public partial class VerticalConfigurationContainer : ItemNodeUserControl
    {
        public event EventHandler ConfigurationChangedByUser;

        private readonly List<IConfigurationPage> _tabs = new List<IConfigurationPage>();

        public VerticalConfigurationContainer()
        {
            InitializeComponent();
        }

        internal void OnUserChange(object sender, EventArgs e)
        {
            ConfigurationChangedByUser?.Invoke(this, EventArgs.Empty);
        }
        public void InsertConfigurationTab(IConfigurationPage configurationTab)
        {
            InsertConfigurationTabUi(configurationTab);
            _tabs.Add(configurationTab);
            // Subscribed after the tab UI is built and the tab is recorded, so Dispose can
            // unsubscribe it later.
            configurationTab.ConfigurationChangedByUser += OnUserChange;
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed from every tab whatever the disposing flag, so pages that
            // outlive this container no longer raise events into it.
            foreach (var configurationTab in _tabs)
            {
                configurationTab.ConfigurationChangedByUser -= OnUserChange;
            }
            _tabs.Clear();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
#pragma warning restore S3881 // "IDisposable" should be implemented correctly
