// Stands in for the listening side of the XDMessaging library (TheCodeKing.Net.Messaging), which no registry
// serves. A listener polls the channel folders that XDBroadcast writes to and raises MessageReceived for each
// message on the thread that created the listener (through its synchronization context, e.g. a window's message
// loop, as the library's window-message transport does), or on the polling thread where there is none.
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
            private readonly SynchronizationContext context = SynchronizationContext.Current;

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
                    {
                        var args = new XDMessageEventArgs(new DataGram(channel, message));
                        if (context != null) context.Post(_ => MessageReceived?.Invoke(this, args), null);
                        else MessageReceived?.Invoke(this, args);
                    }
            }
        }
    }
}
