using System;
using System.ServiceProcess;

namespace SELRANO.ExportManager.ServiceManager
{
    /// <summary>
    /// The elevated helper that the export manager's tray (037) starts, hidden, as
    /// "Smart Export Service Manager.exe start|stop|restart &lt;service name&gt;" and waits for.
    /// Exit code 0 when the service was told to, 1 when the service control failed, 2 for other arguments.
    /// </summary>
    internal static class Program
    {
        private static readonly TimeSpan StopTimeout = TimeSpan.FromSeconds(30);

        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: start|stop|restart <service name>");
                return 2;
            }
            try
            {
                using (var controller = new ServiceController(args[1]))
                {
                    switch (args[0].ToLowerInvariant())
                    {
                        case "start":
                            controller.Start();
                            break;
                        case "stop":
                            controller.Stop();
                            break;
                        case "restart":
                            if (controller.Status != ServiceControllerStatus.Stopped)
                            {
                                controller.Stop();
                                controller.WaitForStatus(ServiceControllerStatus.Stopped, StopTimeout);
                            }
                            controller.Start();
                            break;
                        default:
                            Console.Error.WriteLine("Unknown command: " + args[0]);
                            return 2;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                // ServiceController wraps the Win32 reason in the inner exception.
                Console.Error.WriteLine("{0} {1}: {2}", args[0], args[1], (ex.InnerException ?? ex).Message);
                return 1;
            }
        }
    }
}
