/*
 * Registers the sticky notes plugin with the management client. It keeps the bundle id and
 * repository it is given and creates configuration pages on request. Every page gets the same
 * icon, which is read once from an embedded resource.
 */
using System;
using System.Drawing;
using System.Reflection;
using VideoOS.Platform;
using VideoOS.Plugins.Common;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;
using VideoOS.Plugins.StickyNotes.Common.Core;

namespace VideoOS.Plugins.StickyNotes.MC.Application
{
    public class StickyNotesAdmin : IPluginAdmin
    {
        private readonly Lazy<Image> _lazyIcon;

        public Guid BundleId { get; }

        public IPluginConfigurationRepository Repository { get; }

        public Image Icon { get { return _lazyIcon.Value; } }

        public bool Visible { get { return true; } }

        public PluginInfo Info { get; } = new StickyNotesPlugin();

        public StickyNotesAdmin(Guid bundleId, IPluginConfigurationRepository repository)
        {
            BundleId = bundleId;
            Repository = repository;
            // Lazy waits until Icon is first read to load the image, then returns that same Image
            // on later reads.
            _lazyIcon = new Lazy<Image>(LoadIcon);
        }

        public IConfigurationPage CreateConfigurationPage(ILoggerProvider loggerProvider)
        {
            return new StickyNotesConfigurationPage(BundleId, Icon, loggerProvider);
        }

        private Image LoadIcon()
        {
            var assembly = typeof(StickyNotesAdmin).Assembly;
            var assemblyName = assembly.GetName().Name;
            // The resource name joins the assembly's simple name with the image's folder path, so
            // renaming the assembly or moving the image changes the name that is looked up.
            return Image.FromStream(assembly.GetManifestResourceStream($"{assemblyName}.Presentation.Resources.Images.PluginIcon_16x16.png"));
        }
    }
}
