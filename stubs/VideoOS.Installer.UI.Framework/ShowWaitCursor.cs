// Stand-in for the installer framework's VideoOS.Installer.UI.Framework: shows the wait cursor until disposed.
using System;
using System.Windows.Forms;

namespace VideoOS.Installer.UI.Framework
{
    public sealed class ShowWaitCursor : IDisposable
    {
        private readonly Cursor _previous = Cursor.Current;

        public ShowWaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _previous;
        }
    }
}
