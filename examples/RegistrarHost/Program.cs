// Example host for the registrar plug-ins (parts 032, 068, 069, 083, 112): does the server configurator's part.
// It loads a registrar assembly, creates the named registrar class with its public parameterless constructor,
// and runs one step sequence (Initialize, Pre..., the step, Post...) the way the configurator does, logging to the console.
using System;
using System.Reflection;
using VideoOS.ServerConfigurator.CertificateRegistration;

namespace RegistrarHost
{
    /// <summary>
    /// Implements ILogger by writing each message to the console after a fixed-width level tag.
    /// </summary>
    internal class ConsoleLogger : ILogger
    {
        public void LogDebug(string message) => Console.WriteLine("DEBUG " + message);
        public void LogInfo(string message) => Console.WriteLine("INFO  " + message);
        public void LogWarning(string message) => Console.WriteLine("WARN  " + message);
        public void LogError(string message) => Console.WriteLine("ERROR " + message);
    }

    internal static class Program
    {
        /// <summary>
        /// Argument positions are 0 assembly, 1 full type name, 2 command, and then the command's
        /// own arguments.
        /// </summary>
        private const string Usage = "usage: RegistrarHost <assembly> <registrar type> register-service <management server uri> <secure> [user password]\n" +
            "     | endpoint <on|off> [thumbprint] | client <identity provider uri> [user password]\n" +
            "     | system-config <old host> <configuration uri> <communication uri> <identity provider uri> [user password]\n" +
            "     | set-management-server <uri> | cleanup";

        private static int Main(string[] args)
        {
            // Only the first three arguments are checked. A command missing its own arguments
            // throws IndexOutOfRangeException when they are read.
            if (args.Length < 3)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            // GetType with throwOnError true throws if the type name is not found. CreateInstance
            // needs a public parameterless constructor.
            var type = Assembly.LoadFrom(args[0]).GetType(args[1], true);
            var registrar = Activator.CreateInstance(type);
            // Cred(i) builds a credential from args[i] and args[i+1] only when both exist. With
            // seven arguments, register-service uses args[5] and args[6]; with six, it gets null.
            Credential Cred(int i) => args.Length > i + 1 ? new Credential(args[i], args[i + 1]) : null;
            var logger = new ConsoleLogger();
            Status status;
            switch (args[2])
            {
                case "register-service":
                    // The cast throws InvalidCastException when the class does not implement the
                    // interface the command needs.
                    var register = (IRegisterService)registrar;
                    status = Run(register.Initialize(logger), register.PreRegisterService,
                        () => register.RegisterThisService(new Uri(args[3]), bool.Parse(args[4]), Cred(5)), register.PostRegisterService);
                    break;
                case "endpoint":
                    var endpoint = (IServerEndpointRegistration)registrar;
                    status = Run(endpoint.Initialize(logger), endpoint.PreExecute,
                        () => endpoint.RegisterEndpoint(args[3] == "on", args.Length > 4 ? args[4] : null), endpoint.PostExecute);
                    break;
                case "client":
                    var client = (IClientRegistrationV2)registrar;
                    status = Run(client.Initialize(logger), client.PreRegisterClient,
                        () => client.RegisterClient(Cred(4), new Uri(args[3])), client.PostRegisterClient);
                    break;
                case "system-config":
                    var system = (ISystemConfiguration)registrar;
                    status = Run(system.Initialize(logger), system.PreConfigureSystem,
                        () => system.ConfigureSystem(args[3], new Uri(args[4]), new Uri(args[5]), new Uri(args[6]), Cred(7)), system.PostConfigureSystem);
                    break;
                case "set-management-server":
                    var setServer = (ISetManagementServer)registrar;
                    status = Run(setServer.Initialize(logger), setServer.PreExecute, () => setServer.SetManagementServer(new Uri(args[3])), setServer.PostExecute);
                    break;
                case "cleanup":
                    // For cleanup, Initialize(ILogger) and a parameterless CleanUp are found by
                    // reflection, so no interface is required. CleanUp runs only if Initialize
                    // succeeded.
                    var initialize = registrar.GetType().GetMethod("Initialize", new[] { typeof(ILogger) });
                    var cleanup = registrar.GetType().GetMethod("CleanUp", Type.EmptyTypes);
                    status = (Status)initialize.Invoke(registrar, new object[] { logger });
                    if (status.StatusCode.IsSuccess())
                        status = (Status)cleanup.Invoke(registrar, null);
                    break;
                default:
                    Console.Error.WriteLine(Usage);
                    return 2;
            }
            Console.WriteLine("Result: " + status);
            // The exit code is 0 on success and 1 on any failing status.
            return status.StatusCode.IsSuccess() ? 0 : 1;
        }

        /// <summary>Stops at the first step that fails, as the configurator does.</summary>
        private static Status Run(Status initialized, Func<Status> pre, Func<Status> step, Func<Status> post)
        {
            // Initialize has already run, because the caller evaluates it when building the
            // arguments; Run only checks its result.
            if (!initialized.StatusCode.IsSuccess())
                return initialized;
            var status = pre();
            if (!status.StatusCode.IsSuccess())
                return status;
            // Post runs whenever Pre succeeded, even if the step failed, and a failed step's
            // status takes precedence. If the step fails and Post succeeds, the step's failure is
            // returned; if the step succeeds and Post fails, Post's failure is returned.
            status = step();
            var postStatus = post();
            return status.StatusCode.IsSuccess() ? postStatus : status;
        }
    }
}
