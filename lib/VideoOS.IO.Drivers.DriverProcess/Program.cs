using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using VideoOS.Diagnostics.Logging;
using VideoOS.IO.Drivers.DriverFrameworkProcess;
using VideoOS.IO.Drivers.DriverFrameworkProcess.Utility;
using VideoOS.IO.Drivers.DriverFrameworkShared;

namespace VideoOS.IO.Drivers.DriverProcess
{
    /// <summary>
    /// Starts one driver process: builds the driver context from the start-up arguments and serves
    /// the driver process service until it has been idle for its timeout.
    /// Arguments: &lt;instance id&gt; &lt;DriverListMode|SingleDriverMode&gt; [&lt;plug-in driver file (.def or .dll)&gt;].
    /// Exit codes: 0 served until idle, 2 bad arguments, 3 no driver in the file, 4 the service can't open.
    /// </summary>
    public static class Program
    {
        /// <summary>The TCP ports the instances' endpoints are spread over.</summary>
        public const int FirstPort = 52400, PortCount = 1000;
        public static int Main(string[] args)
        {
            var log = LogManager.GetLogger("DriverProcess");
            DriverProcessArguments arguments;
            try
            {
                arguments = ParseArguments(args);
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("Usage: VideoOS.IO.Drivers.DriverProcess.exe <instance id> <DriverListMode|SingleDriverMode> [<plug-in driver file>]");
                return 2;
            }

            var context = CreateContext(log, arguments);
            if (context == null)
            {
                Console.Error.WriteLine("No driver found in " + arguments.PluginDriverName);
                return 3;
            }

            var address = ServiceAddress(arguments.InstanceId);
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Driver process {0} ({1}) serving {2} at {3}", arguments.InstanceId, arguments.DriverProcessMode,
                context.DriverDefinition?.DriverInfo.Name ?? "the driver list", address));
            return Serve(context, address) ? 0 : 4;
        }

        /// <summary>
        /// The instance's endpoint where named pipes are not served (Mono): its id as the path, as in the pipe address,
        /// on a port taken from the id, so processes with other ids listen side by side. The caller builds it the same way.
        /// </summary>
        public static Uri ServiceAddress(Guid instanceId)
        {
            var port = FirstPort + (int)(BitConverter.ToUInt32(instanceId.ToByteArray(), 12) % PortCount);
            return new Uri(string.Format(CultureInfo.InvariantCulture, "net.tcp://127.0.0.1:{0}/{1}", port, instanceId));
        }

        /// <summary>
        /// Serves as DriverProcess.Execute does, with the instance's TCP address as a second base address (the App.config
        /// endpoint is relative to it), until the service has been idle for its timeout. False when the service can't open.
        /// </summary>
        public static bool Serve(DriverContext context, Uri address)
        {
            var host = new ServiceHostProxy(typeof(DriverProcessServiceImplementation),
                new Uri(string.Format(CultureInfo.InvariantCulture, "net.pipe://localhost/{0}", context.Id)), address);
            var service = new DriverProcessService(context, host);
            try
            {
                service.Start();
            }
            catch (Exception e)
            {
                context.Log.LogError("The driver process service can't open at {0}: {1}", address, e);
                Console.Error.WriteLine(string.Format(CultureInfo.InvariantCulture, "The driver process service can't open at {0}: {1}", address, e.Message));
                return false;
            }
            using (host)
            using (service)
            {
                while (service.IsAlive())
                    Thread.Sleep(1000);
            }
            return true;
        }

        public static DriverProcessArguments ParseArguments(string[] args)
        {
            if (args == null || args.Length < 2)
                throw new ArgumentException("The instance id and the mode are needed");
            if (!Guid.TryParse(args[0], out var instanceId))
                throw new ArgumentException("Not an instance id: " + args[0]);
            if (!Enum.TryParse(args[1], true, out DriverProcessMode mode) || mode == DriverProcessMode.None || !Enum.IsDefined(typeof(DriverProcessMode), mode))
                throw new ArgumentException("Not a driver process mode: " + args[1]);
            if (mode == DriverProcessMode.SingleDriverMode && args.Length < 3)
                throw new ArgumentException("SingleDriverMode needs the plug-in driver file");

            return new DriverProcessArguments
            {
                InstanceId = instanceId,
                DriverProcessMode = mode,
                PluginDriverName = mode == DriverProcessMode.SingleDriverMode ? args[2] : null
            };
        }

        /// <summary>
        /// In single driver mode the first driver of the named file is hosted; null when it holds none.
        /// In driver list mode no driver is hosted and only the driver list is served.
        /// </summary>
        public static DriverContext CreateContext(ILog log, DriverProcessArguments arguments)
        {
            if (arguments.DriverProcessMode != DriverProcessMode.SingleDriverMode)
                return new DriverContext(log, null, arguments.InstanceId, null);

            var errorLogger = new ReflectionExceptionLogger(log, "Driver load: {0}");
            var loader = new PluginLoader(new PluginDefinitionFileReader(), new PluginDllReader(errorLogger), errorLogger);
            var plugin = loader.FindPlugins(arguments.PluginDriverName).FirstOrDefault();
            return plugin == null ? null : new DriverContext(log, plugin.DriverDefinition, arguments.InstanceId, plugin.FullDefFileName);
        }
    }
}
