/*
 * Adapts the MSI installer task for the client so that it also runs in finalize and hardware
 * manufacturer modes. Install only stores the package parameters. DoRun then checks the global
 * finalize-mode flag. In finalize mode it writes the DEFAULT_LANGUAGE parameter to the machine
 * registry. Otherwise it runs the base MSI task and then sets up performance counters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;

using Microsoft.Win32;

using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.MSI;
using VideoOS.Installer.Common;

namespace ClientInstallerPlugin
{
	public class ClientInstallerTask : MSIInstallerTask, IInstallationAdapter
	{
		public override bool RunInFinalizeMode
		{
			get
			{
				return true;
			}
		}

		public override bool RunInHardwareManufacturerMode
		{
			get
			{
				return true;
			}
		}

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

		/// <summary>
		/// Returns false for every file and parameter list without looking at them.
		/// </summary>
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

		public void Install(string fileName, List<IPackageParameter> installParameters)
		{	
			// DoRun reads these later, so a finalize-mode run without a prior Install call finds
			// no parameters and sets no language.
			_parameters = installParameters;
		}

		public void Uninstall(string fileName, List<IPackageParameter> installParameters)
		{
		}

		protected override void DoRun()
		{
			if (GlobalData.GetValueAsBoolean("FINALIZE-MODE") == true)
			{
				// Takes the first parameter that targets DEFAULT_LANGUAGE; a null list or no match
				// gives null, and a null or empty value skips the registry write.
				var defaultLanguage = _parameters?.FirstOrDefault(p => p.Target == "DEFAULT_LANGUAGE")?.Value;
				if (!string.IsNullOrEmpty(defaultLanguage))
				{
					LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Setting default language to {0}", defaultLanguage), TraceEventType.Information);
					SetDefaultLanguage(defaultLanguage);
				}
			}
			else
			{
				// The counters are only set up after the MSI install returns without throwing.
				base.DoRun();

				var performanceCounters = new PerformanceCounters();
				performanceCounters.Install();
			}
		}

		private static void SetDefaultLanguage(string defaultLanguage)
		{
			// Security, access and IO exceptions are logged and swallowed so that a failed write
			// does not stop the installation; any other exception propagates.
			try
			{
				// CreateSubKey opens the key, or creates it together with any missing parent keys.
				using (var subKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\VideoOS\SmartClient\Installation"))
				{
					if (subKey == null)
					{
						LogManager.Write("Failed to write default language to registry.", TraceEventType.Error);
						return;
					}

					subKey.SetValue("DefaultLanguage", defaultLanguage);
				}
			}
			catch (SecurityException oEx)
			{
				LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Failed to write default language to registry. {0}: {1}", oEx.GetType().Name, oEx.Message), TraceEventType.Error);
			}
			catch (UnauthorizedAccessException oEx)
			{
				LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Failed to write default language to registry. {0}: {1}", oEx.GetType().Name, oEx.Message), TraceEventType.Error);
			}
			catch (IOException oEx)
			{
				LogManager.Write(string.Format(CultureInfo.InvariantCulture, "Failed to write default language to registry. {0}: {1}", oEx.GetType().Name, oEx.Message), TraceEventType.Error);
			}
		}
	}
}
