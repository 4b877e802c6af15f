namespace VideoOS.Installer.RecorderPlugins
{
  /// <summary>
  /// The installer log as the page actions write to it (LogManagerWrapper forwards to the installer's LogManager).
  /// </summary>
  internal interface ILogManager
  {
    void Write(string logMessage);
  }
}
