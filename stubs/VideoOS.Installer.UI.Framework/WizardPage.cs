// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: the panel that holds a wizard page's
// controls; the wizard raises its events when the page is shown.
using System;
using System.Windows.Forms;

namespace VideoOS.Installer.UI.Framework
{
    public class WizardPage : UserControl
    {
        public event PageEventHandler PageActivated;

        public event EventHandler ShowFromNext;

        /// <summary>The last page of the wizard: Next closes it.</summary>
        public bool FinishPage { get; set; }

        public Guid FlowId { get; set; }

        internal void RaiseActivated(bool fromNext)
        {
            if (fromNext)
            {
                ShowFromNext?.Invoke(this, EventArgs.Empty);
            }
            PageActivated?.Invoke(this, new PageEventArgs(fromNext));
        }
    }
}
