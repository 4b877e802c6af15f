using System;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// A hardware scan that could not run or finish; ErrorCode is what the pages show.
    /// </summary>
    [Serializable]
    public class HardwareScanException : Exception
    {
        public HardwareScanException(ScanErrorCode errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public ScanErrorCode ErrorCode { get; }
    }
}
