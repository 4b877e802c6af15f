/*
 * Loads an XML resource package once and reads named string values from it. The public property
 * calls GetResourceString, which reads the lazy package. The first such read loads the file at the
 * path that ResourceFilePath finds. That path is found beside the entry assembly first, and
 * otherwise under the app domain's base directory or its relative probing path. Constructing the
 * controller reads no file, so a missing or malformed file only shows up on the first property
 * read.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using VideoOS.Plugins.StickyNotes.SC.Presentation.Interfaces;
using VideoOS.Utilities.OemResource;

namespace VideoOS.Plugins.StickyNotes.SC.Presentation.Controllers
{
    internal class OemResourcesController : IOemResourcesController
    {
        private const string ResourceFilename = "resources.xml";

        /// <summary>
        /// The field is static, so every controller instance shares one package. The file is read
        /// when Value is first requested, not when the type or an instance is created.
        /// </summary>
        private static readonly Lazy<OemResourcePackage> _oemResourcePackage =
            new(() =>
            {
                XmlDocument xmlResource = new XmlDocument();
                xmlResource.Load(ResourceFilePath);
                return new OemResourcePackage(xmlResource);
            });

        public OemResourcesController()
        {
        }

        private static string ResourceFilePath
        {
            get
            {
                string basePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                // The fallback is used only when the file is missing beside the entry assembly's
                // location.
                if (!File.Exists(Path.Combine(basePath, ResourceFilename)))
                {
                    basePath = AppDomain.CurrentDomain.BaseDirectory;

                    // A rooted probing path is used as it is. A relative one is appended to the
                    // base directory and normalized by DirectoryInfo.FullName.
                    if (!string.IsNullOrEmpty(AppDomain.CurrentDomain.RelativeSearchPath))
                    {
                        if (Path.IsPathRooted(AppDomain.CurrentDomain.RelativeSearchPath))
                        {
                            basePath = AppDomain.CurrentDomain.RelativeSearchPath;
                        }
                        else
                        {
                            basePath = new DirectoryInfo(Path.Combine(basePath,
                                AppDomain.CurrentDomain.RelativeSearchPath)).FullName;
                        }
                    }
                }

                return Path.Combine(basePath, ResourceFilename);
            }
        }

        public string COMMON_SMARTCLIENT_APPNAME => GetResourceString(nameof(COMMON_SMARTCLIENT_APPNAME));

        /// <summary>
        /// The "as" cast returns null when the item's value is not a string.
        /// </summary>
        private static string GetResourceString(string name = "")
        {
            var item = _oemResourcePackage.Value.GetResourceItem(name);
            return item.ResourceValueAsObject as string;
        }
    }
}
