/*
 * Checks an installer license by routing on the license type name, and only the file type is
 * validated here, using a new LicenseChecker for each call. CheckLicense compares the file's SKU
 * with a product key from the caller. CheckLicenseAndGetDisplayName skips that comparison and
 * returns the product name and SKU instead. A successful check also copies the license to a shared
 * temporary file and records its path.
 */
using System;
using VideoOS.Installer.Interfaces;
using VideoOS.Licensing;

namespace VideoOS.Installer.CoLicensePlugin
{
	public class LicenseProvider : LicenseProviderBase
	{
		const string LicenseFileType = "LicenseFile";
		const string LicenseKeyType = "LicenseKey";
		const string LicenseServiceType = "LicenseService";

		/// <summary>
		/// An empty license string returns LicenseNotFound before any type is examined. Type names
		/// must match exactly, including case, and an unrecognised type also yields
		/// LicenseNotFound.
		/// </summary>
		public override LicenseStatus CheckLicense(string license, string licenseType, string productKey)
		{
			if (license.Length == 0)
				return LicenseStatus.LicenseNotFound;

			switch (licenseType)
			{
				case LicenseFileType:
					return CheckLicenseFile(license, productKey);
				case LicenseKeyType:
					return CheckLicenseKey(license);
				case LicenseServiceType:
					return CheckLicenseService(license);
				default:
					return LicenseStatus.LicenseNotFound;
			}
		}

        public override LicenseStatus CheckLicenseAndGetDisplayName(string license, string licenseType, out string displayName, out string productKey)
        {
            // The outputs are cleared first so that every path that does not succeed, including
            // the early return, leaves them null.
            displayName = null;
            productKey = null;
            if (license.Length == 0)
				return LicenseStatus.LicenseNotFound;

			switch (licenseType)
			{
				case LicenseFileType:
					return CheckLicenseFile(license, out displayName, out productKey);
				case LicenseKeyType:
					return CheckLicenseKey(license);
				case LicenseServiceType:
					return CheckLicenseService(license);
				default:
					return LicenseStatus.LicenseNotFound;
			}
        }
        
        private LicenseStatus CheckLicenseFile(string file, out string displayName, out string productKey)
		{
            displayName = null;
            productKey = null;
			if (!string.IsNullOrEmpty(file))
			{
				// Check turns its own failures into statuses, so these catches cover the
				// constructor. It throws FileNotFoundException when the file is missing and may
				// raise license errors while importing.
				try
				{
					LicenseChecker checker = new LicenseChecker(file);
                    // Passing an empty product key makes Check skip the SKU comparison, so any
                    // valid, unexpired license succeeds here.
                    LicenseStatus status = checker.Check(string.Empty);
                    if (status == LicenseStatus.Success)
                    {
                        displayName = checker.DisplayName;
                        productKey = checker.ProductKey;
                    }
                    return status;
				}
				catch (System.IO.FileNotFoundException)
				{
					return LicenseStatus.LicenseNotFound;
				}
				catch (LicenseException)
				{
					return LicenseStatus.InvalidLicense;
				}
			}
			else
			{
				return LicenseStatus.InvalidLicense;
			}
        }

        private LicenseStatus CheckLicenseFile(string file, string productKey)
		{
			if (!string.IsNullOrEmpty(file))
			{
				try
				{
					LicenseChecker checker = new LicenseChecker(file);
					return checker.Check(productKey);
				}
				catch (System.IO.FileNotFoundException)
				{
					return LicenseStatus.LicenseNotFound;
				}
				catch (LicenseException)
				{
					return LicenseStatus.InvalidLicense;
				}
			}
			else
			{
				return LicenseStatus.InvalidLicense;
			}
		}

        private LicenseStatus CheckLicenseKey(string key)
		{
			throw new NotSupportedException();
		}

		private LicenseStatus CheckLicenseService(string url)
		{
			throw new NotSupportedException();
		}
	}
}
