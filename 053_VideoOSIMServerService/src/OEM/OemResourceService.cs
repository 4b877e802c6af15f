using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using VideoOS.Utilities.OemResource;
using VideoOS.Utilities.OemResource.Converters;

namespace VideoOS.IM.Server.Service.OEM
{
    /// <summary>
    /// Provides the OEM resource strings.
    /// </summary>
    public sealed class OemResourceService : IOemResourceService
    {
        #region IOemResourceService
        [Annotations.NotNull]
        public string IncidentManagerApplicationName => GetResourceString();

        [Annotations.NotNull]
        public string CompanyNameShort => GetResourceString();

        [Annotations.NotNull]
        public string IncidentManagerApplicationNameLong => GetResourceString();

        [Annotations.NotNull]
        public string CommonApplicationDataFolder => Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CompanyNameShort), IncidentManagerApplicationName);
        #endregion IOemResourceService

        private const string ResourceFilename = "resources.xml";

        /// <summary>
        /// GetResourceString Oem.
        /// </summary>
        private static string GetResourceString([CallerMemberName] string name = "")
        {
            var resourceItem = _oemResourcePackage.Value.GetResourceItem(name);
            // Yields null when the resource value is not a string.
            return resourceItem.ResourceValueAsObject as string;
        }

        /// <summary>
        /// Get the full resource filepath,
        /// following the same principles as the File.Exists file path resolution.
        /// </summary>
        private static string ResourceFilePath
        {
            get
            {
                // Looks first beside the calling assembly, which here is this assembly because the
                // getter is only reached from the lazy loader.
                var path = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);

                if (!File.Exists(Path.Combine(path, ResourceFilename)))
                {
                    // The resource file is not located at the path. Try the application base directory instead.
                    path = AppDomain.CurrentDomain.BaseDirectory;
                    var relativeSearchPath = AppDomain.CurrentDomain.RelativeSearchPath;
                    if (!string.IsNullOrEmpty(relativeSearchPath))
                    {
                        // A rooted RelativeSearchPath replaces BaseDirectory; a relative one is
                        // appended to it and normalised.
                        if (Path.IsPathRooted(relativeSearchPath))
                        {
                            // Path variable is considered an absolute path, so it will not be combined with BaseDirectory
                            path = relativeSearchPath;
                        }
                        else
                        {
                            // Path variable is considered a relative path, and will be combined with BaseDirectory
                            path = new DirectoryInfo(Path.Combine(path, relativeSearchPath)).FullName;
                        }
                    }
                }

                return Path.Combine(path, ResourceFilename);
            }
        }

        #region Code use OemResource library
        /// <summary>
        /// A thread-safe singleton.
        /// </summary>
        /// <see cref="https://docs.microsoft.com/en-us/dotnet/framework/performance/singleton-pattern-thread-safety"/>
        /// <see cref="https://docs.microsoft.com/en-us/dotnet/framework/performance/lazy-initialization"/>
        private static readonly Lazy<OemResourcePackage> _oemResourcePackage = new Lazy<OemResourcePackage>(() =>
        {
            var xmlResource = new XmlDocument();
            xmlResource.Load(ResourceFilePath);

            return new OemResourcePackage(xmlResource);
        });
        #endregion Code use OemResource library

        public static IOemResourceService Instance => LazyInstance.Value;

        private static readonly Lazy<IOemResourceService> LazyInstance = new Lazy<IOemResourceService>(() => new OemResourceService());

        private OemResourceService() { }
    }
}
