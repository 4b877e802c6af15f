using System;

namespace VideoOS.SCH.Base
{
    public static class GuidUtil
    {
        public static bool GuidTryParse(string text, out Guid guid)
        {
            return Guid.TryParse(text, out guid);
        }
    }

    public static class NumUtil
    {
        public static bool IsInt(string text)
        {
            int value;
            return int.TryParse(text, out value);
        }
    }

    /// <summary>
    /// Names under which this installation is branded; the server log folder is built from them.
    /// </summary>
    public class OemResources
    {
        public static OemResources Instance { get; } = new OemResources();

        public string CompanyName { get { return "VideoOS"; } }
        public string ApplicationName { get { return "Service Channel"; } }
        public string ServiceChannelInstallDir { get { return "ServiceChannel"; } }
    }
}
