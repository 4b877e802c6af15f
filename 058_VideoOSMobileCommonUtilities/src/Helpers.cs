using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using VideoOS.Utilities.OemResource;
using VideoOS.Utilities.Security;

namespace VideoOS.Mobile.CommonUtilities
{
    /// <summary>
    /// Reads an embedded resource package and returns its items, but only once its signature checks
    /// out; the result is not cached.
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Get the OemResourcePackage
        /// </summary>
        /// <param name="embeddedResourceName">Name of the embedded resource package.</param>
        /// <param name="assemblyToReadFrom">The assembly to read from.</param>
        /// <returns>OEM resource package read from resource file.</returns>
        public static Dictionary<string, OemResourceItemBase> GetResourcePackage(string embeddedResourceName, Assembly assemblyToReadFrom)
        {
            // If the resource name is absent, GetManifestResourceStream returns null and the
            // StreamReader constructor throws ArgumentNullException.
            StreamReader reader = new StreamReader(
                assemblyToReadFrom.GetManifestResourceStream(embeddedResourceName));
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            OemResourcePackage resourcepackage = new OemResourcePackage(doc);
            // Items are only returned after this check, so an invalid signature throws instead of
            // yielding values.
            if (!resourcepackage.ValidateSignature())
            {
                throw new SecurityException("The OEM resource file is signed with an invalid signature.");
            }
            return resourcepackage.OemResourceItems as Dictionary<string, OemResourceItemBase>;
        }

        /// <summary>
        /// Validate a password and username given a clear text username and password
        /// </summary>
        public static bool ValidatePassword(string username, string password)
        {
            // NetworkCredential only turns the plain text into a SecureString; the user name goes
            // separately.
            return Password.ValidatePassword(username, new System.Net.NetworkCredential("", password).SecurePassword);
        }
    }
}
