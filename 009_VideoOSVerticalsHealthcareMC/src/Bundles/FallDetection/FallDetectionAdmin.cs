/*
 * Admin entry for the fall detection bundle. It is hidden (Visible is false) and offers no
 * configuration page. Info builds a new FallDetectionPlugin on each read. The icon is read from an
 * embedded resource only when Icon is first accessed.
 */
using System;
using System.Drawing;
using System.Reflection;
using VideoOS.Plugins.Common;
using VideoOS.Plugins.Common.AuditLog;
using VideoOS.Plugins.Common.MC;
using VideoOS.Plugins.Common.MC.Configuration;

namespace VideoOS.Verticals.Healthcare.MC.Bundles.FallDetection
{
	internal class FallDetectionAdmin : IPluginAdmin
	{
		private readonly Lazy<Image> _lazyIcon;
		
		public PluginInfo Info => new FallDetectionPlugin();

		public Guid BundleId { get; }
		
		public IPluginConfigurationRepository Repository { get; }
		
		public Image Icon => _lazyIcon.Value;

		public bool Visible => false;

		public FallDetectionAdmin(Guid bundleId)
		{
			BundleId = bundleId;
			// Lazy defers the resource read until Icon is first used, and later reads reuse the
			// same image.
			_lazyIcon = new Lazy<Image>(LoadIcon);
		}

		public IConfigurationPage CreateConfigurationPage(ILoggerProvider loggerProvider) => null;

		private Image LoadIcon()
		{
			var assembly = Assembly.GetExecutingAssembly();
			string assemblyName = assembly.GetName().Name;
			// The manifest resource name is the assembly name followed by
			// ".Resources.HealthcareIcon_16x16.png".
			return Image.FromStream(assembly
				.GetManifestResourceStream(assemblyName + ".Resources.HealthcareIcon_16x16.png"));
		}
	}
}
