/*
 * Describes the blurring plugin to the management host: it exposes the plugin info, the bundle id
 * and repository given at construction, always reports itself visible, and builds configuration
 * pages from the same bundle id and icon. The icon comes from an embedded PNG, read once on first
 * access.
 */
using System;
using System.Drawing;
using System.Reflection;
using VideoOS.Plugins.Blurring.Common.Core;
using VideoOS.Plugins.Blurring.Common.Infrastructure;
using VideoOS.Plugins.Blurring.Common.Infrastructure.Interfaces;
using VideoOS.Plugins.Blurring.MC.Infrastructure;
using VideoOS.Plugins.Blurring.MC.Presentation.ViewModels;
using VideoOS.Plugins.Blurring.MC.Presentation.Views;
using VideoOS.Plugins.Common;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;

namespace VideoOS.Plugins.Blurring.MC.Application
{
    public sealed class BlurringAdmin : IPluginAdmin
    {
        /// <summary>
        /// Defers reading the embedded image until Icon is first read; later reads return the same
        /// Image.
        /// </summary>
        private readonly Lazy<Image> _lazyIcon;

        public PluginInfo Info { get; } = new Common.Core.Blurring();

        public Guid BundleId { get; }

        public IPluginConfigurationRepository Repository { get; }

        public Image Icon => _lazyIcon.Value;

        public bool Visible => true;

        public BlurringAdmin(
            Guid bundleId,
            IPluginConfigurationRepository repository)
        {
            BundleId = bundleId;
            Repository = repository;
            _lazyIcon = new Lazy<Image>(LoadIcon);
        }

        public IConfigurationPage CreateConfigurationPage(ILoggerProvider loggerProvider)
        {
            return new BlurringConfigurationPage(BundleId, Icon, loggerProvider);
        }

        private Image LoadIcon()
        {
            Assembly mcAssembly = typeof(BlurringAdmin).Assembly;
            // The resource name is the assembly's simple name plus the folder path, so renaming
            // the assembly or moving the PNG changes the lookup.
            string assemblyName = mcAssembly.GetName().Name;
            return Image.FromStream(mcAssembly.GetManifestResourceStream(assemblyName + ".Presentation.Resources.Images.PluginIcon_16x16.png"));
        }
    }
}
