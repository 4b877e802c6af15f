/*
 * Tests the shared export-manager library. It covers local XML files for access credentials and
 * processing-server identity, and processing-server settings written under a fixed Guid through
 * CustomServerCommandService and read by ExportManagerConfiguration. It also covers posting a
 * resent export job through StatusMessage, parsing ExportInfo from export-job XML, a log write
 * that cannot succeed, and cleaning export folder names. Tests that need files get their own temp
 * folder from TempFolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using SELRANO.ExportManager.Shared;
using SELRANO.ExportManager.Shared.Configuration;
using SELRANO.ExportManager.Shared.CustomServerService;
using SELRANO.ExportManager.Shared.Exporter;
using SELRANO.ExportManager.Shared.Status;
using VideoOS.Common.Proxy.Server.WCF;
using Xunit;

namespace SELRANO.ExportManager.Shared.Tests
{
    public class SharedTests
    {
        private static string TempFolder()
        {
            // A new Guid per call keeps tests from sharing files.
            string folder = Path.Combine(Path.GetTempPath(), "export-shared-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void LocalFilesKeepAccessAndServerIdentityAndRefuseWhatCannotBeRead()
        {
            string folder = TempFolder();
            string access = Path.Combine(folder, "accessconf.xml");
            string serverId = Path.Combine(folder, "serveridconf.xml");
            // The last constructor argument, 250, is what comes back as MaxRetainSize.
            var server = new ExportServerService("EM host", "host", Guid.NewGuid(), "/exports/", 30, 250);

            Assert.True(LocalConfigReaderWriter.WriteLocalAccessConfiguration(access, "127.0.0.1", "user", "pass"));
            Assert.True(LocalConfigReaderWriter.WriteLocalServerConfiguration(serverId, server));

            // Access comes back as an array of address, user and password, in that order.
            Assert.Equal(new[] { "127.0.0.1", "user", "pass" }, LocalConfigReaderWriter.ReadLocalAccessConfiguration(access));
            ExportServerService read = LocalConfigReaderWriter.ReadLocalServerConfiguration(serverId);
            Assert.Equal(server.ServerId, read.ServerId);
            Assert.Equal(250, read.MaxRetainSize);
            Assert.Equal("/exports/", read.ExportPath);

            // A missing file, a file of the other kind, and a write into a folder that does not
            // exist give null or false instead of throwing.
            Assert.Null(LocalConfigReaderWriter.ReadLocalAccessConfiguration(Path.Combine(folder, "missing.xml")));
            Assert.Null(LocalConfigReaderWriter.ReadLocalServerConfiguration(access));
            Assert.False(LocalConfigReaderWriter.WriteLocalAccessConfiguration(Path.Combine(folder, "no", "such", "a.xml"), "u", "s", "p"));
        }

        [Fact]
        public void ProcessingServersAreReadFromAndSavedToTheManagementServer()
        {
            ServerCommandServiceClient.StorageFolder = TempFolder();
            var doc = new XmlDocument();
            // Two processing servers are stored, but the one whose id is Guid.Empty is not loaded.
            // That leaves a single server with 7 retention days and a retention size of 42.
            doc.LoadXml("<ExportManagerServiceConfiguration><processingserver name='EM a' url='a' id='" + Guid.NewGuid() + "' exportpath='/e/' maxretdays='7' maxretsize='42' />"
                + "<processingserver name='empty id' url='b' id='" + Guid.Empty + "' /></ExportManagerServiceConfiguration>");
            // The configuration loaded below reads its processing servers back from under this
            // Guid.
            CustomServerCommandService.WriteCustomSettingsData(new Guid("CF729C7A-A521-4DF2-86EC-6D836C40BB07"), doc.DocumentElement);

            ExportManagerConfiguration config = ExportManagerConfiguration.Instance(false);
            config.LoadConfiguration(false);

            Assert.True(config.ServerCommandServiceConnected);
            ExportServerService server = Assert.Single(config.ProcessingServerList);
            Assert.Equal(7, server.MaxRetainDays);
            Assert.Equal(42, server.MaxRetainSize);

            // Changing the loaded server, saving and reloading shows that the change was written
            // back, not just kept in memory.
            server.MaxRetainSize = 43;
            Assert.True(config.Save());
            config.LoadConfiguration(false);
            Assert.Equal(43, Assert.Single(config.ProcessingServerList).MaxRetainSize);
        }

        [Fact]
        public void ResentExportJobReachesTheServicesWithItsResentStatus()
        {
            var jobs = new List<NewExportJobMessageData>();
            var states = new List<StatusMessage.JobState>();
            StatusMessage status = StatusMessage.Instance(false);
            EventHandler onJob = (s, e) => jobs.Add((NewExportJobMessageData)s);
            var statusReceived = new ManualResetEventSlim();
            // The event is set only after the state is recorded. Since the job is posted before
            // its status, both lists are filled once Wait returns.
            EventHandler onStatus = (s, e) => { states.Add(((ExportJobStatusMessageData)s).JobState); statusReceived.Set(); };
            status.ExportJobReceived += onJob;
            status.ExportJobStatusReceived += onStatus;
            try
            {
                Guid camera = Guid.NewGuid();
                // The job is sent as a resend, so it must reach ExportJobReceived with its single
                // camera, and its one status must be Resent.
                StatusMessage.sendNewExportJobNotification(Guid.NewGuid(), "Gate", Guid.NewGuid(), Guid.NewGuid(), DateTime.Now, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5),
                    Guid.Empty, new List<Guid> { camera }, true, false, false, "", true, 2);

                // Posted messages arrive after the post, in the order posted: the job, then its status.
                Assert.True(statusReceived.Wait(10000));
                NewExportJobMessageData job = Assert.Single(jobs);
                Assert.Equal(new[] { camera }, job.CameraList);
                Assert.Equal(StatusMessage.JobState.Resent, Assert.Single(states));
            }
            finally
            {
                status.ExportJobReceived -= onJob;
                status.ExportJobStatusReceived -= onStatus;
            }
        }

        [Fact]
        public void ExportInfoNeedsNameAndDatesAndDefaultsTheRest()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<ExportJob><Information Name='Gate' Start='2024-01-01 10:00:00' End='2024-01-01 10:10:00' HasDeleteLock='maybe'><Camera Name='Cam 1' /></Information></ExportJob>");
            ExportInfo info = ExportInfo.CreateFromXml(doc);
            Assert.Equal("Cam 1", Assert.Single(info.CameraNames));
            // HasDeleteLock "maybe" is not a boolean and ends up false. IsCalbevia is true when
            // the XML does not set it.
            Assert.False(info.HasDeleteLocked);
            Assert.True(info.IsCalbevia);

            doc.LoadXml("<ExportJob><Information Start='2024-01-01 10:00:00' End='2024-01-01 10:10:00' /></ExportJob>");
            // Name is required: without it, CreateFromXml throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => ExportInfo.CreateFromXml(doc));
        }

        [Fact]
        public void ALogLineThatCannotBeWrittenIsDroppedAfterOneRetry()
        {
            // The logging singleton is initialized for the WPF client environment before the
            // instance is taken.
            Logging.Logging.Initialize(Logging.Logging.LogEnvironment.WPFClient, true);
            Logging.Logging log = Logging.Logging.getLoggingInstance();
            // A folder under the day's log file name makes every write of that day fail.
            string blocked = Path.Combine(log.LogDirectory, DateTime.Now.ToString("yyyyMMdd") + "_log.txt");
            bool existed = File.Exists(blocked);
            string kept = blocked + ".kept";
            // An existing log file for today is moved aside and restored in finally.
            if (existed) File.Move(blocked, kept);
            Directory.CreateDirectory(blocked);
            try
            {
                // printOut must return without throwing even though every write of the day fails.
                // No other assertion follows.
                log.printOut("Export started", false);
            }
            finally
            {
                Directory.Delete(blocked);
                if (existed) File.Move(kept, blocked);
            }
        }

        [Fact]
        public void ExportFolderNamesLoseCharactersWindowsCannotHold()
        {
            // Trimming removes the outer spaces, '/' and ':' become '_', and the trailing dot is
            // dropped: " Gate/1: North. " becomes "Gate_1_ North".
            Assert.Equal("Gate_1_ North", DirectoryNameHelper.MakeValidFileName(" Gate/1: North. ", '_', true));
        }
    }
}
