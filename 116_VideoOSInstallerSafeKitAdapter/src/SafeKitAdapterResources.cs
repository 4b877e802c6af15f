// The adapter's own string resources (SafeKitAdapterResources.resx): the file names of the failover cluster's
// MSI package and of the OEM transform that RunGenerateTransform.bat makes from it.
using System.Globalization;
using System.Resources;

namespace VideoOS.Installer.SafeKitAdapter
{
    internal static class SafeKitAdapterResources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("VideoOS.Installer.SafeKitAdapter.SafeKitAdapterResources", typeof(SafeKitAdapterResources).Assembly));

        internal static CultureInfo Culture { get; set; }

        /// <summary>The failover cluster's MSI package, e.g. "SafeKit.msi".</summary>
        internal static string FailoverInstallerName => ResourceManager.GetString("FailoverInstallerName", Culture);

        /// <summary>The OEM transform made for it, e.g. "SafeKitOem.mst".</summary>
        internal static string FailoverTransformName => ResourceManager.GetString("FailoverTransformName", Culture);
    }
}
