using System;

namespace VideoOS.Installer.Common.Utilities
{
    /// <summary>
    /// The class operating with Management Server SQL database
    /// </summary>
    public interface IConfigurationDataComponent : IDisposable
    {
        /// <summary>
        /// Gets the number of recording servers from the SQL database (for pre-2020 R1 schema)
        /// </summary>
        /// <returns></returns>
        int QueryRecordingServerCountPre2020R1();

        /// <summary>
        /// Gets the duplicate device information
        /// </summary>
        /// <returns></returns>
        (bool DuplicateExists, bool DuplicateCamerasExist, bool DuplicateHardwareGuidSettings) QueryDuplicateDevicesInfo();
    }
}
