using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

using VideoOS.Mobile.Helpers;

namespace VideoOS.Mobile.Helpers
{
    /// <summary>
    /// Global Registry Entry names and prefixes.
    /// </summary>
    public static class RegistryConstants
    {
        /// <summary> (Immutable) the export folder reg name. </summary>
        public const string ExportFolderRegName = "ExportFolder";
        /// <summary> (Immutable) the export old folder register name. </summary>
        public const string ExportOldFolderRegName = "ExportOldFolder";
        /// <summary> (Immutable) the export old exports register name. </summary>
        public const string ExportOldExportsRegName = "ExportOldExports";
        /// <summary> (Immutable) name of the installation folder register. </summary>
        public const string InstallationFolderRegName = "InstallationFolder";
        /// <summary> (Immutable) name of the surveillance. </summary>
        public const string SurveillanceName = "SurveillanceName";
        /// <summary> (Immutable) the surveillance port. </summary>
        public const string SurveillancePort = "SurveillancePort";
        /// <summary> (Immutable) the surveillance username. </summary>
        public const string SurveillanceUsername = "SurveillanceUsername";
        /// <summary> (Immutable) the surveillance password. </summary>
        public const string SurveillancePassword = "SurveillancePassword";
    }
}
