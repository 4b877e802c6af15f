using System.Reflection;

namespace VideoOS.Common.Integration.ServerAPI
{
    /// <summary>The product version a component was built for.</summary>
    public static class ServerVersion
    {
        /// <summary>The assembly's file version, else its assembly version (e.g. "23.2.30.1").</summary>
        public static string GetServerVersion(Assembly assembly)
        {
            var fileVersion = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>();
            return fileVersion != null ? fileVersion.Version : assembly.GetName().Version.ToString();
        }
    }
}
