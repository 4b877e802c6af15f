// Stand-in for the installer framework's VideoOS.Installer.Common: the installer's UI culture; pages and tasks
// subscribe to CultureChanged and the host raises it when the user picks another language.
using System;
using System.Globalization;
using System.Threading;

namespace VideoOS.Installer.Common
{
    public class CultureManager
    {
        public static CultureManager Instance { get; } = new CultureManager();

        public event CultureChangedEventHandler CultureChanged;

        public CultureInfo Culture { get; private set; } = CultureInfo.CurrentUICulture;

        public void SetCulture(CultureInfo culture)
        {
            Culture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureChanged?.Invoke(this, new CultureChangedEventArgs(culture));
        }
    }

    public delegate void CultureChangedEventHandler(object sender, CultureChangedEventArgs e);

    public class CultureChangedEventArgs : EventArgs
    {
        public CultureChangedEventArgs(CultureInfo culture)
        {
            Culture = culture;
        }

        public CultureInfo Culture { get; }
    }
}
