/*
 * Abstract WinForms base for a bundle configuration page. Derived classes supply
 * InitializeComponent, which the constructor calls, and FillContent, and they may override
 * ClearContent.
 */
using System;
using VideoOS.Platform.Admin;

#pragma warning disable S3881 // "IDisposable" should be implemented correctly
namespace VideoOS.Verticals.Common.MC.Plugins
{
    public abstract class BundleConfigurationControl : ItemNodeUserControl
    {
        private System.ComponentModel.IContainer components = null;

        internal event EventHandler ConfigurationChangedByUser;

        protected BundleConfigurationControl()
        {
            InitializeComponent();
        }

        public abstract void FillContent();

        internal void OnUserChange(object sender, EventArgs e)
        {
            // Re-raises a handled change with this control as sender and empty arguments, so the
            // original sender and event data are dropped.
            ConfigurationChangedByUser?.Invoke(this, EventArgs.Empty);
        }

        public virtual void ClearContent() { }

        protected abstract void InitializeComponent();

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only on explicit disposal, before the base control
            // releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
#pragma warning restore S3881 // "IDisposable" should be implemented correctly
