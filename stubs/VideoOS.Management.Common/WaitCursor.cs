// Stand-in for the management server's shared client library: WaitCursor shows the WinForms wait cursor while a call
// to the server runs, until disposed.
using System;
using System.Windows.Forms;

namespace VideoOS.Management.Common
{
    public sealed class WaitCursor : IDisposable
    {
        private readonly Cursor _previous = Cursor.Current;

        public WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _previous;
        }
    }
}
