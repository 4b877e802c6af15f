/*
 * Renames an existing license file to license13.lic in its own folder, taking its path from the
 * "LICENSEPATH" value in GlobalData when the task runs. The task runs in finalize mode but not in
 * hardware manufacturer mode. Install only reads "PRODUCT-SKU" from GlobalData and logs an error
 * when that value is missing.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using VideoOS.Installer.Common;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.MSI;

namespace VideoOS.Installer.LicenseProviderPlugin
{
	public class LicenseProviderTask : MSIInstallerTask, IInstallationAdapter
	{
		public LicenseProviderTask()
		{
			CultureManager.Instance.CultureChanged += Instance_CultureChanged;
		}		

		public override bool RunInFinalizeMode
		{
			get { return true; }
		}

		public override bool RunInHardwareManufacturerMode
		{
			get { return false; }
		}

		#region IInstallationAdapter Members

		public bool CheckPrequisite(string fileName, List<IPackageParameter> installParameters)
		{
			return false;
		}

		public void Finalize(List<IPackageParameter> installParameters)
		{
		}

		public void Initialize(List<IPackageParameter> installParameters)
		{
		}

		private void Instance_CultureChanged(object sender, CultureChangedEventArgs e)
		{

		}

		public void Install(string fileName, List<IPackageParameter> installParameters)
		{
			string productSku = string.Empty;
			// If the key is missing, Install logs the error and returns without throwing.
			if (!GlobalData.TryGetValue("PRODUCT-SKU", out productSku))
				LogManager.Write("Getting ProductSku failed.", TraceEventType.Error);
		}

		/// <summary>
		/// Forwards to the base DisplayName, so the adapter and the task share one value.
		/// </summary>
		string IInstallationAdapter.DisplayName
		{
			get
			{
				return base.DisplayName;
			}
			set
			{
				base.DisplayName = value;
			}
		}

		public void Uninstall(string fileName, List<IPackageParameter> installParameters)
		{}

		#endregion

		protected override void DoRun()
		{
			// update existing license (.lic) file to be named license13.lic
			string licensePath = string.Empty;
			// If the key is absent, nothing is renamed and nothing is logged.
			if (GlobalData.TryGetValue("LICENSEPATH", out licensePath))
			{
				try
				{
					// make sure <name>.lic file exists and update its name.
					if (File.Exists(licensePath))
					{
						string directory = Path.GetDirectoryName(licensePath);
						// File.Move throws if license13.lic already exists, and the catch below
						// logs that instead of passing it on.
						File.Move(licensePath, directory + "\\license13.lic");
					}
				}
				catch (System.Exception ex)
				{
					LogManager.Write(ex);
				}
			}
		}
	}
}
