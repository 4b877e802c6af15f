/*
 * Gates a recorder wizard page on which server type is installed and which type the user chose.
 * Before the page activates, manufacturer mode skips the page. A machine with neither service
 * installed passes through. An installed failover allows only a failover install, and an installed
 * recorder allows only a recorder install. Any other combination logs all parameters and throws a
 * UI error. Leaving the page skips the base checks when the installer is known not to be connected
 * to a server.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using VideoOS.Installer.Common;
using VideoOS.Installer.Common.Utilities;
using VideoOS.Installer.UI.Framework;
using VideoOS.Installer.UI.Framework.PageActions;
using Resources = VideoOS.Installer.RecorderPlugins.Properties.Resources;

namespace VideoOS.Installer.RecorderPlugins
{
  public abstract class RecorderFinalizeModePageActionBase : ServerSelectionPageActionsBase
  {
    private IGlobalData globalData;
    private IPluginUtilities pluginUtilities;
    private ILogManager logManager;

    /// <summary>
    /// Public path used by the wizard: real global data, the plugin utilities singleton and the log
    /// wrapper.
    /// </summary>
    protected RecorderFinalizeModePageActionBase() :
      this(new GlobalDataWrapper(), PluginUtilities.Instance, new LogManagerWrapper())
    { }

    /// <summary>
    /// Internal so the three dependencies can be replaced without touching the static installer
    /// state.
    /// </summary>
    internal RecorderFinalizeModePageActionBase(IGlobalData globalData, IPluginUtilities pluginUtilities, ILogManager logManager)
    {
      this.globalData = globalData;
      this.pluginUtilities = pluginUtilities;
      this.logManager = logManager;
    }

    #region Public / PageAction methods
    public override bool BeforeActivatePage(Dictionary<string, string> parameters)
    {
      // This check runs before the null check, so in manufacturer mode a null dictionary returns
      // false instead of throwing.
      if (globalData.GetValueAsBoolean("HARDWARE-MANUFACTURER-MODE"))
        return false;

      if (parameters == null)
        throw new ArgumentNullException("parameters");

      return CheckServerTypeValidity(parameters);
    }

    private bool CheckServerTypeValidity(Dictionary<string, string> parameters)
    {
      PluginUtilities.CalbeviaServerTypes serverTypes = pluginUtilities.InstalledCalbeviaServices();

      bool hasFailover = serverTypes.HasFlag(PluginUtilities.CalbeviaServerTypes.Failover);
      bool hasRecorder = serverTypes.HasFlag(PluginUtilities.CalbeviaServerTypes.RecordingServer);

      if (!hasFailover && !hasRecorder)
      {
        logManager.Write("Blank system - neither failover or recording server installed: installation permitted");
        return base.BeforeActivatePage(parameters);
      }

      // When both services are present, this failover branch wins, so only a failover install is
      // accepted.
      if (hasFailover)
      {
        logManager.Write("Failover service is installed - checking if user selected failover installation, else installation will be aborted");
        if (pluginUtilities.FailoverInstallation)
        {
          return base.BeforeActivatePage(parameters);
        }
      }
      else
      {
        logManager.Write("Recording server is installed - checking if user selected recording server installation. If not, installation will be aborted");
        if (!pluginUtilities.FailoverInstallation)
        {
          return base.BeforeActivatePage(parameters);
        }
      }

      // Every key/value pair is logged as "(key,value)" on its own line, then the user-facing
      // error aborts the page.
      StringBuilder paramBuilder = new StringBuilder("Install error :  Could not install selected type of server." + "\n" + "\n" + "Parameters :" + "\n ");
      foreach (KeyValuePair<string, string> kvp in parameters)
      {
        paramBuilder.AppendFormat(CultureInfo.InvariantCulture, "({0},{1})\n", kvp.Key, kvp.Value);
      }
      logManager.Write(paramBuilder.ToString());

      throw new UIFrameworkErrorException(Resources.ErrorMessage_MustInstallBeforeChangingTracks);
    }

    public override bool BeforeLeavePage(Dictionary<string, string> parameters)
    {
      if (parameters == null)
        throw new ArgumentNullException("parameters");

      // Only an explicit false skips the base check; a missing parameter or a true value falls
      // through to the base.
      if (GlobalData.HasParameter("CONNECTEDTOSERVER") && GlobalData.GetValueAsBoolean("CONNECTEDTOSERVER") == false)
        return true;

      return base.BeforeLeavePage(parameters);

    }
    #endregion
  }
}
