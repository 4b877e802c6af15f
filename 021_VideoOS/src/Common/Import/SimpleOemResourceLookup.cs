using System;
using System.IO;
using System.Reflection;
using System.Xml.XPath;

namespace VideoOS.Common.Import
{
    /// <summary>
    /// Handles the simple resource lookup from resource.
    /// </summary>
    internal class SimpleOemResourceLookup
    {
        /// <summary>
        /// Get the resource value using the key in the resources.xml file
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetRecourceString(string name)
        {
            // A null directory makes the lookup search beside the executing assembly first and
            // then under the AppDomain base or private bin path.
            return GetRecourceString(name, null);
        }

        /// <summary>
        /// Get the resource value using a specified OEM resource package folder
        /// </summary>
        /// <param name="name"></param>
        /// <param name="oemResourcePackageDir"></param>
        /// <returns></returns>
        public static string GetRecourceString(string name, string oemResourcePackageDir)
        {
            // Get the resources.xml file path
            string recourcePackageXmlPath = GetRecourcePackageXmlPath(oemResourcePackageDir);
            // Get the resource value node from the xml file
            XPathNavigator navigator = GetResourceValueNodeNavigator(name, recourcePackageXmlPath);
            //Convert to string via UTF8 encoding
            byte[] bytes = Convert.FromBase64String(navigator.InnerXml);
            // The stored value is Base64 of UTF-8 bytes, so a Value element holding plain text
            // throws FormatException here instead of coming back unchanged.
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Gets the <see cref="XPathNavigator"/> for a node in an xml file containing a resource value with a specific name.
        /// </summary>
        /// <param name="name">The name of the resource.</param>
        /// <param name="xmlPath">The path of the xml file containing the resource.</param>
        /// <returns>A <see cref="XPathNavigator"/> to the requested node.</returns>
        /// <exception cref="ResourceNotFoundException">Thrown if the resource could not be found in the file.</exception>
        private static XPathNavigator GetResourceValueNodeNavigator(string name, string xmlPath)
        {
            XPathDocument doc = new XPathDocument(xmlPath);
            XPathNavigator navigator = doc.CreateNavigator();
            XPathNavigator resourceValueNode = null;
            // Only resource items typed System.String are matched, so an item with the right name
            // but another Type is treated as absent.
            foreach (XPathNavigator item in navigator.Select("OemResourcePackage/ResourceItems/ResourceItem[@Type='System.String']"))
            {
                // A null name is compared as an empty string, so it matches an item whose Name
                // attribute is missing or empty.
                if (item.GetAttribute("Name", string.Empty) == (name ?? string.Empty))
                {
                    resourceValueNode = item.SelectSingleNode("Value");
                    // The first matching item wins, and later duplicates with the same name are
                    // ignored.
                    break;
                }
            }
            // This also fires when the item is found but has no Value child.
            if (resourceValueNode == null)
            {
                throw new ResourceNotFoundException("The resource with the name '" + name + "' could not be found");
            }
            return resourceValueNode;
        }

        /// <summary>
        /// Gets the path of the XML file containing the resources from an OEM resource package.
        /// </summary>
        /// <param name="oemResourcePackageDir">The directory containing the resource package.
        /// Can be null to indicate that the resources should be located relative to the executing code.</param>
        /// <returns>The path of the XML file containing the resources.</returns>
        /// <exception cref="FileNotFoundException">Thrown if the resource xml file could not be found in the specified path.</exception>
        private static string GetRecourcePackageXmlPath(string oemResourcePackageDir)
        {
            string recourcePackageXmlPath;

            if (string.IsNullOrEmpty(oemResourcePackageDir))
            {
                string packagePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The fallback is taken only when resources.xml is missing next to the assembly,
                // so a copy there always takes priority.
                if (!File.Exists(Path.Combine(packagePath, "resources.xml")))
                {
                    // It was not found beside the executing assembly, try to see if it is placed in the path relative to the search path of the current AppDomain.

                    packagePath = AppDomain.CurrentDomain.BaseDirectory;

                    if (AppDomain.CurrentDomain.RelativeSearchPath != null && AppDomain.CurrentDomain.RelativeSearchPath.Length > 0)
                    {
                        if (Path.IsPathRooted(AppDomain.CurrentDomain.RelativeSearchPath))
                        {
                            packagePath = AppDomain.CurrentDomain.RelativeSearchPath;
                        }
                        else
                        { // Search for the resource path
                            // A relative private bin path is resolved against the AppDomain base
                            // directory, and FullName normalises segments such as "..".
                            packagePath = new DirectoryInfo(Path.Combine(packagePath, AppDomain.CurrentDomain.RelativeSearchPath)).FullName;
                        }
                    }
                }
                // If no candidate directory holds the file, the check below still throws
                // FileNotFoundException with the last path tried.
                oemResourcePackageDir = packagePath;
            }

            recourcePackageXmlPath = Path.Combine(oemResourcePackageDir, "resources.xml");
            if (!File.Exists(recourcePackageXmlPath))
                throw new FileNotFoundException("The resource file could not be found in '" + recourcePackageXmlPath + "'.");
            return recourcePackageXmlPath;
        }
    }

    /// <summary>
    /// Represents the exception that is thrown when trying to lookup an unmapped ResourceID.
    /// </summary>
    [Serializable()]
    public class ResourceNotFoundException : Exception
    {
        public ResourceNotFoundException()
        {
        }
        public ResourceNotFoundException(string message)
            : base(message)
        {
        }

        public ResourceNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected ResourceNotFoundException(
             System.Runtime.Serialization.SerializationInfo info,
             System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
