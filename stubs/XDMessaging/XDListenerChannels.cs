// Stands in for the listening side of the XDMessaging library (TheCodeKing.Net.Messaging), which no registry
// serves. A listener polls the channel folders that XDBroadcast writes to and raises MessageReceived for each
// message, on a timer thread.
using System;
using System.Collections.Generic;
using System.Threading;

namespace TheCodeKing.Net.Messaging
{
    public class DataGram
    {
        public DataGram(string channel, string message) { Channel = channel; Message = message; }
        public string Channel { get; private set; }
        public string Message { get; private set; }
    }

    public class XDMessageEventArgs : EventArgs
    {
        public XDMessageEventArgs(DataGram dataGram) { DataGram = dataGram; }
        public DataGram DataGram { get; private set; }
    }

    public delegate void XDListenerEventHandler(object sender, XDMessageEventArgs e);

    public interface IXDListener
    {
        event XDListenerEventHandler MessageReceived;
        void RegisterChannel(string channelName);
        void UnRegisterChannel(string channelName);
    }

    public static class XDListener
    {
        public static IXDListener CreateListener(XDTransportMode mode) { return new FolderListener(); }

        private class FolderListener : IXDListener
        {
            private readonly List<string> channels = new List<string>();
            private readonly XDMessaging.XDListener reader = new XDMessaging.XDListener();
            private readonly Timer timer;

            public FolderListener() { timer = new Timer(Poll, null, 200, 200); }

            public event XDListenerEventHandler MessageReceived;

            public void RegisterChannel(string channelName) { lock (channels) if (!channels.Contains(channelName)) channels.Add(channelName); }

            public void UnRegisterChannel(string channelName) { lock (channels) channels.Remove(channelName); }

            private void Poll(object state)
            {
                string[] names;
                lock (channels) names = channels.ToArray();
                foreach (string channel in names)
                    foreach (string message in reader.Receive(channel))
                        MessageReceived?.Invoke(this, new XDMessageEventArgs(new DataGram(channel, message)));
            }
        }
    }
}
