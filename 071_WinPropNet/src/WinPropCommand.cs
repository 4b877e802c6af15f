using Microsoft.Win32;
using System.Drawing;

namespace WinPropNet
{
    /// <summary>
    /// Keeps the dialog's user settings (position and size) in HKCU\Software\TorteLor\WinPropNet:
    /// saved when start() closes the dialog, read back when the next dialog opens.
    /// </summary>
    public static class WinPropCommand
    {
        private const string RegistryDlgPosDir = @"HKEY_CURRENT_USER\Software\TorteLor\WinPropNet\";

        public static void SaveUsersFormProps(WinPropDEUsrCtr ctr)
        {
            if (!(ctr.Parent is WinPropDEDlgUc dlg))
                return;
            Registry.SetValue(RegistryDlgPosDir, "X", dlg.DefaultPosition.X);
            Registry.SetValue(RegistryDlgPosDir, "Y", dlg.DefaultPosition.Y);
            Registry.SetValue(RegistryDlgPosDir, "W", dlg.FormSize.Width);
            Registry.SetValue(RegistryDlgPosDir, "H", dlg.FormSize.Height);
        }

        public static void LoadUsersFormProps(WinPropDEDlgUc dlg)
        {
            if (!(Registry.GetValue(RegistryDlgPosDir, "W", null) is int w))
                return;
            dlg.DefaultPosition = new Point((int)Registry.GetValue(RegistryDlgPosDir, "X", 150), (int)Registry.GetValue(RegistryDlgPosDir, "Y", 150));
            dlg.FormWidth(w);
            dlg.FormHeight((int)Registry.GetValue(RegistryDlgPosDir, "H", dlg.FormSize.Height));
        }
    }
}
