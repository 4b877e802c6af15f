using VideoOS.Plugins.Blurring.Common.Resources;
using System;
using VideoOS.Plugins.Common;

namespace VideoOS.Plugins.Blurring.Common.Core
{
    /// <summary>
    /// Blurring plug-in
    /// </summary>
    public sealed class Blurring : PluginInfo
    {
        #region Public properties 

        /// <summary>
        /// Blurring plug-in id
        /// </summary>
        public static readonly Guid BlurringId = new Guid("b8c43ca4-eff1-40d9-8ff5-2721498bc56c");

        /// <summary>
        /// Blurring configuration kind
        /// </summary>
        public static readonly Guid BlurringConfigurationKind = new Guid("1a4dc05e-a0e5-4151-a5a3-3b5b0c459b8d");
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Blurring"/> class.
        /// </summary>
        public Blurring() : 
            base(BlurringId, 
                 CommonStrings.BlurringPluginName, 
                 BlurringLicenseType, 
                 BlurringConfigurationKind, 
                 BlurringConfigurationName)
        {
        }

        /// <summary>
        /// The base constructor receives this name together with the id, display name, license type
        /// and configuration kind, so all five identify this plug-in's configuration. Changing any
        /// of them makes the plug-in look like a different one to the platform.
        /// </summary>
        private const string BlurringConfigurationName = "Blurring Configuration";
        #endregion

        /// <summary>
        /// Blurring license
        /// </summary>
        public const string BlurringLicenseType = "XPPB";
    }
}
