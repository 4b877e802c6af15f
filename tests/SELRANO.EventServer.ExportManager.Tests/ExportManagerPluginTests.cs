/*
 * Exercises the export manager's event-server plug-in. xUnit creates a new class instance per
 * test, so the constructor runs each time: it points storage at a fresh temp folder holding a
 * processing-server configuration, initializes ExportManagerDefinition, and queues every export
 * job the shared StatusMessage raises. Profiles are added by filling and saving the admin overview
 * page. The rule action is then run against cameras and profiles, and the queued jobs are checked.
 * A further test feeds status messages to the background plug-in and calls its overdue-job check
 * to see which jobs get resent.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SELRANO.EventServer.ExportManager;
using SELRANO.EventServer.ExportManager.Background;
using SELRANO.ExportManager.Shared;
using SELRANO.ExportManager.Shared.Status;
using VideoOS.Common.Proxy.Server.WCF;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using Xunit;

namespace SELRANO.EventServer.ExportManager.Tests
{
    public class ExportManagerPluginTests
    {
        /// <summary>
        /// The id is static, so every test in the class shares it. It is written as the id of the
        /// only processing server and is expected on each job.
        /// </summary>
        private static readonly Guid ExportServiceId = Guid.NewGuid();
        private readonly ExportManagerDefinition _plugin = new ExportManagerDefinition();
        /// <summary>
        /// Jobs arrive asynchronously through ExportJobReceived, and the tests poll this queue with
        /// SpinWait.
        /// </summary>
        private readonly ConcurrentQueue<NewExportJobMessageData> _jobs = new ConcurrentQueue<NewExportJobMessageData>();

        public ExportManagerPluginTests()
        {
            // StorageFolder is set on the type. A fresh folder per test keeps stored settings from
            // one test out of the next.
            ServerCommandServiceClient.StorageFolder = Path.Combine(Path.GetTempPath(), "export-081-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ServerCommandServiceClient.StorageFolder);
            // The file name is the same Guid SharedTests passes to WriteCustomSettingsData. The
            // single processingserver element makes ExportServiceId the only server the overview
            // page offers.
            File.WriteAllText(Path.Combine(ServerCommandServiceClient.StorageFolder, "cf729c7a-a521-4df2-86ec-6d836c40bb07.xml"),
                "<ExportManagerServiceConfiguration><processingserver name='EM gate' url='gate' id='" + ExportServiceId + "' /></ExportManagerServiceConfiguration>");
            // The configuration file is written before Init, so it is in place when the plug-in
            // starts.
            _plugin.Init();
            // The job is the event's sender, not its EventArgs.
            StatusMessage.Instance(false).ExportJobReceived += (s, e) => _jobs.Enqueue((NewExportJobMessageData)s);
        }

        /// <summary>Adds a profile on the overview page as the admin user does and returns its item.</summary>
        private Item AddProfile(string name)
        {
            // Single requires the plug-in to expose exactly one item node, whose overview control
            // is the admin page.
            ItemNode node = _plugin.ItemNodes.Single();
            ItemNodeUserControl page = node.ItemManager.GenerateOverviewUserControl();
            page.Init(null);
            // Controls are found by name at any depth. The combo then selects the first and only
            // server, and the start-before value is set to 2 minutes.
            page.Controls.Find("_TxtName", true).Single().Text = name;
            ((ComboBox)page.Controls.Find("_CmbServer", true).Single()).SelectedIndex = 0;
            ((NumericUpDown)page.Controls.Find("_NumStartBefore", true).Single()).Value = 2;
            ((Button)page.Controls.Find("_BtnSave", true).Single()).PerformClick();
            // The save click must have stored exactly one item with the given name.
            return node.ItemManager.GetItems().Single(i => i.Name == name);
        }

        [Fact]
        public void RuleActionSendsOneJobPerProfileWithTheCamerasAndTheProfilesService()
        {
            Item profile = AddProfile("Gate profile");
            var camera = new Item(new FQID(new ServerId(), Guid.Empty, Guid.NewGuid(), FolderType.No, Kind.Camera), "Cam 1");
            // The camera is registered as a system item so that Configuration knows it.
            Configuration.Instance.AddSystemItem(camera);
            var action = _plugin.ActionManager.GetActionDefinitions().Single();
            // The action's second item kind must be the kind of the plug-in's item node, which is
            // what makes profiles its second argument.
            Assert.Equal(_plugin.ItemNodes.Single().Kind, action.ActionItemKind2.ItemKinds.Single());

            // Cameras go in the first FQID collection and profiles in the second. One job per
            // profile is expected.
            _plugin.ActionManager.ExecuteAction2(action.Id, new Collection<FQID> { camera.FQID }, new Collection<FQID> { profile.FQID }, null);

            Assert.True(SpinWait.SpinUntil(() => _jobs.Any(j => j.ExportProfileId == profile.FQID.ObjectId), 5000));
            NewExportJobMessageData job = _jobs.Single(j => j.ExportProfileId == profile.FQID.ObjectId);
            Assert.Equal(ExportServiceId, job.ExportManagerServiceId);
            Assert.Equal(camera.FQID.ObjectId, job.CameraList.Single());
            Assert.Equal("Gate profile", job.Description);
            // StartDate lies the profile's 2 start-before minutes before EventDate, and the range
            // allows a little slack.
            Assert.InRange((job.EventDate - job.StartDate).TotalMinutes, 1.9, 2.1);
        }

        [Fact]
        public void RuleActionOnAProfileThatIsNoLongerStoredSendsNoJob()
        {
            Item profile = AddProfile("Removed profile");
            var background = (ExportManagerBackgroundPlugin)_plugin.BackgroundPlugins.Single();
            // Clearing the stored profile list keeps the profile item but removes it from the
            // saved properties, so the action finds no stored profile.
            background.SetProperty("ExportProfileList", null);
            background.SaveProperties();
            var action = _plugin.ActionManager.GetActionDefinitions().Single();

            _plugin.ActionManager.ExecuteAction2(action.Id, new Collection<FQID>(), new Collection<FQID> { profile.FQID }, null);

            // There is no event to wait for when a job must not arrive, so the test waits a fixed
            // second before checking.
            Thread.Sleep(1000);
            Assert.DoesNotContain(_jobs, j => j.ExportProfileId == profile.FQID.ObjectId);
        }

        [Fact]
        public void UnconfirmedJobsAreResentAndFinishedOnesAreNot()
        {
            var background = (ExportManagerBackgroundPlugin)_plugin.BackgroundPlugins.Single();
            background.Init();
            // Subscribed after the plug-in: a status seen here has been handled by the plug-in, and the posts before it too (delivered in order).
            var statuses = new ConcurrentQueue<ExportJobStatusMessageData>();
            EventHandler onStatus = (s, e) => statuses.Enqueue((ExportJobStatusMessageData)s);
            StatusMessage.Instance(false).ExportJobStatusReceived += onStatus;
            // This local helper waits up to 10 s for a given job id and state to appear on the
            // status queue.
            bool Handled(Guid jobId, StatusMessage.JobState state) => SpinWait.SpinUntil(() => statuses.Any(s => s.JobId == jobId && s.JobState == state), 10000);
            try
            {
                var unconfirmed = new NewExportJobMessageData { ExportJobId = Guid.NewGuid(), Description = "late", EndDate = DateTime.Now };
                var finished = new NewExportJobMessageData { ExportJobId = Guid.NewGuid(), Description = "done", EndDate = DateTime.Now };
                // Both jobs are posted as Sent a minute in the past, which makes them candidates
                // for the overdue check. The finished one then gets a Done status.
                foreach (var job in new[] { unconfirmed, finished })
                    EnvironmentManager.Instance.PostMessage(new VideoOS.Platform.Messaging.Message(StatusMessage.ExportJobStatusMessage,
                        new ExportJobStatusMessageData { JobId = job.ExportJobId, JobState = StatusMessage.JobState.Sent, ChangedDate = DateTime.Now.AddMinutes(-1), ExportJob = job }));
                StatusMessage.sendExportJobStatusNotification(finished.ExportJobId, Guid.Empty, DateTime.Now, StatusMessage.JobState.Done, "Job is done", finished);
                // Waiting for Done means the plug-in has handled the finished job before the check
                // runs.
                Assert.True(Handled(finished.ExportJobId, StatusMessage.JobState.Done));

                // The private overdue check is called through reflection, synchronously on this
                // thread.
                typeof(ExportManagerBackgroundPlugin).GetMethod("CheckForOverdueJobsInternal", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(background, null);
                // Everything the check posted is delivered once a status posted after it is.
                Guid afterCheck = Guid.NewGuid();
                StatusMessage.sendExportJobStatusNotification(afterCheck, Guid.Empty, DateTime.Now, StatusMessage.JobState.Done, "After the check", null);
                Assert.True(Handled(afterCheck, StatusMessage.JobState.Done));

                Assert.True(SpinWait.SpinUntil(() => _jobs.Any(j => j.ExportJobId == unconfirmed.ExportJobId), 10000));
                // The unconfirmed job is resent with ResendCount 1, and the job marked Done is not
                // resent.
                Assert.Equal(1, _jobs.Single(j => j.ExportJobId == unconfirmed.ExportJobId).ResendCount);
                Assert.DoesNotContain(_jobs, j => j.ExportJobId == finished.ExportJobId);
            }
            finally
            {
                // The handler is removed and the background plug-in closed even when an assertion
                // fails, so nothing stays subscribed to the shared StatusMessage.
                StatusMessage.Instance(false).ExportJobStatusReceived -= onStatus;
                background.Close();
            }
        }
    }
}
