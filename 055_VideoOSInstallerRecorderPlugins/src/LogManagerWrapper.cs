using LogManager = VideoOS.Installer.Logging.LogManager;

namespace VideoOS.Installer.RecorderPlugins
{
  /// <summary>
  /// Adapter that lets page actions log through the ILogManager interface.
  /// </summary>
  internal class LogManagerWrapper : ILogManager
  {
    public void Write(string logMessage)
    {
      LogManager.Write(logMessage);
    }
  }
}
