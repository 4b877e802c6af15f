using System;
using System.Collections.Generic;
using System.Linq;
using VideoOS.Installer.Configuration;
using VideoOS.Installer.Interfaces;
using VideoOS.Installer.Logging;
using VideoOS.Installer.MSI;
using VideoOS.ServiceHost.Common;
using VideoOS.ServiceHost.EventServer;
using VideoOS.Installer.Manager;
using VideoOS.Installer.ServerConfigurator;
using VideoOS.Utilities.EnvironmentServices;

namespace EventServerTaskPlugin
{
	/// <summary>
	/// Uninstall only captures the package parameters; the actual removal work happens later in
	/// DoRun, which needs the INSTALLDIR entry captured here.
	/// </summary>
	public class EventServerUninstallTask : MSIUninstallerTask, IInstallationAdapter
	{
		private Dictionary<string, string> _installParameters;

		public bool CheckPrequisite(string fileName,
									List<IPackageParameter> installParameters)
		{
			return false;
		}

		public void Finalize(List<IPackageParameter> installParameters)
		{
		}

		public void Initialize(List<IPackageParameter> installParameters)
		{
			EventServerOemResources.LoadAndValidate();
		}

		public void Install(string fileName,
							List<IPackageParameter> installParameters)
		{
		}

		public void Uninstall(string fileName,
							  List<IPackageParameter> installParameters)
		{
			_parameters = installParameters;

			if (_parameters != null)
			{
				// ToDictionary throws on a duplicate Target, so each parameter target must appear
				// only once.
				_installParameters = _parameters.ToDictionary(item => item.Target,
				                                              item => item.Value);
			}
		}

		/// <summary>
		/// We are going to remove Event Server from Server Configurator
		/// </summary>
		protected override void DoRun()
		{
			//if this Event Server is installed by HWMM, don't uninstall it by its own UninstallerCommon.
			//It will be removed by HWMM server itself.
			if (IsEventServerInstalledInHWMM() == false)
			{
				LogManager.Write("EventServerUninstallTask DoRun(): EventServer task uninstallation started");
				Message = DefaultMessage;
				this.NotifyObservers();

				// Throws KeyNotFoundException if INSTALLDIR was not passed, or if Uninstall was
				// never called and the dictionary is still null.
				IEventServerTrayApplicationConfigurator trayAppConfigurator =
					new EventServerTrayApplicationConfigurator(_installParameters["INSTALLDIR"]);
				trayAppConfigurator.RemoveShortcuts();
				trayAppConfigurator.RemoveStartMenuFolder();
				trayAppConfigurator.CloseApplication();

				// The service is unregistered before its endpoints are removed; each endpoint
				// removal below is tried on its own so one failure does not stop the rest.
				EventServerConfigurator.UnregisterEventServerService(new CertificateRepository(EventServerOemResources.DataDirectory, new FileService(), new LogManagerWrapper()));

				// removing the HWMM representation of the endpoint installed
				try
				{
					ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveServerEndpointInstalled(ServerConfiguratorData.CALLED_EVENT_SERVER_ID);
				}
				catch (Exception ex1)
				{
					// removal of the endpoints is a new feature so no error should be here
					LogManager.Write(
						$"RemoveServerEndpointInstalled(CALLED_EVENT_SERVER_ID). Error occurred. {Environment.NewLine}{ex1}");
				}

				// Each removal has its own try block so a failure on one identifier still lets the
				// others run.
				try
				{
					ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveServerEndpointInstalled(ServerConfiguratorData.CALLED_EVENTS_AND_STATUS_SERVER_ID);
				}
				catch (Exception ex1)
				{
					// removal of the endpoints is a new feature so no error should be here
					LogManager.Write(
						$"RemoveServerEndpointInstalled(CALLED_EVENTS_AND_STATUS_SERVER_ID). Error occurred. {Environment.NewLine}{ex1}");
				}

				try
				{
					ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveClientEndpointInstalled(ServerConfiguratorData.CALLED_EVENT_SERVER_CLIENT_ID);
				}
				catch (Exception ex1)
				{
					// removal of the endpoints is a new feature so no error should be here
					LogManager.Write($"RemoveClientEndpointInstalled(). Error occurred. {Environment.NewLine}{ex1}");
				}

				try
				{
					ServerConfigurationDataModelProvider.Instance.CertificateCmdModel.RemoveClientEndpointInstalled(ServerConfiguratorData.CALLED_EVENT_SERVER_CLIENT_SRVTOSRV_ID);
				}
				catch (Exception ex1)
				{
					// removal of the endpoints is a new feature so no error should be here
					LogManager.Write($"RemoveClientEndpointInstalled(). Error occurred. {Environment.NewLine}{ex1}");
				}
			}

			// The base MSI uninstall always runs, whether or not the steps above were skipped.
			base.DoRun();
		}

		/// <summary>
		/// True only when the package with this ID is recorded in the previous install info with an
		/// uninstall condition; missing info or a missing package means false.
		/// </summary>
		private static bool IsEventServerInstalledInHWMM()
		{
			PackageRefType findPackage = null;
			if (InstallerManager.Instance.OldInstallInfo != null &&
			    InstallerManager.Instance.OldInstallInfo.InstalledPackages != null)
				findPackage = InstallerManager.Instance.OldInstallInfo.InstalledPackages.FirstOrDefault(p => p.ID.ToUpperInvariant() == "0E672E09-1D0E-4E72-AA8C-235CC5AB8FF6");

			return findPackage != null && findPackage.Condition == ConditionType.uninstall;
		}

		/// <summary>
		/// Explicit interface implementation that forwards to the base class property so both views
		/// share one value.
		/// </summary>
		string IInstallationAdapter.DisplayName
		{
			get { return base.DisplayName; }
			set { base.DisplayName = value; }
		}
	}
}
