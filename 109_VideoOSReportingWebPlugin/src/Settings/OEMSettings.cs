/*
 * Supplies the OEM company name and the report web server logging directory from a signed
 * resources.xml, loaded lazily. Each getter calls SetupFile while its field is null, and SetupFile
 * fills both fields in one load, so after a successful load neither getter reads the file again. A
 * value assigned through a setter is returned without loading, but a later load started by the
 * other getter overwrites it when the signature validates.
 */
using System.IO;
using System.Xml;
using VideoOS.Utilities.OemResource;

namespace VideoOS.Reporting.Web.Plugin.Settings
{
    class OEMSettings
    {
        private string _companyName;
        private string _loggingDir;

        public string CompanyName
        {
            get
            {
                if (_companyName == null)
                {
                    SetupFile();
                }
                return _companyName;
            }
            set
            {
                _companyName = value;
            }
        }

        public string LoggingDir
        {
            get
            {
                if (_loggingDir == null)
                {
                    SetupFile();
                }
                return _loggingDir;
            }
            set
            {
                _loggingDir = value;
            }
        }

        public void SetupFile()
        {
            ApplicationFolderLocater appFolderLocator = new ApplicationFolderLocater();
            OemResourcePackage pkg;
            string resourceFileName = "resources.xml";
            string pathToResources = Path.Combine(appFolderLocator.GetApplicationFolder(resourceFileName), resourceFileName);
            XmlDocument document = new XmlDocument();
            document.Load(pathToResources);
            pkg = new OemResourcePackage(document);

            // Values are taken only from a package whose signature validates. Otherwise both
            // fields stay null, and every later get reloads and rechecks the file.
            if (pkg.ValidateSignature())
            {
                _companyName = (string)pkg.GetResourceItem("CompanyName").ResourceValueAsObject;
                _loggingDir = (string)pkg.GetResourceItem("ReportWebServerLoggingDir").ResourceValueAsObject;
            }
        }
    }
}
