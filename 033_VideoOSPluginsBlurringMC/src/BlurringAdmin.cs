using System;
using System.Drawing;
using System.Reflection;
using VideoOS.Plugins.Blurring.Common;
using VideoOS.Plugins.Common;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.Common.Settings;

namespace VideoOS.Plugins.Blurring.MC
{
    /// <summary>
    ///     This class is the main bridge between the XProtect Management Client and the plug-in code.
    /// </summary>
    public sealed class BlurringAdmin : IPluginAdmin
    {
        /// <summary>
        /// Created lazily so the embedded icon resource is read only once, and only when the
        /// Management Client first asks for it.
        /// </summary>
        private readonly Lazy<Image> _lazyIcon;

        /// <summary>
        ///     Unique id of the plug-in bundle.
        /// </summary>
        public Guid BundleId { get; }

        /// <summary>
        ///     The repository holding the configuration of this plug-in.
        /// </summary>
        public IPluginConfigurationRepository Repository { get; }

        /// <summary>
        ///     The icon used in the MC for the configuration page.
        /// </summary>
        public Image Icon => _lazyIcon.Value;

        /// <summary>
        ///     Indicates that this plug-in is visible in the MC.
        /// </summary>
        public bool Visible => true;

        /// <summary>
        ///     Get the meta information <see cref="PluginInfo" /> describing this plugin.
        /// </summary>
        public PluginInfo Info { get; } = new Common.Blurring();

        /// <summary>
        ///     Create the IPluginAdmin instance.
        /// </summary>
        /// <param name="bundleId"></param>
        /// <param name="repository"></param>
        public BlurringAdmin(Guid bundleId, IPluginConfigurationRepository repository)
        {
            BundleId = bundleId;
            Repository = repository;
            // Loading is deferred to first access of Icon, so a missing resource fails there
            // rather than in the constructor.
            _lazyIcon = new Lazy<Image>(LoadIcon);
        }

        /// <summary>
        ///     Create a new configuration page with a unique descriptor.
        /// </summary>
        /// <param name="loggerProvider">Provided by the client management, pass it down to the configuration page</param>
        /// <returns></returns>
        public IConfigurationPage CreateConfigurationPage(ILoggerProvider loggerProvider)
        {
            // Every page shares the same icon instance held by the lazy field.
            return new BlurringConfigurationPage(BundleId, Icon, loggerProvider);
        }

        /// <summary>
        /// The resource name is the assembly name plus the folder path, so renaming the assembly or
        /// moving the png changes the name looked up.
        /// </summary>
        private Image LoadIcon()
        {
            var assembly = GetType().Assembly;
            var assemblyName = assembly.GetName().Name;
            // If the resource is not found the stream is null and Image.FromStream throws, so the
            // failure surfaces when Icon is first read.
            return Image.FromStream(assembly.GetManifestResourceStream(assemblyName + ".Resources.PluginIcon_16x16.png"));
        }
    }
}
