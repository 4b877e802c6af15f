// Stands in for the XDMessaging library (cross-process broadcast on named channels), which no
// registry serves. Only the members the callers use. A broadcast writes each message as one file
// in <temp>/XDMessaging/<channel>/, where a listening process on the machine can pick it up.
using System;
using System.IO;

// The callers import both the library's older namespace (TheCodeKing.Net.Messaging), where the
// broadcast types sit, and its newer one (XDMessaging), which holds the listening side.
namespace XDMessaging
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Takes the messages broadcast on a channel since the last call, oldest first.</summary>
    public class XDListener
    {
        public IList<string> Receive(string channelName)
        {
            string dir = Path.Combine(Path.Combine(Path.GetTempPath(), "XDMessaging"), channelName);
            if (!Directory.Exists(dir))
                return new List<string>();
            var messages = new List<string>();
            foreach (string file in Directory.GetFiles(dir, "*.msg").OrderBy(f => f))
            {
                messages.Add(File.ReadAllText(file));
                File.Delete(file);
            }
            return messages;
        }
    }
}

namespace TheCodeKing.Net.Messaging
{
    public enum XDTransportMode
    {
        HighPerformance,
        Compatibility,
        WindowsMessaging,
        IOStream,
    }

    public interface IXDBroadcast
    {
        void SendToChannel(string channelName, string message);
    }

    public static class XDBroadcast
    {
        public static IXDBroadcast CreateBroadcast(XDTransportMode mode, bool propagateNetwork)
        {
            return new FileBroadcast();
        }

        private class FileBroadcast : IXDBroadcast
        {
            public void SendToChannel(string channelName, string message)
            {
                if (string.IsNullOrEmpty(channelName))
                    throw new ArgumentException("The channel name must not be empty.", nameof(channelName));
                string dir = Path.Combine(Path.Combine(Path.GetTempPath(), "XDMessaging"), channelName);
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, DateTime.UtcNow.Ticks + "-" + Guid.NewGuid().ToString("N") + ".msg"), message ?? "");
            }
        }
    }
}
