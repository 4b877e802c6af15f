/*
 * Connects a process to the platform's message communication on the master site and relays the
 * export manager's messages in both directions, through one shared instance. On creation it
 * registers a filter for each of five message ids, plus server event indications in service mode.
 * Each filter handler raises a matching .NET event with the message data as sender. Static helpers
 * build data objects and post job, job status, configuration and registration messages, and a
 * service also samples its own CPU use every five seconds for its status report. Close unregisters
 * everything and clears the instance, so the next Instance call builds a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SELRANO.ExportManager.Shared.Logging;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;

namespace SELRANO.ExportManager.Shared.Status
{
    public class StatusMessage
    {
        /// <summary>
        /// These strings are the communication ids used both by the posting helpers and by the
        /// registered filters. A sender and a receiver only meet when the texts match exactly.
        /// </summary>
        public static string StatusReportMessage = "SELRANO.ExportManager.Status";
        public static string ConfigurationChagedNotifyMessage = "SELRANO.ExportManager.ConfigurationChangedNotify";
        public static string ProcessingServerRegistrationChangedMessage = "SELRANO.ExportManager.ProcessingServerRegistrationChangedNotify";
        public static string ExportJobReceivedMessage = "SELRANO.ExportManager.NewExportJobNotify";
        public static string ExportJobStatusMessage = "SELRANO.ExportManager.ExportJobStatusMessageNotify";

        private VideoOS.Platform.Messaging.MessageCommunication _messageCommunication;
        /// <summary>
        /// Handles returned by RegisterCommunicationFilter, kept so cleanUpMessageCommunication can
        /// unregister each filter. The event-indication handle stays null outside service mode.
        /// </summary>
        private object _statusEventReceiver = null;
        private object _configurationChangedReceiver = null;
        private object _processingServerRegistrationChangedReceiver = null;
        private object _newExportJobNotifyReceiver = null;
        private object _exportJobStatusReceiver = null;
        private object _newEventReceivedReceiver = null;
        /// <summary>
        /// Each event is raised with the received message data as the sender and empty EventArgs,
        /// so subscribers cast sender to the data class they expect.
        /// </summary>
        public event EventHandler StatusMessageReceived;
        public event EventHandler ConfigurationChangedReceived;
        public event EventHandler ProcessingServerRegistrationChangedReceiver;
        public event EventHandler ExportJobReceived;
        public event EventHandler ExportJobStatusReceived;
        public event EventHandler EventTriggeredReceived;


        private static StatusMessage statusInstance = null;
        private bool _IsService = false;
        private PerformanceCounter cpuCounter;
        /// <summary>
        /// Static, so it belongs to whichever instance was created in service mode; the timer keeps
        /// running until stopCpuCounter disposes it.
        /// </summary>
        private static Timer _timer;

        private StatusMessage(bool isService)
        {
            this._IsService = isService;
            startMessagingCommunication();
            if (isService)
            {
                // May be null when no Process counter instance matches this process;
                // UpdateCpuUsage then reports zero.
                cpuCounter = GetPerfCounterForProcessId(System.Diagnostics.Process.GetCurrentProcess().Id, "% Processor Time");
                // The timer first fires at once and then every 5000 ms on a thread-pool thread.
                _timer = new Timer(UpdateCpuUsage, null, 0, 5000);
            }
        }

        /// <summary>
        /// Reaches the counter through Instance(true), which returns this object only while
        /// statusInstance is still set. Close therefore calls this before clearing it; afterwards,
        /// Instance would build a new StatusMessage.
        /// </summary>
        private  void stopCpuCounter()
        {
            _timer?.Dispose();
            StatusMessage.Instance(true).CpuCounter?.Dispose();
        }

        /// <summary>
        /// Latest CPU sample, already divided by the core count; the timer thread writes it and
        /// sendServerStatusMessage reads it.
        /// </summary>
        private static float _NextCpuValue = 0f;
        private static Object lockObject = new object();
        /// <summary>
        /// The Process counter's % Processor Time adds up all cores, so the reading is divided by
        /// the core count: 200 on an 8-core machine gives 25. The counter's first NextValue returns
        /// 0, so the first report after start shows 0.
        /// </summary>
        private static void UpdateCpuUsage(object state)
        {
            // No counter when the process has no "Process" counter instance (GetPerfCounterForProcessId returns null).
            _NextCpuValue = (StatusMessage.Instance(true).CpuCounter?.NextValue() ?? 0f) / Environment.ProcessorCount;
        }


        /// <summary>
        /// isService only counts on the call that creates the instance; later calls return the
        /// existing object whatever is passed.
        /// </summary>
        public static StatusMessage Instance(bool isService)
        {
            if (statusInstance == null)
            {
                statusInstance = new StatusMessage(isService);
            }
            return statusInstance;
        }

        public System.Diagnostics.PerformanceCounter CpuCounter
        {
            get { return cpuCounter; }
            set { cpuCounter = value; }
        }

        /// <summary>
        /// Needs the DRARIVEL environment logged in so MasterSite is available. The returned filter
        /// handles are kept for unregistering in cleanUpMessageCommunication.
        /// </summary>
        private void startMessagingCommunication()
        {

            // Starts communication for the master site's server id, then gets the communication
            // object for that same id; every filter below attaches to that object.
            MessageCommunicationManager.Start(VideoOS.Platform.EnvironmentManager.Instance.MasterSite.ServerId);
            _messageCommunication = MessageCommunicationManager.Get(VideoOS.Platform.EnvironmentManager.Instance.MasterSite.ServerId);
            // Attached here and detached in cleanUpMessageCommunication, so a reconnect that runs
            // both does not add the handler twice.
            _messageCommunication.ConnectionStateChangedEvent += _messageCommunication_ConnectionStateChangedEvent;

            _statusEventReceiver = _messageCommunication.RegisterCommunicationFilter(StatusReportReceivedHandler, new CommunicationIdFilter(StatusReportMessage));
            _configurationChangedReceiver = _messageCommunication.RegisterCommunicationFilter(ConfigurationChangedReceivedHandler, new CommunicationIdFilter(ConfigurationChagedNotifyMessage));
            _processingServerRegistrationChangedReceiver = _messageCommunication.RegisterCommunicationFilter(ProcessingServerRegistrationChangedReceivedHandler, new CommunicationIdFilter(ProcessingServerRegistrationChangedMessage));
            _newExportJobNotifyReceiver = _messageCommunication.RegisterCommunicationFilter(NewExportJobNotificationReceivedHandler, new CommunicationIdFilter(ExportJobReceivedMessage));
            _exportJobStatusReceiver = _messageCommunication.RegisterCommunicationFilter(ExportJobStatusReceivedHandler, new CommunicationIdFilter(ExportJobStatusMessage));
            if (_IsService)
            {
                // Server event indications are taken only in service mode;
                // NewEventTriggeredReceivedHandler narrows them down to trigger events.
                _newEventReceivedReceiver = _messageCommunication.RegisterCommunicationFilter(NewEventTriggeredReceivedHandler, new CommunicationIdFilter("Server.NewEventIndication"));
            }
        }

        /// <summary>
        /// Passes on only BaseEvent data that has a header and whose source kind matches
        /// TriggerEvent. It raises EventTriggeredReceived with that source's FQID as sender.
        /// Returning null sends no reply, as in every handler here.
        /// </summary>
        private object NewEventTriggeredReceivedHandler(VideoOS.Platform.Messaging.Message message, VideoOS.Platform.FQID destination, VideoOS.Platform.FQID sender)
        {
            if (message.Data is VideoOS.Platform.Data.BaseEvent)
            {
                VideoOS.Platform.Data.BaseEvent baseEvent = message.Data as VideoOS.Platform.Data.BaseEvent;
                if (baseEvent.EventHeader != null)
                {
                    if (baseEvent.EventHeader.Source.FQID.Kind.ToString().EndsWith(VideoOS.Platform.Kind.TriggerEvent.ToString()))
                    {
                        if (EventTriggeredReceived != null)
                        {
                            EventTriggeredReceived.Invoke(baseEvent.EventHeader.Source.FQID, new System.EventArgs());
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A disconnect tears down all filters and this handler, then registers them anew on the
        /// object Get returns; a connect only logs. Cleanup has to come first:
        /// startMessagingCommunication overwrites the stored handles, after which the old filters
        /// could no longer be unregistered.
        /// </summary>
        private void _messageCommunication_ConnectionStateChangedEvent(object sender, EventArgs e)
        {


            if (!_messageCommunication.IsConnected)
            {
                Logging.Logging.getLoggingInstance().printOut("WARNING: Message Communication to EventServer and other Services disconnected!", false);
                cleanUpMessageCommunication();
                startMessagingCommunication();
            }
            else
            {
                Logging.Logging.getLoggingInstance().printOut("NOTIFICATION: Message Communication to EventServer and other Services connected!", false);
            }
        }

        /// <summary>
        /// Forwards any non-null job data as the sender of ExportJobReceived, and drops messages
        /// without data. The four handlers below follow the same pattern for their own events.
        /// </summary>
        private object NewExportJobNotificationReceivedHandler(VideoOS.Platform.Messaging.Message message, VideoOS.Platform.FQID destination, VideoOS.Platform.FQID sender)
        {
            if (message.Data != null)
            {
                if (ExportJobReceived != null)
                {
                    ExportJobReceived.Invoke(message.Data, new System.EventArgs());
                }
            }
            return null;
        }

        private Object ExportJobStatusReceivedHandler(VideoOS.Platform.Messaging.Message message, VideoOS.Platform.FQID destination, VideoOS.Platform.FQID sender)
        {
            if (message.Data != null)
            {
                if (ExportJobStatusReceived != null)
                {
                    ExportJobStatusReceived.Invoke(message.Data, new System.EventArgs());
                }
            }
            return null;
        }

        private Object ConfigurationChangedReceivedHandler(VideoOS.Platform.Messaging.Message message, VideoOS.Platform.FQID destination, VideoOS.Platform.FQID sender)
        {
            if (message.Data != null)
            {
                if (ConfigurationChangedReceived != null)
                {
                    ConfigurationChangedReceived.Invoke(message.Data, new System.EventArgs());
                }
            }

            return null;
        }

        private Object StatusReportReceivedHandler(VideoOS.Platform.Messaging.Message message, VideoOS.Platform.FQID dest, VideoOS.Platform.FQID source)
        {
            if (message.Data != null)
            {
                if (StatusMessageReceived != null)
                {
                    StatusMessageReceived.Invoke(message.Data, new System.EventArgs());
                }
            }
            return null;
        }


        private Object ProcessingServerRegistrationChangedReceivedHandler(VideoOS.Platform.Messaging.Message message, VideoOS.Platform.FQID dest, VideoOS.Platform.FQID source)
        {
            if (message.Data != null)
            {
                if (ProcessingServerRegistrationChangedReceiver != null)
                {
                    ProcessingServerRegistrationChangedReceiver.Invoke(message.Data, new System.EventArgs());
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the shared instance last, so the next Instance call starts messaging again with a
        /// new object.
        /// </summary>
        public void Close()
        {
            cleanUpMessageCommunication();
            if (_IsService)
            {
                this.stopCpuCounter();
            }
            statusInstance = null;

        }
        /// <summary>
        /// Only the event-indication handle is reset to null, because it alone is checked before
        /// unregistering. startMessagingCommunication always sets the other five.
        /// </summary>
        private void cleanUpMessageCommunication()
        {
            _messageCommunication.UnRegisterCommunicationFilter(_statusEventReceiver);
            _messageCommunication.UnRegisterCommunicationFilter(_configurationChangedReceiver);
            _messageCommunication.UnRegisterCommunicationFilter(_processingServerRegistrationChangedReceiver);
            _messageCommunication.UnRegisterCommunicationFilter(_newExportJobNotifyReceiver);
            _messageCommunication.UnRegisterCommunicationFilter(_exportJobStatusReceiver);
            if (_newEventReceivedReceiver != null)
            {
                _messageCommunication.UnRegisterCommunicationFilter(_newEventReceivedReceiver);
                _newEventReceivedReceiver = null;
            }
            _messageCommunication.ConnectionStateChangedEvent -= _messageCommunication_ConnectionStateChangedEvent;
        }

        /// <summary>
        /// Copies the arguments into a NewExportJobMessageData, posts it under the new-job id, then
        /// posts a status message carrying the same data object. A resendCount of 0 reports Sent
        /// with "New Job sent", while 2 reports Resent with "Resend Job 2". Any exception,
        /// including one from the status post, is swallowed, so callers get no sign of a failure.
        /// </summary>
        public static void sendNewExportJobNotification(System.Guid exportJobId, string exportName, System.Guid profileId, System.Guid exportManagerId, System.DateTime eventDate, System.DateTime startDate, System.DateTime endDate, System.Guid endEventId, List<System.Guid> guids, bool isDatabaseExport, bool compress, bool encrypt, string password, bool isCalbevia, int resendCount)
        {
            try
            {
                Message newExportJobMessage = new Message(ExportJobReceivedMessage);
                NewExportJobMessageData data = new NewExportJobMessageData();
                data.ExportJobId = exportJobId;
                data.ExportProfileId = profileId;
                data.ExportManagerServiceId = exportManagerId;
                data.Description = exportName;
                data.CameraList = guids;
                data.EventDate = eventDate;
                data.StartDate = startDate;
                data.EndDate = endDate;
                data.EndEventId = endEventId;
                data.IsDatabaseExport = isDatabaseExport;
                data.Compress = compress;
                data.Encrypt = encrypt;
                data.Password = password;
                data.IsCalbevia = isCalbevia;
                data.ResendCount = resendCount;

                newExportJobMessage.Data = data;
                EnvironmentManager.Instance.PostMessage(newExportJobMessage);

                string statusMessageText = "New Job sent";
                JobState state = JobState.Sent;
                if (resendCount > 0)
                {
                    state = JobState.Resent;
                    statusMessageText = "Resend Job " + resendCount.ToString();
                }

                // Because the job data travels with the status, a receiver of the status can later
                // resend the job through resendNewExportJobNotification.
                StatusMessage.sendExportJobStatusNotification(exportJobId, exportManagerId, System.DateTime.Now, state, statusMessageText, newExportJobMessage.Data as NewExportJobMessageData);
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Reposts the job data stored in an earlier status message unchanged, then reports Resent
        /// with the fixed text "Job resent". A status without ExportJob throws into the empty
        /// catch, and nothing is posted.
        /// </summary>
        public static void resendNewExportJobNotification(ExportJobStatusMessageData exportJobStatus)
        {
            try
            {
                Message newExportJobMessage = new Message(ExportJobReceivedMessage);
                newExportJobMessage.Data = exportJobStatus.ExportJob;

                EnvironmentManager.Instance.PostMessage(newExportJobMessage);
                StatusMessage.sendExportJobStatusNotification(exportJobStatus.ExportJob.ExportJobId, exportJobStatus.ExportJob.ExportManagerServiceId, System.DateTime.Now, JobState.Resent, "Job resent", newExportJobMessage.Data as NewExportJobMessageData);
            }
            catch (Exception )
            {
            }
        }





        public enum JobState
        {
            Sent,
            Delivered,
            Done,
            Failed,
            Resent,
            // Names the service and the event-server plug-in use for the same states.
            Resend = Resent,
            JobPending = Delivered,
            JobDone = Done,
            JobFailed = Failed
        }

        /// <summary>
        /// InitialDate comes from the caller while ChangedDate is always taken at the moment of
        /// sending; both helpers above pass DateTime.Now as the initial date.
        /// </summary>
        public static void sendExportJobStatusNotification(System.Guid exportJobId, System.Guid exportServerId, System.DateTime initialDate, JobState jobState, string message, NewExportJobMessageData exportJob)
        {
            try
            {
                Message newExportJobMessage = new Message(ExportJobStatusMessage);
                ExportJobStatusMessageData data = new ExportJobStatusMessageData();
                data.ServerId = exportServerId;
                data.JobId = exportJobId;
                data.InitialDate = initialDate;
                data.ChangedDate = System.DateTime.Now;
                data.JobState = jobState;
                data.MessageText = message;
                data.ExportJob = exportJob;

                newExportJobMessage.Data = data;
                EnvironmentManager.Instance.PostMessage(newExportJobMessage);
            }
            catch (Exception )
            {
            }
        }



        /// <summary>
        /// Sends only the server ids. The loop runs outside the try, so a null list or a null entry
        /// throws to the caller, while errors in posting are swallowed.
        /// </summary>
        public static void sendConfigurationChangedMessage(List<ExportServerService> processingServers)
        {
            List<Guid> serverIdList = new List<Guid>();
            foreach (ExportServerService serv in processingServers)
            {
                serverIdList.Add(serv.ServerId);
            }
            try
            {
                Message newStatusMessage = new Message(ConfigurationChagedNotifyMessage);
                ConfigurationChangedMessageData data = new ConfigurationChangedMessageData();
                data.ServerList = serverIdList;

                newStatusMessage.Data = data;
                EnvironmentManager.Instance.PostMessage(newStatusMessage);
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// The flag is passed through as NewRegistred. A null server throws inside the try, and
        /// nothing is sent.
        /// </summary>
        public static void sendProcessingServerRegistrationChangedMessage(ExportServerService server, bool newRegistred)
        {
            try
            {
                Message newMessage = new Message(ProcessingServerRegistrationChangedMessage);
                ProcessingServerRegistrationChangedMessageData data = new ProcessingServerRegistrationChangedMessageData();
                data.ProcessingServer = server.ServerId;
                data.NewRegistred = newRegistred;

                newMessage.Data = data;
                EnvironmentManager.Instance.PostMessage(newMessage);
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// The static lock makes calls from several threads build and post their reports one at a
        /// time. Anything other than an ExportServerService in serv leads to a
        /// NullReferenceException, which is caught and logged.
        /// </summary>
        public void sendServerStatusMessage(object serv)
        {
            lock (lockObject)
            {
                try
                {
                    ExportServerService server = serv as ExportServerService;
                    Message statusMessage = new Message(StatusReportMessage);
                    // The CPU value is formatted with two decimals, so a sample of 25 shows as
                    // 25.00, followed by the pending and executing job counts.
                    string info = "\nAverage CPU " + _NextCpuValue.ToString("n2") + " % over last 10 sec.\n\nExport Jobs: " + server.CurrentExportJobsPending.ToString() + " pending and " + server.CurrentExportJobsExecuting.ToString() + " in execution.";

                    // IsRegistred is set to false in these reports; RegDate marks the send time
                    // and Reason carries the text built above.
                    StatusMessageData smd = new StatusMessageData()
                    {
                        ServerId = server.ServerId,
                        Name = server.Name,
                        Url = server.URL,
                        RegDate = System.DateTime.Now,
                        IsRegistred = false,
                        Reason = info
                    };
                    statusMessage.Data = smd;
                    EnvironmentManager.Instance.PostMessage(statusMessage);
                }
                catch (Exception e)
                {
                    Logging.Logging.getLoggingInstance().printOut(e.Message, false);
                }
            }
        }


        // performance counters

        static Dictionary<int, PerformanceCounter> performanceCounters = new Dictionary<int, PerformanceCounter>();

        /// <summary>
        /// Returns the counter cached for the process id, or else finds the process's counter
        /// instance name and creates and caches a read-only counter. The cache is keyed by process
        /// id only, so the counter name given on the first call for an id decides what later calls
        /// get. A null result is not cached, so the lookup repeats on the next call.
        /// </summary>
        public static PerformanceCounter GetPerfCounterForProcessId(int processId, string processCounterName = "% Processor Time")
        {
            string instance;
            PerformanceCounter counter;
            if (!performanceCounters.TryGetValue(processId, out counter))
            {
                instance = GetInstanceNameForProcessId(processId);
                if (string.IsNullOrEmpty(instance))
                {
                    return null;
                }
                counter = new PerformanceCounter("Process", processCounterName, instance, true);
                performanceCounters[processId] = counter;
            }
            return counter;
        }

        /// <summary>
        /// Disposes and removes every cached counter, so the next GetPerfCounterForProcessId call
        /// for an id creates a new one.
        /// </summary>
        public static void DisposeCounters()
        {
            foreach (PerformanceCounter value in performanceCounters.Values)
            {
                value.Dispose();
            }
            performanceCounters.Clear();
        }

        /// <summary>
        /// Process counter instances are named after the process, with #1, #2 and so on added for
        /// processes that share a name, so the name alone can't tell them apart. Each candidate's
        /// ID Process value is read and compared with the id, and null means no match.
        /// GetProcessById throws when no process has that id.
        /// </summary>
        public static string GetInstanceNameForProcessId(int processId)
        {
            using (var process = Process.GetProcessById(processId))
            {
                string processName = Path.GetFileNameWithoutExtension(process.ProcessName);

                var cat = new PerformanceCounterCategory("Process");

                // StartsWith also admits other processes whose names begin with this one; the ID
                // check below sorts them out.
                var instances = cat.GetInstanceNames()
                    .Where(inst => inst.StartsWith(processName))
                    .ToArray();

                foreach (var instance in instances)
                {
                    using (var cnt = new PerformanceCounter("Process", "ID Process", instance, true))
                    {
                        int val = (int)cnt.RawValue;
                        if (val == processId)
                        {
                            return instance;
                        }
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The message data classes carry only values. Posted messages hold them as their Data object,
    /// and receivers get them back as the event sender.
    /// </summary>
    [Serializable]
    public class ConfigurationChangedMessageData
    {
        private List<Guid> _serverList;
        public List<Guid> ServerList
        {
            get { return _serverList; }
            set { _serverList = value; }
        }
    }

    [Serializable]
    public class ExportJobStatusMessageData
    {
        private System.Guid _ServerId;
        private System.Guid _JobId;
        private StatusMessage.JobState _JobState;
        private System.DateTime _InitialDate;
        private System.DateTime _ChangedDate;
        private string _Message;
        private NewExportJobMessageData _ExportJob;
        public System.Guid ServerId
        {
            get { return _ServerId; }
            set { _ServerId = value; }
        }
        public System.Guid JobId
        {
            get { return _JobId; }
            set { _JobId = value; }
        }
        public SELRANO.ExportManager.Shared.Status.StatusMessage.JobState JobState
        {
            get { return _JobState; }
            set { _JobState = value; }
        }
        public System.DateTime InitialDate
        {
            get { return _InitialDate; }
            set { _InitialDate = value; }
        }
        public System.DateTime ChangedDate
        {
            get { return _ChangedDate; }
            set { _ChangedDate = value; }
        }
        public string MessageText
        {
            get { return _Message; }
            set { _Message = value; }
        }
        public NewExportJobMessageData ExportJob
        {
            get { return _ExportJob; }
            set { _ExportJob = value; }
        }
    }

    /// <summary>
    /// Describes one export job. It is sent as message data and is also stored inside
    /// ExportJobStatusMessageData for resends.
    /// </summary>
    public class NewExportJobMessageData
    {
        private System.Guid _exportJobId;
        /// <summary>
        /// Backs the Description property, which sendNewExportJobNotification fills with the export
        /// name.
        /// </summary>
        private string _Name;
        /// <summary>
        /// Defaults to an empty password and IsCalbevia true when the sender sets neither.
        /// </summary>
        private string _Password = string.Empty;
        private bool _IsCalbevia = true;
        private Guid _ExportProfileId;
        private Guid _ExportManagerServiceId;

        /// <summary>
        /// Camera GUIDs; ExportJobDefinition.CameraItemList resolves them against the
        /// configuration.
        /// </summary>
        private List<System.Guid> _cameraList;
        private DateTime _startDate;
        private DateTime _endDate;
        private DateTime _eventDate;
        private Guid _endEventId;
        private bool _isDatabaseExport;
        private bool _Compress;
        private bool _Encrypt;
        /// <summary>
        /// 0 for a first send; sendNewExportJobNotification reports Resent when the value is above
        /// 0.
        /// </summary>
        private int _ResendCount;

        public List<System.Guid> CameraList
        {
            get { return _cameraList; }
            set { _cameraList = value; }
        }
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }
        public bool IsDatabaseExport
        {
            get { return _isDatabaseExport; }
            set { _isDatabaseExport = value; }
        }
        public Guid ExportProfileId
        {
            get { return _ExportProfileId; }
            set { _ExportProfileId = value; }
        }
        public Guid ExportManagerServiceId
        {
            get { return _ExportManagerServiceId; }
            set { _ExportManagerServiceId = value; }
        }
        public string Description
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public bool Compress
        {
            get { return _Compress; }
            set { _Compress = value; }
        }
        public bool Encrypt
        {
            get { return _Encrypt; }
            set { _Encrypt = value; }
        }
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        public Guid ExportJobId
        {
            get
            {
                return _exportJobId;
            }

            set
            {
                _exportJobId = value;
            }
        }

        public DateTime EventDate
        {
            get
            {
                return _eventDate;
            }

            set
            {
                _eventDate = value;
            }
        }

        public bool IsCalbevia
        {
            get
            {
                return _IsCalbevia;
            }

            set
            {
                _IsCalbevia = value;
            }
        }

        public int ResendCount
        {
            get
            {
                return _ResendCount;
            }

            set
            {
                _ResendCount = value;
            }
        }

        public Guid EndEventId
        {
            get
            {
                return _endEventId;
            }

            set
            {
                _endEventId = value;
            }
        }
    }


    [Serializable]
    public class ProcessingServerRegistrationChangedMessageData
    {
        private Guid _processingServer;
        private bool _NewRegistred;
        public Guid ProcessingServer
        {
            get { return _processingServer; }
            set { _processingServer = value; }
        }
        public bool NewRegistred
        {
            get { return _NewRegistred; }
            set { _NewRegistred = value; }
        }
    }


    [Serializable]
    public class StatusMessageData
    {
        private Guid _ServerId;
        private string _Url;
        private string _Name;
        private DateTime _RegDate;
        /// <summary>
        /// sendServerStatusMessage sets this to false.
        /// </summary>
        private bool _IsRegistred;
        /// <summary>
        /// Holds the CPU and job-count text of a server status report.
        /// </summary>
        private string _Reason;

        public DateTime RegDate
        {
            get { return _RegDate; }
            set { _RegDate = value; }
        }

        public bool IsRegistred
        {
            get { return _IsRegistred; }
            set { _IsRegistred = value; }
        }
        public string Reason
        {
            get { return _Reason; }
            set { _Reason = value; }
        }

        public Guid ServerId
        {
            get
            {
                return _ServerId;
            }

            set
            {
                _ServerId = value;
            }
        }

        public string Url
        {
            get
            {
                return _Url;
            }

            set
            {
                _Url = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }

            set
            {
                _Name = value;
            }
        }

    }

}
