namespace SELRANO.ExportManager.SystemTray
{
  using System;
  using System.Windows.Forms;

  static class Program
  {
    /// <summary>
    /// Shows the tray icon and runs the message loop until the menu's Exit ends it.
    /// </summary>
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      using (ExportManagerServerManagerIcon icon = new ExportManagerServerManagerIcon())
      {
        icon.Display();
        Application.Run();
      }
    }
  }
}
