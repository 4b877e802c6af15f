/*
 * Binds the finalize-mode server type checks to the page named ServerConfigurationPage.
 */
namespace VideoOS.Installer.RecorderPlugins
{
  public class ServerConfigurationPageAction : RecorderFinalizeModePageActionBase
  {
    public override string PageName
    {
      get { return "ServerConfigurationPage"; }
    }
  }

}
