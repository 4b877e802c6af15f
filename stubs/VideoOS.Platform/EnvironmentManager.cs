// Stands in for the host SDK (VideoOS.Platform.EnvironmentManager): the environment the host gives a plug-in.
// Keeps options and receivers in memory, writes the log to the console (or a TextWriter) and delivers
// sent messages in the sender's call and posted messages after the post, in order, to the matching receivers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using VideoOS.Platform.License;
using VideoOS.Platform.Messaging;

namespace VideoOS.Platform
{
    public partial class EnvironmentManager
    {
        private static EnvironmentManager _instance;
        private readonly Dictionary<object, Tuple<MessageReceiver, MessageFilter>> _receivers = new Dictionary<object, Tuple<MessageReceiver, MessageFilter>>();
        private readonly BlockingCollection<Action> _posted = new BlockingCollection<Action>();
        private Thread _delivery;

        public static EnvironmentManager Instance
        {
            get => _instance ?? (_instance = new EnvironmentManager());
            set => _instance = value;
        }

        /// <summary>Where log lines go; the host (or a test) may point it elsewhere.</summary>
        public static TextWriter LogWriter { get; set; } = Console.Out;

        // The host fills its options; CompanyNameFolder names the folder of its maker under the program and data folders.
        public Dictionary<string, string> EnvironmentOptions { get; } = new Dictionary<string, string> { ["CompanyNameFolder"] = "VideoOS" };
        public virtual EnvironmentType EnvironmentType { get; set; } = EnvironmentType.Administration;
        public string EnvironmentProduct { get; set; } = "Host stand-in";
        public FQID MasterSite { get; set; } = new FQID(new ServerId("XPCO", "localhost", 80, Guid.NewGuid()), Guid.Empty, Guid.NewGuid(), FolderType.No, Kind.Server);
        public FQID CurrentSite { get => _currentSite ?? MasterSite; set => _currentSite = value; }
        private FQID _currentSite;
        public bool SmartClientInOfflineMode { get; set; }
        public SystemLicense SystemLicense { get; set; } = new SystemLicense();
        public virtual bool ApplicationLoggedOn { get; } = true;
        public virtual bool TraceFunctionCalls { get; set; }
        public virtual List<string> MessageIdList => _receivers.Values.Select(r => (r.Item2 as MessageIdFilter)?.MessageId).Where(s => s != null).Distinct().ToList();

        public virtual void Log(bool error, string where, string text)
        {
            LogWriter?.WriteLine((error ? "ERROR " : "INFO  ") + where + ": " + text);
        }

        public virtual void Log(bool error, string where, string text, Exception exception)
        {
            Log(error, where, text + (exception == null ? "" : " " + exception));
        }

        public virtual void ExceptionHandler(string where, Exception exception) => Log(true, where, exception?.ToString());
        public virtual void ExceptionHandler(string nameOfClass, string where, Exception exception) => Log(true, nameOfClass + "." + where, exception?.ToString());
        public virtual void ExceptionDialog(string where, Exception exception) => ExceptionHandler(where, exception);
        public virtual void ExceptionDialog(string nameOfClass, string where, Exception exception) => ExceptionHandler(nameOfClass, where, exception);

        public virtual object RegisterReceiver(MessageReceiver messageReceiver, MessageFilter messageFilter)
        {
            var key = new object();
            lock (_receivers) _receivers[key] = Tuple.Create(messageReceiver, messageFilter);
            return key;
        }

        public virtual void UnRegisterReceiver(object registeredReceiver)
        {
            if (registeredReceiver == null) return;
            lock (_receivers) _receivers.Remove(registeredReceiver);
        }

        /// <summary>Delivers the message to every matching receiver now and returns their answers.</summary>
        public virtual Collection<object> SendMessage(Message message, FQID destination, FQID sender)
        {
            List<Tuple<MessageReceiver, MessageFilter>> targets;
            lock (_receivers) targets = _receivers.Values.Where(r => r.Item2 == null || r.Item2.Matches(message)).ToList();
            var answers = new Collection<object>();
            foreach (var t in targets)
            {
                var answer = t.Item1(message, destination, sender);
                if (answer != null) answers.Add(answer);
            }
            return answers;
        }

        public Collection<object> SendMessage(Message message, FQID destination) => SendMessage(message, destination, null);
        public Collection<object> SendMessage(Message message) => SendMessage(message, null, null);

        /// <summary>Posting is delivery without waiting for answers: the message is queued and delivered after the post returns,
        /// one at a time in the order posted, on one delivery thread, as the host delivers messages between its processes.</summary>
        public virtual void PostMessage(Message message, FQID destination, FQID sender)
        {
            lock (_posted)
            {
                if (_delivery == null)
                {
                    _delivery = new Thread(DeliverPosted) { IsBackground = true, Name = "Posted messages" };
                    _delivery.Start();
                }
            }
            _posted.Add(() => SendMessage(message, destination, sender));
        }

        private void DeliverPosted()
        {
            foreach (var deliver in _posted.GetConsumingEnumerable())
            {
                // A receiver's failure does not reach the poster; it is logged and delivery goes on.
                try { deliver(); }
                catch (Exception ex) { ExceptionHandler("PostMessage", ex); }
            }
        }

        public void PostMessage(Message message, FQID destination) => PostMessage(message, destination, null);
        public void PostMessage(Message message) => PostMessage(message, null, null);
    }
}
