using System;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    /// <summary>
    /// Contains an error code and comment after a recorder hardware scan
    /// </summary>
    public class ScanResults
    {
        /// <summary>
        /// The error code if any after a hardware scan
        /// </summary>
        public ScanErrorCode ErrorCode { get; set; }

        /// <summary>
        /// The resulting comment from a hardware scan
        /// </summary>
        public String Result { get; set; }

        /// <summary>
        /// Conctructor
        /// </summary>
        public ScanResults()
        {
            // The default state means a scan with no error and no result text.
            ErrorCode = ScanErrorCode.NoError;
            Result = "";
        }
        
        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="errorCode">The error code from a hardware scan</param>
        /// <param name="result">The result in text from a hardware scan</param>
        public ScanResults(ScanErrorCode errorCode, String result)
        {
            ErrorCode = errorCode;
            Result = result;
        }

        /// <summary>
        /// Static function for returning an enumerated error string for an Error code after a hardware scan
        /// </summary>
        /// <param name="errorCode">The error code from a hardware scan</param>
        /// <returns></returns>
        public static String GetErrorMessageFromCode(ScanErrorCode errorCode)
        {
            // Text is looked up from resources each call, so it follows the current resource
            // culture.
            switch(errorCode)
            {
                case ScanErrorCode.Timeout: return Resources.ScanPageTimeOutError;
                case ScanErrorCode.Generic: return Resources.ScanPageGenericError;
                case ScanErrorCode.NoHardwareFound: return Resources.HardwareSelectionNoHardwareMessage;
                case ScanErrorCode.AlreadyRunning: return Resources.ScanAlreadyRunning;
                // NoError and any code without a message give an empty string, so callers can
                // treat empty as nothing to show.
                default: return "";
            }
        }

    }
}
