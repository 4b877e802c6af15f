using System.Collections.ObjectModel;
using System.Windows.Forms;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Client;
using VideoOS.Platform.License;
using VideoOS.Transact.AdminPlugin.Resources;
using VideoOS.Transact.AdminPlugin.UserControls;
using VideoOS.Transact.Common;
using VideoOS.Transact.Common.AuditLog;
using VideoOS.Transact.Common.Licensing;
using VideoOS.Diagnostics.Logging;

namespace VideoOS.Transact.AdminPlugin
{
	/// <summary>
	/// The main entry into the XProtect Transact Management PlugIn
	/// </summary>
	public class TransactAdminPluginDefinition : TransactPluginDefinition
	{
		/// <summary>
		/// Both item managers are created in Init and used by Close; Close checks them for null so
		/// it still works if Init did not finish.
		/// </summary>
		private TransactSourceItemManagerAdmin _transactSourceItemManager;
		private TransactDefinitionItemManagerAdmin _transactDefinitionItemManager;
		private IAuditLogger _auditLogger;

		/// <summary>
		/// The version to show in the admin plugin tree node
		/// </summary>
		public override string VersionString => VideoOS.Transact.Common.Licensing.LicenseManager.IsCorporateSku ? string.Empty : AssemblyInfo.DisplayVersion;

		/// <summary>
		/// The name to show in the admin plugin tree node
		/// </summary>
		public override string Name => OemResources.TransactProductName;

		/// <summary>
		/// The name to show in the shared tree node
		/// </summary>
		public override string SharedNodeName => OemResources.TransactProductNamePlain;

		/// <summary>
		/// The manufacture to show in the admin plugin tree node
		/// </summary>
		public override string Manufacturer => OemResources.Manufacturer;

		/// <summary>
		/// Should the user control fill the entire panel
		/// </summary>
		public override bool UserControlFillEntirePanel => true;

		/// <summary>
		/// Initialize the XProtect Transact Plugin
		/// </summary>
		public override void Init()
		{
			// The base setup runs first so this plugin's settings and nodes are added after it.
			base.Init();

			//Do not show the default network node under our plugin
			AdminPlacementHint = AdminPlacementHint.File;

            var logger = LogManager.GetLogger("TransactAdmin");
			// Audit entries carry the host name of the current site's server.
			_auditLogger = new AuditLogger(logger, EnvironmentManager.Instance.CurrentSite.ServerId.ServerHostname);

			// The definition manager is created first because the source manager's constructor
			// needs it.
			_transactDefinitionItemManager = new TransactDefinitionItemManagerAdmin(_auditLogger);
			_transactSourceItemManager = new TransactSourceItemManagerAdmin(_transactDefinitionItemManager, LicenseManager, _auditLogger);

			//TransactSourceItemManager and ParseConfigItemManager need a reference to each other.
			_transactDefinitionItemManager.SourceItemManager = _transactSourceItemManager;

			// SortKey 42 against 47 puts the sources node above the definitions node.
			ItemNodes.Add(new TransactSourceItemNode(_transactSourceItemManager, Strings.SourceItemNodeSingleName, Strings.SourceItemNodeMultipleName) { SortKey = 42, PropertyHeading = Strings.PropertyHeading });
			ItemNodes.Add(new TransactDefinitionItemNode(_transactDefinitionItemManager, Strings.TransactDefinitionItemNodeSingleName, Strings.TransactDefinitionItemNodeMultipleName) { SortKey = 47, PropertyHeading = Strings.PropertyHeading });
		}

		/// <summary>
		/// Close and release resources
		/// </summary>
		public override void Close()
		{
			if (_transactSourceItemManager != null)
			{
				_transactSourceItemManager.Close();
			}
			if (_transactDefinitionItemManager != null)
			{
				_transactDefinitionItemManager.Close();
			}

			base.Close();
		}

		/// <summary>
		/// Generate the user control for the management part when clicking on the plugin in the admin tree.
		/// </summary>
		/// <returns>UserControl</returns>
		public override UserControl GenerateUserControl()
		{
			return new HelpPageContainer();
		}

		public override Collection<LicenseInformation> PluginLicenseRequest
		{
			get
			{
				// Fills in the licence request taken from the licence manager, with this display
				// name set, and returns it as the only request.
				var licenseInformation = LicenseManager.LicenseRequest;
				licenseInformation.Name = Strings.License_SourceLicenseName;
				return new Collection<LicenseInformation> { licenseInformation };
			}
		}

		/// <summary>
		/// Should we exclude from about box
		/// </summary>
		public override bool ExcludeFromAboutBox
		{
			// Corporate editions are left out of the about box, just as they show no version
			// string; the setter ignores any value.
			get => VideoOS.Transact.Common.Licensing.LicenseManager.IsCorporateSku;
			set { }
		}
	}
}
