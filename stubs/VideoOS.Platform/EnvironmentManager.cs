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
        /// one at a time in the order posted, on one delivery thread, as the host delivers messages between its processes.
        /// A receiver's answer to a message that another thread posted goes, in the host, to the other process and back through
        /// the server, so it arrives after what that thread posts next: it is held until that thread posts again or ends, and
        /// at most for AnswerHold.</summary>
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
            Thread poster = Thread.CurrentThread;
            Action deliver = () => { _cause = poster; SendMessage(message, destination, sender); };
            lock (_answers)
            {
                if (poster == _delivery && _cause != _delivery)
                {
                    _answers.Add(Tuple.Create(_cause, DateTime.UtcNow, deliver));
                    return;
                }
                _posted.Add(deliver);
                Release(a => a.Item1 == poster);
            }
        }

        private static readonly TimeSpan AnswerHold = TimeSpan.FromSeconds(2);
        private readonly List<Tuple<Thread, DateTime, Action>> _answers = new List<Tuple<Thread, DateTime, Action>>();
        private Thread _cause; // who posted the message being delivered

        private void Release(Func<Tuple<Thread, DateTime, Action>, bool> due)
        {
            foreach (var answer in _answers.Where(due).ToList())
            {
                _answers.Remove(answer);
                _posted.Add(answer.Item3);
            }
        }

        private void DeliverPosted()
        {
            while (true)
            {
                // A receiver's failure does not reach the poster; it is logged and delivery goes on.
                if (_posted.TryTake(out Action deliver, 100))
                {
                    try { deliver(); }
                    catch (Exception ex) { ExceptionHandler("PostMessage", ex); }
                }
                lock (_answers) Release(a => !a.Item1.IsAlive || DateTime.UtcNow - a.Item2 > AnswerHold);
            }
        }

        public void PostMessage(Message message, FQID destination) => PostMessage(message, destination, null);
        public void PostMessage(Message message) => PostMessage(message, null, null);
    }
}
