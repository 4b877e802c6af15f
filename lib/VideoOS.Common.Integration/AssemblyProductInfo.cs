using System.Reflection;

namespace VideoOS.Common.Integration
{
    /// <summary>
    /// Version and build of the running product, taken from the program's assembly (the entry
    /// assembly, else this one): DisplayVersion is its informational version when it has one,
    /// else Major.Minor; Build is the build part of its version.
    /// </summary>
    public static class AssemblyProductInfo
    {
        private static Assembly ProductAssembly => Assembly.GetEntryAssembly() ?? typeof(AssemblyProductInfo).Assembly;

        public static string DisplayVersion
        {
            get
            {
                var informational = ProductAssembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
                if (!string.IsNullOrEmpty(informational?.InformationalVersion))
                    return informational.InformationalVersion;
                var version = ProductAssembly.GetName().Version;
                return version.Major + "." + version.Minor;
            }
        }

        public static string Build => ProductAssembly.GetName().Version.Build.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
