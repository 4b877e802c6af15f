using System;
using System.Drawing;
using System.Reflection;
using VideoOS.Plugins.Common;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.StickyNotes.Common;
using VideoOS.Plugins.StickyNotes.MC.Configuration;

namespace VideoOS.Plugins.StickyNotes.MC
{
    public class StickyNotesAdmin : IPluginAdmin
    {
        public StickyNotesAdmin(Guid bundleId, IPluginConfigurationRepository repository)
        {
            BundleId = bundleId;
            Repository = repository;
            // The icon is loaded from the embedded resource on first read of Icon, not at
            // construction, and the same Image is returned on every later read.
            _lazyIcon = new Lazy<Image>(LoadIcon);
        }

        private readonly Lazy<Image> _lazyIcon;

		/// <summary>
		/// Gets the bundle id for this plugin
		/// </summary>
		/// <value>The bundle id.</value>
		public Guid BundleId
		{
			get;
		}


		/// <summary>
		/// Gets the admin repository
		/// </summary>
		/// <value>The repository.</value>
		public IPluginConfigurationRepository Repository
		{
			get;
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <value>The icon.</value>
		public Image Icon => _lazyIcon.Value;

        /// <summary>
        /// Is the admin plugin visible in MC or not.
        /// </summary>
        public bool Visible => true;

        /// <summary>
        /// A new StickyNotesPlugin is created once for each admin instance and then reused.
        /// </summary>
        public PluginInfo Info { get; } = new StickyNotesPlugin();

		/// <summary>
		/// Create and initialize a customized configuration page control for the plugin.
		/// </summary>
		/// <returns>Customized PluginConfigurationPage control.</returns>
		public IConfigurationPage CreateConfigurationPage(ILoggerProvider loggerProvider)
		{
			// Each call builds a new page, and all pages share the one cached icon.
			return new StickyNotesConfigurationPage(BundleId, Icon, loggerProvider);
		}

		private Image LoadIcon()
		{
			Assembly assembly = typeof(StickyNotesAdmin).Assembly;
			string assemblyName = assembly.GetName().Name;
			// The resource name is built from the assembly name, so renaming the assembly or the
			// PNG file breaks the lookup and the stream passed to FromStream is null.
			return Image.FromStream(assembly.GetManifestResourceStream(assemblyName + ".Resources.PluginIcon_16x16.png"));
		}
	}
}
