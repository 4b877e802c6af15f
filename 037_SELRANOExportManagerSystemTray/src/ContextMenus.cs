/*
 * Builds the tray icon's right-click menu and keeps it in step with the Windows service's state.
 * Create fills the menu once with these entries: a disabled status line, start, stop and restart
 * commands, launchers for the data manager and settings tool, read-only register and version
 * lines, a log-folder entry and Exit. It stores the items that change later, and
 * refreshServiceState updates them in place. The click handlers hand the real work to static
 * methods of ExportManagerServerManagerIcon. That class's polling thread calls refreshServiceState
 * whenever the observed status changes, so Create must have run before the first refresh.
 */
namespace SELRANO.ExportManager.SystemTray
{
  using SELRANO.ExportManager.Shared;
  using SELRANO.ExportManager.Shared.Configuration;
  using SELRANO.ExportManager.Shared.Logging;
  using System;
  using System.Diagnostics;
  using System.Reflection;
  using System.ServiceProcess;
  using System.Windows.Forms;

  internal class ContextMenus
  {
    /// <summary>
    /// Create appends to this single strip without clearing it, so calling Create twice would
    /// duplicate every item.
    /// </summary>
    private ContextMenuStrip menu = new ContextMenuStrip();
    private bool isAboutLoaded;

    /// <summary>
    /// These items are kept as fields because refreshServiceState changes their text and enabled
    /// state after Create returns. registerItem stays null if building it in Create threw.
    /// </summary>
    private ToolStripMenuItem statusItem;
    private ToolStripMenuItem startItem;
    private ToolStripMenuItem stopItem;
    private ToolStripMenuItem restartItem;
    private ToolStripMenuItem registerItem;
    /// <summary>
    /// This is the same NotifyIcon the owner displays; refreshServiceState swaps its Icon to match
    /// the service status.
    /// </summary>
    private NotifyIcon ni;

    public ContextMenus(NotifyIcon ni)
    {
      this.ni = ni;
    }

    public ContextMenuStrip Create()
    {
      ToolStripMenuItem item;

      // Service dynamic state
      statusItem = new ToolStripMenuItem();
      // The initial text comes from a direct status query, such as "Service Running"; later text
      // comes only through refreshServiceState.
      statusItem.Text = "Service " + ExportManagerServerManagerIcon.getActualServiceStatus().ToString();

      // It is disabled so it reads as a label rather than a command.
      statusItem.Enabled = false;
      menu.Items.Add(statusItem);

      ToolStripSeparator ts = new ToolStripSeparator();
      menu.Items.Add(ts);

      // Start, stop and restart stay enabled until refreshServiceState first runs. The poller
      // starts from Stopped, so a service already stopped at launch never triggers that first
      // refresh and all three remain enabled.
      this.startItem = new ToolStripMenuItem();
      this.startItem.Text = "Start Export Manager Service";
      this.startItem.Click += StartService_Click;
      menu.Items.Add(startItem);

      // Stop
      this.stopItem = new ToolStripMenuItem();
      this.stopItem.Text = "Stop Export Manager Service";
      this.stopItem.Click += StopService_Click;
      menu.Items.Add(stopItem);

      // Restart
      this.restartItem = new ToolStripMenuItem();
      this.restartItem.Text = "Restart Export Manager Service";
      this.restartItem.Click += RestartService_Click;
      menu.Items.Add(restartItem);

      ts = new ToolStripSeparator();
      menu.Items.Add(ts);

      item = new ToolStripMenuItem();
      item.Text = "Exported Data Manager";
      item.Click += ExportDataManager_Click;
      menu.Items.Add(item);

      // Settings
      item = new ToolStripMenuItem();
      item.Text = "Export Manager Service Settings";
      // Despite its name, About_Click opens the settings tool, and only while the service reports
      // Stopped.
      item.Click += About_Click;
      menu.Items.Add(item);

      ts = new ToolStripSeparator();
      menu.Items.Add(ts);

      // Register Info
      try
      {
        // The path is the folder and file name joined directly. A null result keeps the fallback
        // text. Any exception here leaves the register line out of the menu and registerItem null.
        ExportServerService registerInfo = LocalConfigReaderWriter.ReadLocalServerConfiguration(ExportManagerConfiguration.confPath + ExportManagerConfiguration.confServerIdFile);
        string registerString = "Actually not registered!";
        if (registerInfo != null)
        {
          registerString = "Name: " + registerInfo.Name + " ID: " + registerInfo.ServerId.ToString();
        }

        this.registerItem = new ToolStripMenuItem();
        this.registerItem.Text = registerString;
        this.registerItem.Enabled = false;
        menu.Items.Add(registerItem);
      }
      catch (Exception) { }

      // Version Export Manager Service
      try
      {
        item = new ToolStripMenuItem();
        // The version is read from the service executable in the process's current directory, not
        // from AssemblyDirectory. If the file is missing or has no product version, the exception
        // is caught and the line is omitted.
        item.Text = "Version: " + FileVersionInfo.GetVersionInfo(Environment.CurrentDirectory + @"\ExportManagerService.exe").ProductVersion.ToString();
        item.Enabled = false;
        menu.Items.Add(item);
      }
      catch (Exception) { }

      // Log folder
      item = new ToolStripMenuItem();
      item.Text = "Open Log folder";
      item.Enabled = true;
      item.Click += OpenLogFolder_Click;
      menu.Items.Add(item);

      ts = new ToolStripSeparator();
      menu.Items.Add(ts);

      // Versions
      string assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
      item = new ToolStripMenuItem();
      item.Text = "Version: " + assemblyVersion;
      item.Enabled = false;
      menu.Items.Add(item);

      ts = new ToolStripSeparator();
      menu.Items.Add(ts);

      // Exit
      item = new ToolStripMenuItem();
      item.Text = "Exit Export Manager Service Manager ";
      item.Click += Exit_Click;
      menu.Items.Add(item);

      return menu;
    }

    private void OpenLogFolder_Click(object sender, EventArgs e)
    {
      // The shared logger is initialized for the service environment first, so getLoggingInstance
      // returns an instance whose LogDirectory is then opened in Explorer.
      Logging.Initialize(Logging.LogEnvironment.Service, true);
      Process.Start("explorer.exe", Logging.getLoggingInstance().LogDirectory);
    }

    /// <summary>
    /// Running enables Stop and Restart, and Stopped enables only Start. Any transitional state,
    /// such as StartPending, disables all three and shows the starting icon. The register line is
    /// re-read on every call, so registration made while the tray runs appears here. If
    /// registerItem is null because Create could not build it, the resulting exception is
    /// swallowed.
    /// </summary>
    public void refreshServiceState(ServiceControllerStatus status)
    {
      statusItem.Text = "Service " + status.ToString();
      if (status == ServiceControllerStatus.Running)
      {
        startItem.Enabled = false;
        restartItem.Enabled = true;
        stopItem.Enabled = true;
        ni.Icon = Properties.Resource.exporter_running;
      }
      else if (status == ServiceControllerStatus.Stopped)
      {
        startItem.Enabled = true;
        restartItem.Enabled = false;
        stopItem.Enabled = false;
        ni.Icon = Properties.Resource.exporter_stopped;
      }
      else
      {
        startItem.Enabled = false;
        restartItem.Enabled = false;
        stopItem.Enabled = false;
        ni.Icon = Properties.Resource.exporter_starting;
      }

      try
      {
        // Refresh RegisterInfo
        ExportServerService registerInfo = LocalConfigReaderWriter.ReadLocalServerConfiguration(ExportManagerConfiguration.confPath + ExportManagerConfiguration.confServerIdFile);
        string registerString = "Actually not registered!";
        if (registerInfo != null)
        {
          registerString = "Name: " + registerInfo.Name + " ID: " + registerInfo.ServerId.ToString();
        }
        this.registerItem.Text = registerString;
      }
      catch (Exception) { }
    }

    /// <summary>
    /// The menu shows a temporary label and pumps messages so it repaints, then blocks in
    /// StartService until the helper process exits. The real status text returns once the poller
    /// sees the change.
    /// </summary>
    private void StartService_Click(object sender, EventArgs e)
    {
      menu.Visible = true;
      statusItem.Text = "Starting Service";
      Application.DoEvents();
      ExportManagerServerManagerIcon.StartService();
      menu.Visible = true;
      Application.DoEvents();
    }

    /// <summary>
    /// This follows the same sequence as the start handler, using StopService.
    /// </summary>
    private void StopService_Click(object sender, EventArgs e)
    {
      menu.Visible = true;
      statusItem.Text = "Stopping Service";
      Application.DoEvents();
      ExportManagerServerManagerIcon.StopService();
      menu.Visible = true;
      Application.DoEvents();
    }

    /// <summary>
    /// This follows the same sequence as the start handler, using RestartService.
    /// </summary>
    private void RestartService_Click(object sender, EventArgs e)
    {
      menu.Visible = true;
      statusItem.Text = "Restarting Service";
      Application.DoEvents();
      ExportManagerServerManagerIcon.RestartService();
      menu.Visible = true;
      Application.DoEvents();
    }

    private void ExportDataManager_Click(object sender, EventArgs e)
    {
      ExportManagerServerManagerIcon.StartExportDataManager();
    }

    private void About_Click(object sender, EventArgs e)
    {
      if (!this.isAboutLoaded)
      {
        // getActualServiceStatus also returns Stopped when the service cannot be found or queried,
        // so the settings tool launches in that case too.
        if (ExportManagerServerManagerIcon.getActualServiceStatus() == ServiceControllerStatus.Stopped)
        {
          ExportManagerServerManagerIcon.StartConfigurationAsAdmin();
        }
        else
        {
          MessageBox.Show(null, "Stop the Export Manager Service instance before changing settings.", "Export Manager Service Running", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }

    private void Exit_Click(object sender, EventArgs e)
    {
      // Exit only ends the message loop; the polling loop stops only through
      // ExportManagerServerManagerIcon.Dispose.
      Application.Exit();
    }

    private delegate void refreshServiceStateDelegate(ServiceControllerStatus status);
  }
}
