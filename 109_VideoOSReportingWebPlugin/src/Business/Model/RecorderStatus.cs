/*
 * Holds a recorder's attach and connection state with flags for an unreachable server and for
 * unknown status, which every new instance starts with set true.
 */
namespace VideoOS.Reporting.Web.Plugin.Business.Model
{
    public class RecorderStatus
    {
        public RecorderStatus()
        {
            Unknown = true;
        }

        public bool Unknown { get; set; }
        public bool ServerUnavailable { get; set; }
        public RecorderAttachState AttachState { get; set; }
        public RecorderConnectionState ConnectionState { get; set; }
    }
}
