/*
 * Loads a signed OEM resource package from resources.xml and serves branding strings from it.
 * LoadAndValidate must succeed before the properties return real values. Until then, each property
 * returns its own name in brackets, because GetResourceString takes the calling property's name as
 * the resource key. DataDirectory combines the common application data folder with two of these
 * strings.
 */
namespace EventServerTaskPlugin
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Xml;

    using VideoOS.Utilities.OemResource;

    internal static class EventServerOemResources
    {
        private const string ResourceFilename = "resources.xml";

        /// <summary>
        /// Assigned only by LoadAndValidate after the signature check passes, and null until then.
        /// </summary>
        private static OemResourcePackage oemResourcePackage;

        public static string CompanyNameShort
        {
            get
            {
                // CallerMemberName supplies the property name CompanyNameShort as the lookup key.
                // The other properties work the same way.
                return GetResourceString();
            }
        }
        
        public static string CompanyName
        {
            get
            {
                return GetResourceString();
            }
        }

        public static string ProductStartMenuName
        {
            get
            {
                return GetResourceString();
            }
        }
        
        public static string EventServerApplicationNameShort
        {
            get
            {
                return GetResourceString();
            }
        }

        /// <summary>
        /// Example: with short names A and B, the result is the common application data folder
        /// followed by A and then B. Before loading, the bracketed property names are used instead.
        /// </summary>
        public static string DataDirectory
        {
            get
            {
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    CompanyNameShort,
                    EventServerApplicationNameShort);
            }
        }

        /// <summary>
        /// Looks beside the executing assembly first. If the file is not there, it uses the
        /// AppDomain base directory, or the relative search path when one is set, resolving a
        /// relative one against the base directory. The returned path itself is not checked for
        /// existence.
        /// </summary>
        private static string ResourceFilePath
        {
            get
            {
                var directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (!File.Exists(Path.Combine(directoryName, ResourceFilename)))
                {
                    directoryName = AppDomain.CurrentDomain.BaseDirectory;

                    // In case the resource file is not found in our normal location, also try to look in the
                    // RelativeSearchPath. The MS SQL CLR host does not set any of those.
                    if (AppDomain.CurrentDomain.RelativeSearchPath != null &&
                        AppDomain.CurrentDomain.RelativeSearchPath.Length > 0)
                    {
                        if (Path.IsPathRooted(AppDomain.CurrentDomain.RelativeSearchPath))
                        {
                            directoryName = AppDomain.CurrentDomain.RelativeSearchPath;
                        }
                        else
                        {
                            // convert relative path to absolute coordinates.
                            var di = new DirectoryInfo(
                                Path.Combine(
                                    directoryName,
                                    AppDomain.CurrentDomain.RelativeSearchPath));
                            directoryName = di.FullName;
                        }
                    }
                }

                return Path.Combine(directoryName, ResourceFilename);
            }
        }

        public static void LoadAndValidate()
        {
            var xmlDocument = new XmlDocument();
            // XmlDocument.Load throws if the file is missing or is not well-formed XML, and the
            // package stays unloaded.
            xmlDocument.Load(ResourceFilePath);

            var package = new OemResourcePackage(xmlDocument);
            // An invalid signature aborts loading before oemResourcePackage is assigned, so
            // later lookups never read from the rejected package.
            if (!package.ValidateSignature())
            {
                throw new SecurityException("The OEM resource file is signed with an invalid signature.");
            }

            oemResourcePackage = package;
        }

        /// <summary>
        /// Returns the bracketed name when nothing is loaded or the key is missing. A found item
        /// whose value is not a string yields null through the as cast.
        /// </summary>
        private static string GetResourceString([CallerMemberName] string name = "")
        {
            if (oemResourcePackage == null)
            {
                return "[" + name + "]";
            }

            var resourceItemBase = oemResourcePackage.GetResourceItem(name);
            if (resourceItemBase == null)
            {
                return "[" + name + "]";
            }

            return resourceItemBase.ResourceValueAsObject as string;
        }
    }
}
