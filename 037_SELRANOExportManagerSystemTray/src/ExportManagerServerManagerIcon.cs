/*
 * Runs the tray icon for a Windows service. Display shows the NotifyIcon, attaches the menu built
 * by ContextMenus and starts a thread that polls the service status every 500 ms, passing each
 * change to the menu. Start, stop and restart are not done through ServiceController. Instead, a
 * helper executable in this assembly's folder is launched with the runas verb, and the call waits
 * for it to exit. The static helpers are shared with ContextMenus. Dispose clears isRunning to end
 * the polling loop, waits up to two seconds for it, then disposes the icon.
 */
namespace SELRANO.ExportManager.SystemTray
{
  using System;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Drawing;
  using System.IO;
  using System.Reflection;
  using System.ServiceProcess;
  using System.Threading;
  using System.Windows.Forms;
  using SELRANO.ExportManager.SystemTray.Properties;

  internal class ExportManagerServerManagerIcon : IDisposable
  {
    /// <summary>
    /// This name is used for status queries and passed as the helper's argument. The executable
    /// names are resolved against AssemblyDirectory.
    /// </summary>
    public static string SERVICE_NAME = "SmartExportManagerService";
    public static string SERVICE_MANAGER_APPLICATION = "Smart Export Service Manager.exe";
    public static string Configuration_MANAGER_APPLICATION = "Smart Export Manager Service Configuration.exe";
    public static string Export_DATA_MANAGER_APPLICATION = "Smart Export Data Manager.exe";

    private NotifyIcon ni = null;
    private Thread statusThread = null;
    private ContextMenus contextMenu;
    /// <summary>
    /// Holds the last status handed to the menu. Because it starts at Stopped, a service already
    /// stopped at launch produces no initial refresh.
    /// </summary>
    private ServiceControllerStatus actualStatus = ServiceControllerStatus.Stopped;
    /// <summary>
    /// Dispose clears this flag to end the polling loop.
    /// </summary>
    private bool isRunning = true;

    public ExportManagerServerManagerIcon()
    {
      ni = new NotifyIcon();
    }

    internal void Display()
    {
      ni.MouseClick += Ni_MouseClick;
      ni.MouseDoubleClick += Ni_MouseDoubleClick;
      ni.Icon = Resource.exporter;
      ni.Text = "Export Manager Service control";
      ni.Visible = true;

      // Attach context menu and create it for the first time
      contextMenu = new ContextMenus(ni);
      ni.ContextMenuStrip = contextMenu.Create();

      // A new Thread is a foreground thread by default, so the process keeps running until Dispose
      // stops the loop.
      ThreadStart start = new ThreadStart(checkServiceThread);
      this.statusThread = new Thread(start);
      this.statusThread.Start();
    }

    /// <summary>
    /// The menu is called only when the status differs from the last one, and the call happens on
    /// this polling thread. For example, Stopped, then StartPending, then Running gives two calls.
    /// </summary>
    private void checkServiceThread()
    {
      while (isRunning)
      {
        ServiceControllerStatus readStatus = getActualServiceStatus();
        if (readStatus != actualStatus)
        {
          actualStatus = readStatus;
          // Dynamically update the state in the menu
          contextMenu.refreshServiceState(this.actualStatus);
        }
        // sleep
        Thread.Sleep(500);
      }
    }

    /// <summary>
    /// Retrives the ServiceControllerStatus state of the ERManager Service
    /// </summary>
    public static ServiceControllerStatus getActualServiceStatus()
    {
      // A missing service, an access failure and an invalid operation all map to Stopped, so
      // callers cannot tell a stopped service from an absent one.
      try
      {
        using (ServiceController sc = new ServiceController(SERVICE_NAME))
        {
          return sc.Status;
        }
      }
      catch (System.ArgumentException)
      {
        return ServiceControllerStatus.Stopped;
      }
      catch (System.ComponentModel.Win32Exception)
      {
        return ServiceControllerStatus.Stopped;
      }
      catch (System.InvalidOperationException)
      {
        return ServiceControllerStatus.Stopped;
      }
    }

    /// <summary>
    /// Stops the ERManager Service
    /// </summary>
    public static void StopService()
    {
      // The runas verb may bring up a UAC prompt, and declining it raises Win32Exception, which is
      // swallowed like every other failure. WaitForExit blocks the calling thread, which is the UI
      // thread when a menu item calls this, until the helper ends.
      try
      {
        Process serviceController = new Process();
        ProcessStartInfo serviceStartInfo = new ProcessStartInfo();
        serviceStartInfo.FileName = AssemblyDirectory + "\\" + SERVICE_MANAGER_APPLICATION;
        serviceStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
        serviceStartInfo.CreateNoWindow = true;
        serviceStartInfo.Verb = "runas";
        // The helper receives the action verb followed by SERVICE_NAME, for example "stop " plus
        // the name.
        serviceStartInfo.Arguments = "stop " + SERVICE_NAME;
        serviceController.StartInfo = serviceStartInfo;
        serviceController.Start();
        serviceController.WaitForExit();
      }
      catch (System.ArgumentException)
      {
      }
      catch (System.ComponentModel.Win32Exception)
      {
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Restarts the ERManager Service
    /// </summary>
    public static void RestartService()
    {
      try
      {
        Process serviceController = new Process();
        ProcessStartInfo serviceStartInfo = new ProcessStartInfo();
        serviceStartInfo.FileName = AssemblyDirectory + "\\" + SERVICE_MANAGER_APPLICATION;
        serviceStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
        serviceStartInfo.CreateNoWindow = true;
        serviceStartInfo.Verb = "runas";
        // This uses the same elevated, hidden, waiting launch as StopService, only with the
        // restart verb.
        serviceStartInfo.Arguments = "restart " + SERVICE_NAME;
        serviceController.StartInfo = serviceStartInfo;
        serviceController.Start();
        serviceController.WaitForExit();
      }
      catch (System.ArgumentException)
      {
      }
      catch (System.ComponentModel.Win32Exception)
      {
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Starts the ERManager Service
    /// </summary>
    public static void StartService()
    {
      try
      {
        Process serviceController = new Process();
        ProcessStartInfo serviceStartInfo = new ProcessStartInfo();
        serviceStartInfo.FileName = AssemblyDirectory + "\\" + SERVICE_MANAGER_APPLICATION;
        serviceStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
        serviceStartInfo.CreateNoWindow = true;
        serviceStartInfo.Verb = "runas";
        // This uses the same elevated, hidden, waiting launch as StopService, only with the start
        // verb.
        serviceStartInfo.Arguments = "start " + SERVICE_NAME;
        serviceController.StartInfo = serviceStartInfo;
        serviceController.Start();
        serviceController.WaitForExit();
      }
      catch (System.ArgumentException)
      {
      }
      catch (System.ComponentModel.Win32Exception)
      {
      }
      catch (Exception)
      {
      }
    }

    private void Ni_MouseClick(object sender, MouseEventArgs e)
    {
    }

    /// <summary>
    /// Unlike the service helpers, the elevated configuration tool keeps a normal window. The call
    /// waits for the user to close it, blocking the caller meanwhile.
    /// </summary>
    internal static void StartConfigurationAsAdmin()
    {
      try
      {
        Process configurator = new Process();
        ProcessStartInfo configStartInfo = new ProcessStartInfo();
        configStartInfo.FileName = AssemblyDirectory + "\\" + Configuration_MANAGER_APPLICATION;
        configStartInfo.Verb = "runas";
        configurator.StartInfo = configStartInfo;
        configurator.Start();
        configurator.WaitForExit();
      }
      catch (System.ArgumentException)
      {
      }
      catch (System.ComponentModel.Win32Exception)
      {
      }
      catch (Exception)
      {
      }
    }

    private void Ni_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      StartExportDataManager();
    }

    /// <summary>
    /// The data manager launches without elevation and without waiting, so the caller returns at
    /// once. Double-clicking the icon and choosing the menu entry both end here.
    /// </summary>
    internal static void StartExportDataManager()
    {
      try
      {
        Process configurator = new Process();
        ProcessStartInfo configStartInfo = new ProcessStartInfo();
        configStartInfo.FileName = AssemblyDirectory + "\\" + Export_DATA_MANAGER_APPLICATION;
        configurator.StartInfo = configStartInfo;
        configurator.Start();
      }
      catch (System.ArgumentException)
      {
      }
      catch (System.ComponentModel.Win32Exception)
      {
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Join waits at most 2000 ms, while the loop checks isRunning every 500 ms. If Display was
    /// never called, statusThread is null and only the icon is disposed.
    /// </summary>
    public void Dispose()
    {
      if (this.statusThread != null)
      {
        this.isRunning = false;
        // join
        try
        {
          this.statusThread.Join(2000);
        }
        catch (Exception)
        { }
      }
      ni.Dispose();
    }

    public static string AssemblyDirectory
    {
      get
      {
        // CodeBase is a file URI, so its path is taken through UriBuilder and unescaped (%20
        // becomes a space) before the directory is taken. The result is the running assembly's
        // folder, independent of the current directory.
        UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
        return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
      }
    }
  }
}
