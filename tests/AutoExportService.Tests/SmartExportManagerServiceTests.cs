/*
 * Starts the export service once for the whole test class, as the service control manager would,
 * with its local configuration, export folder and settings folder all under a fresh temporary
 * root. The constructor calls the service's protected OnStart through reflection and waits until
 * the service has written this server's id into the settings file and finished initializing. Every
 * job status message after that is queued in States. The tests then drive jobs, a plug-in-created
 * job and the retention pass against that running service and check the folders, XML files and
 * states it produces.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Xml;
using AutoExportService;
using SELRANO.EventServer.ExportManager;
using SELRANO.EventServer.ExportManager.Background;
using SELRANO.ExportManager.Shared;
using SELRANO.ExportManager.Shared.Configuration;
using SELRANO.ExportManager.Shared.Status;
using VideoOS.Common.Proxy.Server.WCF;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using Xunit;

namespace AutoExportService.Tests
{
    /// <summary>The service started as the service control manager starts it, on this machine's files and the management-server stand-in.</summary>
    public class RunningService : IDisposable
    {
        /// <summary>
        /// A new GUID per fixture, so the configuration, exports and settings files of one run
        /// never mix with another's.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "export-072-" + Guid.NewGuid().ToString("N"));
        public readonly ExportServerService Server;
        public readonly SmartExportManagerService Service;
        /// <summary>
        /// Filled from status events raised off the test thread, hence a concurrent queue that the
        /// tests read while it may still grow.
        /// </summary>
        public readonly ConcurrentQueue<ExportJobStatusMessageData> States = new ConcurrentQueue<ExportJobStatusMessageData>();

        public RunningService()
        {
            // confPath is static and the file names are appended with plain string concatenation,
            // so it needs the trailing slash.
            ExportManagerConfiguration.confPath = Path.Combine(Root, "conf") + "/";
            Directory.CreateDirectory(ExportManagerConfiguration.confPath);
            LocalConfigReaderWriter.WriteLocalAccessConfiguration(ExportManagerConfiguration.confPath + ExportManagerConfiguration.confAccessFile, "127.0.0.1", "user", "pass");
            Server = new ExportServerService("EM test", "127.0.0.1", Guid.NewGuid(), Path.Combine(Root, "exports") + "/", 60, 100);
            LocalConfigReaderWriter.WriteLocalServerConfiguration(ExportManagerConfiguration.confPath + ExportManagerConfiguration.confServerIdFile, Server);
            // Set before OnStart so the service reads and writes its settings in the test's own
            // folder.
            ServerCommandServiceClient.StorageFolder = Path.Combine(Root, "managementserver");
            Directory.CreateDirectory(ServerCommandServiceClient.StorageFolder);
            // The file must exist before StatusReady polls it, since File.ReadAllText throws on a
            // missing file; it starts with an empty configuration element.
            File.WriteAllText(Path.Combine(ServerCommandServiceClient.StorageFolder, "cf729c7a-a521-4df2-86ec-6d836c40bb07.xml"), "<ExportManagerServiceConfiguration />");

            Service = new SmartExportManagerService();
            // The string[] is wrapped in an object[] on purpose: passed bare, it would convert to
            // the params array itself, and OnStart would get zero arguments instead of one.
            Invoke("OnStart", new object[] { new string[0] });
            // A failed wait fails the fixture, and with it every test in the class.
            Assert.True(SpinWait.SpinUntil(() => StatusReady(), 60000), "service did not register");
            // Subscribed only once the service is ready, so States holds only messages from the
            // tests' own actions.
            StatusMessage.Instance(true).ExportJobStatusReceived += (s, e) => States.Enqueue((ExportJobStatusMessageData)s);
        }

        private bool StatusReady()
        {
            string setting = File.ReadAllText(Path.Combine(ServerCommandServiceClient.StorageFolder, "cf729c7a-a521-4df2-86ec-6d836c40bb07.xml"));
            // Ready only when both hold: the settings file names this server's id, and the private
            // _IsInitializing field reads false. Equals compares the boxed bool.
            return setting.Contains(Server.ServerId.ToString()) && typeof(SmartExportManagerService).GetField("_IsInitializing", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Service).Equals(false);
        }

        /// <summary>
        /// Non-public instance methods are looked up on the service type first, then on ServiceBase
        /// when the first lookup finds nothing.
        /// </summary>
        public object Invoke(string method, params object[] args) =>
            (typeof(SmartExportManagerService).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
             ?? typeof(ServiceBase).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)).Invoke(Service, args);

        /// <summary>
        /// Stops the service once all tests of the class have run.
        /// </summary>
        public void Dispose() => Invoke("OnStop");
    }

    public class SmartExportManagerServiceTests : IClassFixture<RunningService>
    {
        private readonly RunningService _running;
        public SmartExportManagerServiceTests(RunningService running) { _running = running; }

        [Fact]
        public void JobWaitsForItsEndEventThenExportsTheCamerasAndWritesItsInfo()
        {
            // The camera is registered in the configuration so the service can resolve it by
            // object id and name it "Cam 1" in the export info.
            var camera = new Item(new FQID(EnvironmentManager.Instance.MasterSite.ServerId, Guid.Empty, Guid.NewGuid(), FolderType.No, Kind.Camera), "Cam 1");
            Configuration.Instance.AddSystemItem(camera);
            Guid endEvent = Guid.NewGuid(), job = Guid.NewGuid(), otherJob = Guid.NewGuid();
            DateTime start = DateTime.Now.AddMinutes(-10);

            // This job targets a random server id, not this service's, so the service should only
            // see it as sent and export nothing.
            StatusMessage.sendNewExportJobNotification(otherJob, "Other", Guid.NewGuid(), Guid.NewGuid(), DateTime.Now, start, DateTime.Now.AddMinutes(-1), Guid.Empty, new List<Guid> { camera.FQID.ObjectId }, true, false, false, "", true, 0);
            // Addressed to this server, with an end an hour away and endEvent as its trigger, so
            // it may finish only once that event arrives.
            StatusMessage.sendNewExportJobNotification(job, "Gate", Guid.NewGuid(), _running.Server.ServerId, DateTime.Now, start, DateTime.Now.AddHours(1), endEvent, new List<Guid> { camera.FQID.ObjectId }, true, false, false, "", true, 0);
            // Twelve seconds gives a service that ignored the end event time to finish the job
            // early, which the next assert would catch.
            Thread.Sleep(12000);
            Assert.DoesNotContain(_running.States, s => s.JobId == job && s.JobState == StatusMessage.JobState.Done);

            // An event whose source object id equals endEvent is what releases the job.
            EnvironmentManager.Instance.PostMessage(new Message(MessageId.Server.NewEventIndication)
            {
                Data = new BaseEvent { EventHeader = new EventHeader { Source = new EventSource { FQID = new FQID(new ServerId(), Guid.Empty, endEvent, FolderType.No, Kind.TriggerEvent) } } }
            });
            Assert.True(SpinWait.SpinUntil(() => _running.States.Any(s => s.JobId == job && s.JobState == StatusMessage.JobState.Done), 30000), "job not done");

            // Single requires exactly one run folder under exports/Gate.
            string jobFolder = Directory.GetDirectories(Path.Combine(_running.Root, "exports", "Gate")).Single();
            Assert.True(File.Exists(Path.Combine(jobFolder, "Client Files", "Gate", "export.txt")));
            var info = new XmlDocument();
            info.Load(Path.Combine(jobFolder, "ExportInfo.xml"));
            Assert.Equal("Cam 1", info.SelectSingleNode("ExportJob/Information/Camera/@Name").Value);
            Assert.Equal(new[] { StatusMessage.JobState.Sent }, _running.States.Where(s => s.JobId == otherJob).Select(s => s.JobState).ToArray());
            Assert.False(Directory.Exists(Path.Combine(_running.Root, "exports", "Other")));
        }

        /// <summary>081 and 072 in one process, as PluginHost runs them: the service's answer to a new job comes after the plug-in has
        /// recorded the job as sent, so the job is tracked as delivered (not resent every 30 s).</summary>
        [Fact]
        public void AJobTheEventServerPlugInSendsIsTrackedAsDeliveredOnceTheServiceAnswers()
        {
            var plugin = new ExportManagerDefinition();
            plugin.Init();
            var background = (ExportManagerBackgroundPlugin)plugin.BackgroundPlugins.Single();
            background.Init();
            // Another handler is attached as well; this one only counts answers and must be
            // detached afterwards.
            var answers = new ConcurrentQueue<ExportJobStatusMessageData>(); // subscribed after the plug-in: seen here once the plug-in has handled it
            EventHandler onStatus = (s, e) => answers.Enqueue((ExportJobStatusMessageData)s);
            StatusMessage.Instance(false).ExportJobStatusReceived += onStatus;
            try
            {
                ItemNode node = plugin.ItemNodes.Single();
                ItemNodeUserControl page = node.ItemManager.GenerateOverviewUserControl();
                page.Init(null);
                // Fills the profile page as a user would: name, the running server, then save,
                // which creates the "Gate watch" item.
                page.Controls.Find("_TxtName", true).Single().Text = "Gate watch";
                var servers = (System.Windows.Forms.ComboBox)page.Controls.Find("_CmbServer", true).Single();
                servers.SelectedItem = servers.Items.Cast<object>().Single(i => i.ToString() == _running.Server.Name);
                ((System.Windows.Forms.Button)page.Controls.Find("_BtnSave", true).Single()).PerformClick();
                Item profile = node.ItemManager.GetItems().Single(i => i.Name == "Gate watch");

                // Running the plug-in's only action on the profile starts a new export job for it.
                plugin.ActionManager.ExecuteAction2(plugin.ActionManager.GetActionDefinitions().Single().Id, new Collection<FQID>(), new Collection<FQID> { profile.FQID }, null);

                Assert.True(SpinWait.SpinUntil(() => answers.Any(a => a.ExportJob?.ExportProfileId == profile.FQID.ObjectId && a.MessageText == "New Job received"), 30000), "no answer");
                Guid job = answers.First(a => a.MessageText == "New Job received").JobId;
                // The plug-in keeps its job states in a private dictionary, read here through
                // reflection.
                var tracked = (ConcurrentDictionary<Guid, ExportJobStatusMessageData>)typeof(ExportManagerBackgroundPlugin).GetField("jobStatusDictionary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(background);
                Assert.Equal(StatusMessage.JobState.Delivered, tracked[job].JobState);
            }
            finally
            {
                // Detaching the handler and closing the plug-in keep later tests free of its
                // handlers and background work.
                StatusMessage.Instance(false).ExportJobStatusReceived -= onStatus;
                background.Close();
            }
        }

        [Fact]
        public void RetentionDeletesUnlockedExportsPastTheirDaysAndKeepsLockedOnes()
        {
            string old = WriteExport("Old", false), locked = WriteExport("Kept", true);

            // Runs the private retention pass directly instead of waiting for the service to run
            // it.
            _running.Invoke("checkAllExportForRetainingDays");

            Assert.False(Directory.Exists(old));
            Assert.True(Directory.Exists(locked));
            var info = new XmlDocument();
            info.Load(Path.Combine(_running.Root, "exports", "ProcessInfo.xml"));
            // The locked export was kept, so the storage info's locked count must not be "0".
            Assert.NotEqual("0", info.SelectSingleNode("ProcessInfo/StorageInfo/@locked").Value);
        }

        private string WriteExport(string name, bool locked)
        {
            string folder = Path.Combine(_running.Root, "exports", name, "20200101_00_00_00");
            Directory.CreateDirectory(folder);
            // A date 100 days back is old enough that the test expects the unlocked export to be
            // removed.
            DateTime date = DateTime.Now.AddDays(-100);
            // The dates are concatenated with the current culture's format, so the service must
            // parse them with the same culture.
            File.WriteAllText(Path.Combine(folder, "ExportInfo.xml"), "<ExportJob><Information Name='" + name + "' Start='" + date + "' End='" + date + "' CommandDate='" + date + "' HasDeleteLock='" + locked + "' /></ExportJob>");
            return folder;
        }
    }
}
