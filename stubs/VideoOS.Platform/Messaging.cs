// Stands in for the host SDK (VideoOS.Platform.Messaging): messages, filters and the message
// communication channel. Delivery is in-process through EnvironmentManager; no event server is behind it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace VideoOS.Platform.Messaging
{
    /// <summary>
    /// Message types for in-process delivery: a receiver is a delegate given the message,
    /// destination and sender, whose non-null return counts as an answer. A filter decides which
    /// receivers see a message. MessageCommunicationManager keeps one channel per server id, and
    /// Start also registers an unfiltered EnvironmentManager receiver, so messages sent or posted
    /// to the environment are transmitted on that channel as well.
    /// </summary>
    public delegate object MessageReceiver(Message message, FQID destination, FQID sender);

    [Serializable]
    public class Message
    {
        public Message() { }
        public Message(string messageId) { MessageId = messageId; }
        public Message(string messageId, object data) { MessageId = messageId; Data = data; }
        public Message(string messageId, object data, object relatedData) : this(messageId, data) { RelatedData = relatedData; }
        public string MessageId { get; set; }
        public object Data { get; set; }
        public object RelatedData { get; set; }
        public FQID RelatedFQID { get; set; }
        public object ExternalMessageSourceEndPoint { get; set; }
        public override string ToString() => MessageId;
    }

    public abstract class MessageFilter
    {
        public abstract bool Matches(Message message);
    }

    public class MessageIdFilter : MessageFilter
    {
        public MessageIdFilter(string messageId) { MessageId = messageId; }
        public string MessageId { get; }
        public override bool Matches(Message message) => MessageId == null || message?.MessageId == MessageId;
    }

    public class MessageIdAndRelatedKindFilter : MessageIdFilter
    {
        public MessageIdAndRelatedKindFilter(string messageId, Guid relatedKind) : base(messageId) { RelatedKind = relatedKind; }
        public Guid RelatedKind { get; }
        public override bool Matches(Message message) => base.Matches(message) && message.RelatedFQID?.Kind == RelatedKind;
    }

    public class CommunicationIdFilter : MessageIdFilter
    {
        public CommunicationIdFilter(string messageId) : base(messageId) { }
    }

    public static class MessageId
    {
        public static class System
        {
            public const string ApplicationRefreshTreeViewCommand = "System.ApplicationRefreshTreeViewCommand";
            public const string SystemConfigurationChangedIndication = "System.SystemConfigurationChangedIndication";
            public const string ShowHelpCommand = "System.ShowHelpCommand";
        }
        public static class SmartClient
        {
            public const string WorkSpaceStateChangedIndication = "SmartClient.WorkSpaceStateChangedIndication";
            public const string ThemeChangedIndication = "SmartClient.ThemeChangedIndication";
            public const string PlaybackIndication = "SmartClient.PlaybackIndication";
            public const string PlaybackCurrentTimeIndication = "SmartClient.PlaybackCurrentTimeIndication";
            public const string GetCurrentPlaybackTimeRequest = "SmartClient.GetCurrentPlaybackTimeRequest";
            public const string SelectedCameraChangedIndication = "SmartClient.SelectedCameraChangedIndication";
        }
        public static class Server
        {
            public const string NewEventCommand = "Server.NewEventCommand";
            public const string NewEventIndication = "Server.NewEventIndication";
        }
    }

    /// <summary>
    /// Message channel between plug-in instances (normally through the event server). Here it is one
    /// in-process channel per server id: transmitted messages reach every registered filter that matches.
    /// </summary>
    public class MessageCommunication : IDisposable
    {
        private readonly Dictionary<object, Tuple<MessageReceiver, MessageFilter>> _filters = new Dictionary<object, Tuple<MessageReceiver, MessageFilter>>();
        internal MessageCommunication(ServerId serverId) { ServerId = serverId; }
        public ServerId ServerId { get; }
        /// <summary>
        /// Fixed at true in this stub, and ConnectionStateChangedEvent is never raised, whereas the
        /// real channel reports its connection to the event server.
        /// </summary>
        public bool IsConnected => true;
        public event EventHandler ConnectionStateChangedEvent;

        public object RegisterCommunicationFilter(MessageReceiver messageReceiver, CommunicationIdFilter filter)
        {
            var key = new object();
            lock (_filters) _filters[key] = Tuple.Create(messageReceiver, (MessageFilter)filter);
            return key;
        }

        public void UnRegisterCommunicationFilter(object obj)
        {
            if (obj == null) return;
            lock (_filters) _filters.Remove(obj);
        }

        public void TransmitMessage(Message message, FQID destinationEndpoint, FQID destinationObject, FQID sender)
        {
            List<Tuple<MessageReceiver, MessageFilter>> targets;
            lock (_filters) targets = _filters.Values.Where(f => f.Item2.Matches(message)).ToList();
            foreach (var t in targets) t.Item1(message, destinationObject, sender);
        }

        public void Dispose() { lock (_filters) _filters.Clear(); }
    }

    public static class MessageCommunicationManager
    {
        private static readonly Dictionary<ServerId, MessageCommunication> _channels = new Dictionary<ServerId, MessageCommunication>();

        public static void Start(ServerId serverId)
        {
            lock (_channels) if (!_channels.ContainsKey(serverId))
            {
                var channel = _channels[serverId] = new MessageCommunication(serverId);
                // Messages the processes post to the environment travel on the channel as well (in the host: through the event server).
                EnvironmentManager.Instance.RegisterReceiver((m, d, s) => { channel.TransmitMessage(m, null, d, s); return null; }, null);
            }
        }

        public static MessageCommunication Get(ServerId serverId)
        {
            lock (_channels) return _channels.TryGetValue(serverId, out var c) ? c : null;
        }

        public static void Stop(ServerId serverId)
        {
            lock (_channels) { if (_channels.TryGetValue(serverId, out var c)) c.Dispose(); _channels.Remove(serverId); }
        }
    }
}
