// Example host for the IIS web parts (065 handler, 034 .ashx handlers, 074 ASMX services): does IIS's and ASP.NET's part.
// It makes an application domain for the web application with its web.config, starts the application (Global's
// Application_Start, as on the first request), builds one request (query string, optional POST body, the caller's Windows
// identity as Windows authentication would), hands it to the named handler (ProcessRequest) or, for an ASMX service,
// calls the named web method with the given arguments, and prints the response (status, content type, body or SOAP fault).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Xml.Serialization;

namespace WebHandlerHost
{
    /// <summary>A request on the local port with an optional POST body.</summary>
    internal class Request : SimpleWorkerRequest
    {
        /// <summary>
        /// UTF-8 bytes of the POST body, or null for a GET. Whether it is null sets the verb, the
        /// body headers and the preloaded body below.
        /// </summary>
        private readonly byte[] _body;
        private readonly int _port;

        /// <summary>
        /// The base request writes the response into output, which Run reads back as the body.
        /// </summary>
        public Request(string page, string query, string body, int port, TextWriter output)
            : base(page, query, output)
        {
            _body = body == null ? null : Encoding.UTF8.GetBytes(body);
            _port = port;
        }

        /// <summary>
        /// With a body the request is a POST; without one it is a GET.
        /// </summary>
        public override string GetHttpVerbName() => _body == null ? "GET" : "POST";
        public override int GetLocalPort() => _port;
        /// <summary>
        /// Content-Length and Content-Type are reported only when a body is present, the type being
        /// "text/xml". All other headers come from the base request.
        /// </summary>
        public override string GetKnownRequestHeader(int index) =>
            index == HeaderContentLength && _body != null ? _body.Length.ToString(CultureInfo.InvariantCulture)
            : index == HeaderContentType && _body != null ? "text/xml" : base.GetKnownRequestHeader(index);
        /// <summary>
        /// The whole body is handed over at once, and the next line tells ASP.NET that nothing more
        /// is to be read.
        /// </summary>
        public override byte[] GetPreloadedEntityBody() => _body;
        public override bool IsEntireEntityBodyIsPreloaded() => _body != null;
    }

    /// <summary>
    /// As a MarshalByRefObject, CreateApplicationHost can build it inside the web application's
    /// domain. Serve then calls Run through a proxy, so only the strings and the port cross the
    /// boundary.
    /// </summary>
    public class Runner : MarshalByRefObject
    {
        /// <summary>
        /// Every failure is returned as an "HTTP 500 ..." string rather than thrown, so Main only
        /// ever inspects a string.
        /// </summary>
        public string Run(string assemblyPath, string typeName, string query, string body, int port, string[] methodArgs)
        {
            var assembly = Assembly.LoadFrom(assemblyPath);
            var output = new StringWriter();
            // The virtual page is the type name plus ".ashx", so "Ns.Handler" becomes
            // "Ns.Handler.ashx".
            var context = new HttpContext(new Request(typeName + ".ashx", query, body, port, output));
            // Set before Application_Start so that code reading HttpContext.Current there and in
            // the handler sees this request.
            HttpContext.Current = context;
            context.User = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            try
            {
                // Every HttpApplication subclass in the assembly is started. LoadableTypes still
                // yields the loadable types when some fail to load.
                foreach (var type in LoadableTypes(assembly).Where(t => typeof(HttpApplication).IsAssignableFrom(t)))
                {
                    var application = Activator.CreateInstance(type);
                    // Looked up public or not and called as (sender, EventArgs). Types without it
                    // are skipped; if it takes other parameters, Invoke throws and the catch below
                    // reports it.
                    type.GetMethod("Application_Start", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                        ?.Invoke(application, new object[] { application, EventArgs.Empty });
                }
                // Passing true makes a missing type throw, which is reported as HTTP 500.
                var target = Activator.CreateInstance(assembly.GetType(typeName, true));
                if (target is IHttpHandler handler)
                {
                    handler.ProcessRequest(context);
                    // Flush pushes the buffered response into output before it is read.
                    context.Response.Flush();
                    // For example, "HTTP 200 text/plain" followed by a newline and the body.
                    return $"HTTP {context.Response.StatusCode} {context.Response.ContentType}\n{output}";
                }
                // methodArgs[0] names the method and the rest are its arguments. ["Add","1","2"]
                // picks the first public method named Add with two parameters; no match makes
                // First throw, which is reported as HTTP 500.
                var method = target.GetType().GetMethods().First(m => m.Name == methodArgs[0] && m.GetParameters().Length == methodArgs.Length - 1);
                // Each string is converted to the type of the parameter at the same position.
                var arguments = method.GetParameters().Select((p, i) => Convert(methodArgs[i + 1], p.ParameterType)).ToArray();
                object result = method.Invoke(target, arguments);
                // A void method has no body to report.
                if (method.ReturnType == typeof(void))
                    return "HTTP 200 (no result)";
                var xml = new StringWriter();
                // The return value is serialized with the method's declared return type.
                new XmlSerializer(method.ReturnType).Serialize(xml, result);
                return "HTTP 200 text/xml\n" + xml;
            }
            catch (TargetInvocationException ex) when (ex.InnerException is System.Web.Services.Protocols.SoapException fault)
            {
                // Invoke wraps the web method's SoapException, so the filter unwraps it and
                // reports its fault code name and message.
                return $"HTTP 500 SOAP fault {fault.Code.Name}: {fault.Message}";
            }
            catch (Exception ex)
            {
                // Other failures from Invoke are unwrapped too, so the report names the exception
                // the handler or method threw.
                var error = ex is TargetInvocationException ? ex.InnerException : ex;
                return $"HTTP 500 {error.GetType().FullName}: {error.Message}";
            }
        }

        /// <summary>
        /// Null entries in ex.Types are the types that failed to load; the rest are still used.
        /// </summary>
        private static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null).ToArray();
            }
        }

        /// <summary>
        /// Arrays arrive comma-separated and convert element by element, empty entries dropped, so
        /// "1,,2" for int[] gives {1, 2}. The literal "null" gives null. Guid and enums are parsed
        /// directly, and everything else goes through ChangeType with the invariant culture, so
        /// "1.5" is a double everywhere.
        /// </summary>
        private static object Convert(string value, Type type)
        {
            if (type.IsArray)
                return CreateArray(value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => Convert(v, type.GetElementType())).ToArray(), type.GetElementType());
            if (value == "null")
                return null;
            if (type == typeof(Guid))
                return Guid.Parse(value);
            if (type.IsEnum)
                return Enum.Parse(type, value);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static Array CreateArray(object[] values, Type elementType)
        {
            // Invoke needs a typed array such as int[] rather than object[], so Array.Copy unboxes
            // each value into one.
            var array = Array.CreateInstance(elementType, values.Length);
            Array.Copy(values, array, values.Length);
            return array;
        }
    }

    public static class Program
    {
        private const string Usage = "usage: WebHandlerHost [--config web.config] [--port n] [--post body|@file] <assembly> <type> [query|-] [web method args...]";

        /// <summary>Serves one request of the web application whose assembly is given; the response as text.</summary>
        public static string Serve(string assembly, string typeName, string query, string config, string body, int port, string[] methodArgs)
        {
            // The web application's folder as IIS has it: web.config, and the application's assemblies (with this host's) in bin.
            string assemblyPath = Path.GetFullPath(assembly);
            // Every call gets its own temporary folder with a GUID in its name, so parallel runs
            // do not share files.
            string appPath = Path.Combine(Path.GetTempPath(), "WebHandlerHost-" + Guid.NewGuid().ToString("N"));
            string binPath = Path.Combine(appPath, "bin");
            Directory.CreateDirectory(binPath);
            // Every file beside the assembly is copied into bin, so its dependencies resolve in
            // the new domain.
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(assemblyPath)))
                File.Copy(file, Path.Combine(binPath, Path.GetFileName(file)), true);
            // The host's own assembly goes into bin so the new domain can load the Runner type.
            File.Copy(typeof(Runner).Assembly.Location, Path.Combine(binPath, Path.GetFileName(typeof(Runner).Assembly.Location)), true);
            // Without --config the application has no web.config.
            if (config != null)
                File.Copy(config, Path.Combine(appPath, "web.config"), true);
            // Creates the application domain rooted at appPath with virtual path "/", and returns
            // a proxy to a Runner inside it.
            var runner = (Runner)ApplicationHost.CreateApplicationHost(typeof(Runner), "/", appPath);
            try
            {
                // The bin copy is loaded, not the original file, so the assembly runs from the
                // application's bin as under IIS.
                return runner.Run(Path.Combine(binPath, Path.GetFileName(assemblyPath)), typeName, query, body, port, methodArgs);
            }
            finally
            {
                // The temporary folder is removed whether or not Run throws.
                Directory.Delete(appPath, true);
            }
        }

        private static int Main(string[] args)
        {
            string config = null, body = null;
            int port = 80;
            int i = 0;
            // Options are read in pairs while an argument starts with "--" and has a value after
            // it; an unknown option is skipped along with its value. With "--port 8080 --post
            // @req.xml App.dll Ns.Svc", port is 8080, the body comes from req.xml and i ends at 4.
            for (; i + 1 < args.Length && args[i].StartsWith("--", StringComparison.Ordinal); i += 2)
            {
                if (args[i] == "--config") config = Path.GetFullPath(args[i + 1]);
                else if (args[i] == "--port") port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
                else if (args[i] == "--post") body = args[i + 1].StartsWith("@", StringComparison.Ordinal) ? File.ReadAllText(args[i + 1].Substring(1)) : args[i + 1];
            }
            // At least the assembly and the type have to follow the options.
            if (args.Length - i < 2)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            // A third positional argument is the query, and "-" or its absence gives an empty one,
            // so method arguments can follow without a query. Method arguments start after it.
            string result = Serve(args[i], args[i + 1], args.Length - i > 2 && args[i + 2] != "-" ? args[i + 2] : string.Empty, config, body, port, args.Skip(i + 3).ToArray());
            Console.WriteLine(result);
            // Exit code 0 only for an HTTP 200 result, 1 for any HTTP 500, and 2 for usage errors.
            return result.StartsWith("HTTP 200", StringComparison.Ordinal) ? 0 : 1;
        }
    }
}
