using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml.Linq;
using VideoOS.Common.Integration;
using VideoOS.Common.Integration.LicenseInfo;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.Manager;
using VideoOS.Licensing;

namespace VideoOS.Installer.CoLicensePlugin
{
	/// <summary>
	/// Loads the license once, when it is constructed. A missing or unreadable file throws from the
	/// constructor, not from Check.
	/// </summary>
	class LicenseChecker
	{
		private string _licenseFile;
        private const string _licenseTempName = "license.tmp";
		private VideoOS.Common.Interfaces.Licensing.ILicenseDocument _licenseDocument;
        /// <summary>
        /// Read this only after Check returned Success. The document is set whenever construction
        /// succeeds.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if(_licenseDocument == null)
                    throw new ArgumentNullException("_licenseDocument");
                return _licenseDocument.ProductName;
            }
        }
        public string ProductKey
        {
            get
            {
                if(_licenseDocument == null)
                    throw new ArgumentNullException("_licenseDocument");
                return _licenseDocument.ProductSku;
            }
        }

        /// <summary>
        /// Set before the constructor body runs. It is used as one folder name under ProgramData.
        /// </summary>
        private string DefaultInstallDirRelativeToProgramFiles = OemResources.Instance.Server.DefaultInstallDir;

        internal LicenseChecker(string licenseFile)
		{
			_licenseFile = licenseFile;
			_licenseDocument = LoadLICFile(_licenseFile);
        }

		internal LicenseStatus Check(string productKey)
		{
			try
			{
				// determine slc from license document
				var slc = _licenseDocument.SoftwareLicenseCode;

                // check the validity of the license:
                // step 1 : license and SA not expired ?
                if (_licenseDocument.IsLicenseExpired)
				{
                    return LicenseStatus.ExpiredLicense;
				}
				
				// Throws on a bad SLC. The catch blocks below turn that into InvalidLicense or
				// ProductCodeInvalid.
				CheckSLC(slc);

				// check for productKey
				if (!string.IsNullOrEmpty(productKey))
				{
					// A null or empty productKey skips this check. The comparison is ordinal and
					// case-sensitive.
					if (productKey != _licenseDocument.ProductSku)
					{
						LogManager.Write(_licenseDocument.SoftwareLicenseCode);
						return LicenseStatus.ProductCodeInvalid;
					}
				}

				// save feature info
				var doc = new XDocument(
					new XDeclaration("1.0", "utf-16", "yes"),
					new XElement("LicenseInfo",
						new XElement("Features",
							from f in _licenseDocument.AllFeatureNames select new XElement("Feature", new XAttribute("name", f))
						)
					)
				);
				// Stored in the form <LicenseInfo><Features><Feature
				// name="..."/>...</Features></LicenseInfo>. With no features, Features is empty.
				GlobalData.SetValue("LicenseInformation", doc.ToString(), "LicenseChecker.Check()");

                // copy license file to %ProgramData%\{CoName}\{DefaultInstallDirRelativeToProgramFiles}\license.tmp, with file permissions 
                // this will be needed by the silent installer that runs under elevated privileges
                // and the installation wizard that runs under normal user privileges
                string licenseTempFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                licenseTempFilePath = Path.Combine(licenseTempFilePath, GlobalData.OemHelper.CompanyName);
                licenseTempFilePath = Path.Combine(licenseTempFilePath, DefaultInstallDirRelativeToProgramFiles);
                // Gives ProgramData\<CompanyName>\<DefaultInstallDir>\license.tmp. The name is
                // fixed, so each successful check overwrites the last copy.
                licenseTempFilePath = Path.Combine(licenseTempFilePath, _licenseTempName);

                // file exists, delete read-only flag and set permissions
                if (File.Exists(licenseTempFilePath))
                {
                    // file already exists, lets sanitize file attributes and ACL
                    EnsureFileNotReadOnly(licenseTempFilePath);
                }

                // make sure target directory exists, and create if necessary
                EnsureDirectoryExists(Path.GetDirectoryName(licenseTempFilePath));

                // recreate license temp file
                File.Copy(_licenseFile, licenseTempFilePath, true);

                // make sure target file is not read-only
                EnsureFileNotReadOnly(licenseTempFilePath);

                // set file permissions
                EnsureEveryoneFullControl(licenseTempFilePath);

                LogManager.Write(string.Format(CultureInfo.InvariantCulture, "License file '{0}' placed at {1}", _licenseFile, licenseTempFilePath));

                // set license path for installation parameters
                VideoOS.Installer.Manager.InstallerManager.Instance.Parameters["LICENSEPATH"] = licenseTempFilePath;
                // Published twice, so that later install steps use the copy rather than the path
                // the user picked.
                GlobalData.SetValue("LICENSEPATH", licenseTempFilePath, "LicenseChecker.Check()");
			}
			catch (FileNotFoundException)
			{
                return LicenseStatus.LicenseNotFound;
			}
            catch (DirectoryNotFoundException)
            {
                // A missing folder in the license path counts as not found, the same as a missing
                // file.
                return LicenseStatus.LicenseNotFound;
            }
            catch (FormatInvalidException)
			{
                return LicenseStatus.InvalidLicense;
            }
			catch (ProductCodeInvalidException)
			{
                return LicenseStatus.ProductCodeInvalid;
            }
			catch (SLCInvalidException)
			{
                return LicenseStatus.InvalidLicense;
            }
			catch (Exception)
			{
                // Any other failure also reports InvalidLicense. This includes IO or ACL errors
                // while placing the copy.
                return LicenseStatus.InvalidLicense;
            }
			return LicenseStatus.Success;
		}

        private void EnsureDirectoryExists(string directoryPath)
        {
            if (Directory.Exists(directoryPath))
                return;

            // ensure target directory exists
            Directory.CreateDirectory(directoryPath);
        }

        /// <summary>
        /// Adds an allow rule to the existing ACL instead of replacing it. Only the Access section
        /// is read and written back, so the owner is left as is.
        /// </summary>
        private static void EnsureEveryoneFullControl(string filePath)
        {
            // get file access control for file at file path for access section only
            FileSecurity fileSystemSecurity = File.GetAccessControl(filePath, AccessControlSections.Access);
            // create new file access rule for: everyone|world, full control, allow
            FileSystemAccessRule accessRule = new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, AccessControlType.Allow);

            // add file access rule to copy operation
            fileSystemSecurity.AddAccessRule(accessRule);
            // update license file security to allow full control for everyone on the newly created license file, since the setup executable elevates privileges
            File.SetAccessControl(filePath, fileSystemSecurity);
        }


        /// <summary>
        /// Clears only the ReadOnly bit and keeps the other attributes. It runs before File.Copy,
        /// which cannot overwrite a read-only target. It runs again afterwards, because the copy
        /// can take on the source's read-only flag.
        /// </summary>
        private void EnsureFileNotReadOnly(string filePath)
        {
            FileAttributes fileAttributes = File.GetAttributes(filePath);
            if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                fileAttributes &= ~FileAttributes.ReadOnly;
                File.SetAttributes(filePath, fileAttributes);
            }
        }

        /// <summary>
        /// Normalizes the code before validation, e.g. " ab12 " becomes "AB12". A null slc throws,
        /// and Check maps that to InvalidLicense.
        /// </summary>
        private void CheckSLC(string slc)
		{
			// cleanup the string
			slc = slc.Trim().ToUpper();

			try
			{
				// Only Major and Minor are used, so 23.2.x.y validates as 23 and 2. A string that
				// is not a valid version throws here.
				Version version = new Version(VideoOS.Common.Integration.ServerAPI.ServerVersion.GetServerVersion(System.Reflection.Assembly.GetExecutingAssembly()));

                string vendorCode = OemResources.Instance.App.VendorCode;
                SLC.Validate(slc, vendorCode, version.Major, version.Minor);
			}
			catch (FormatInvalidException)
			{
				throw;
			}
			catch (ProductCodeInvalidException)
			{
				throw;
			}
			catch (SLCInvalidException)
			{
				throw;
			}
		}

        private VideoOS.Common.Interfaces.Licensing.ILicenseDocument LoadLICFile(string filename)
        {
            // Checked up front, so a missing path surfaces as FileNotFoundException, which callers
            // map to LicenseNotFound.
            if (!System.IO.File.Exists(filename))
                throw new System.IO.FileNotFoundException();
            return LicenseFactory.CreateLicenseLoader().ImportLicenseFile(filename);
        }
    }
}
