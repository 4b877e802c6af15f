using System;
using System.Globalization;
using System.Linq;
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
    /// </summary>
    public static class Program
    {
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

            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Driver process {0} ({1}) serving {2}", arguments.InstanceId, arguments.DriverProcessMode,
                context.DriverDefinition?.DriverInfo.Name ?? "the driver list"));
            new DriverFrameworkProcess.DriverProcess(context).Execute();
            return 0;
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
