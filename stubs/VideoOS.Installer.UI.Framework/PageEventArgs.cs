// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: the event a wizard page gets when it is shown.
using System;

namespace VideoOS.Installer.UI.Framework
{
    public delegate void PageEventHandler(object sender, PageEventArgs e);

    public class PageEventArgs : EventArgs
    {
        public PageEventArgs(bool fromNext)
        {
            FromNext = fromNext;
        }

        /// <summary>True when the page was reached with Next, false with Back.</summary>
        public bool FromNext { get; }
    }
}
