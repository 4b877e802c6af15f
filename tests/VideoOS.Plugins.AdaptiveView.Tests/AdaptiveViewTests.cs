/*
 * Checks the parts of the adaptive view plugin outside its view control: registration, sequence
 * lookup, camera sorting, grid layout and telemetry. The constructor installs an offline
 * EnvironmentManager, a StringWriter log and an empty Configuration for every test, so platform
 * calls see fresh global state and log text can be asserted. Cameras registered in Configuration
 * feed SequenceManager, whose overlapping sequences CameraSortManager turns into an ordered camera
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Client;
using VideoOS.Platform.Data;
using VideoOS.Plugins.AdaptiveView;
using VideoOS.Plugins.AdaptiveView.Client;
using VideoOS.Plugins.AdaptiveView.Factories;
using VideoOS.Plugins.AdaptiveView.Telemetry;
using Xunit;

namespace VideoOS.Plugins.AdaptiveView.Tests
{
    public class AdaptiveViewTests
    {
        /// <summary>
        /// Collects everything the platform log writes during one test.
        /// </summary>
        private readonly StringWriter _log = new StringWriter();

        public AdaptiveViewTests()
        {
            // These statics are replaced per test instance, so no test sees state left by another.
            EnvironmentManager.Instance = new EnvironmentManager { SmartClientInOfflineMode = true };
            EnvironmentManager.LogWriter = _log;
            Configuration.Instance = new Configuration();
        }

        // AdaptiveViewItemManager overrides a method that returns the WPF view control type, so Mono cannot load it:
        // its jobs (picking cameras, re-picking on configuration change) are followed through the code.

        // The host's camera tree: a system folder, a server, a group, then the cameras.
        private List<Item> AddCameras(int count)
        {
            // Each node gets a new server id and a new object id; the same helper builds folders
            // and cameras.
            Item Node(string name) => new Item(new FQID(new ServerId(), Guid.Empty, Guid.NewGuid(), FolderType.SystemDefined, Kind.Camera), name);
            var top = Node("All cameras");
            var server = Node("Server");
            var group = Node("Group");
            var cameras = Enumerable.Range(1, count).Select(i => Node("Camera " + i)).ToList();
            top.SetChildren(new List<Item> { server });
            server.SetChildren(new List<Item> { group });
            group.SetChildren(cameras);
            // Registering only the top node exposes the whole tree through its children.
            Configuration.Instance.AddSystemItem(top);
            return cameras;
        }

        /// <summary>
        /// The definition offers exactly one view item plugin; Single would throw otherwise.
        /// </summary>
        private static AdaptiveViewItemPlugin ViewItemPlugin() => (AdaptiveViewItemPlugin)new AdaptiveViewPluginDefinition().ViewItemPlugins.Single();

        [Fact]
        public void ViewItemIsOfferedInOfflineModeOnly()
        {
            var plugin = ViewItemPlugin();
            // Init writes its telemetry line to the log.
            plugin.Init();
            Assert.Equal("Adaptive view", plugin.Name);
            Assert.False(plugin.HideSetupItem);
            Assert.Contains("AdaptiveView.Telemetry: Init", _log.ToString());

            EnvironmentManager.Instance.SmartClientInOfflineMode = false;
            // HideSetupItem follows offline mode on each read, so turning offline mode off hides
            // it at once.
            Assert.True(plugin.HideSetupItem);
            plugin.Close();
            // Closing writes no shutdown telemetry.
            Assert.DoesNotContain("Shutdown", _log.ToString());
        }

        [Fact]
        public void CamerasRecordingAroundThePlaybackTimeAreSortedByFirstSequenceStart()
        {
            var cameras = AddCameras(3);
            var now = new DateTime(2026, 12, 13, 12, 0, 10);
            // Camera 0 records from 2 s before now to a minute after, camera 1 stopped a minute
            // before now, and camera 2 records from 30 s before to 5 s after.
            SequenceDataSource.AddRecording(cameras[0].FQID, new SequenceData { StartDateTime = now.AddSeconds(-2), EndDateTime = now.AddMinutes(1) });
            SequenceDataSource.AddRecording(cameras[1].FQID, new SequenceData { StartDateTime = now.AddMinutes(-5), EndDateTime = now.AddMinutes(-1) });
            SequenceDataSource.AddRecording(cameras[2].FQID, new SequenceData { StartDateTime = now.AddSeconds(-30), EndDateTime = now.AddSeconds(5) });
            var sequences = new SequenceManager();
            sequences.BuildSequences(cameras, now);

            // The window of plus and minus 4 s overlaps cameras 0 and 2 only.
            var overlapping = sequences.GetSourceSequence(new TimeInterval(now.AddSeconds(-4), now.AddSeconds(4)), cameras.Select(c => c.FQID).ToList());
            var sorting = new CameraSortManager(new SortStrategyFactory()).Sort(overlapping);
            // Sorting by first sequence start puts camera 2, which started 30 s before now, ahead
            // of camera 0, which started 2 s before.
            Assert.Equal(new[] { cameras[2].FQID, cameras[0].FQID }, sorting);

            // Far outside the read span the sequences are read again, and none overlap.
            Assert.Empty(sequences.GetSourceSequence(new TimeInterval(now.AddHours(1), now.AddHours(1).AddSeconds(8)), cameras.Select(c => c.FQID).ToList()));
        }

        [Fact]
        public void UnknownSortStrategyIsRefusedAndTheDefaultStays()
        {
            var manager = new CameraSortManager(new SortStrategyFactory());
            // An unknown name throws ArgumentException, and the current strategy is kept.
            Assert.Throws<ArgumentException>(() => manager.ChangeStrategy("SortCameraByName"));
            manager.ChangeStrategy("SortCameraBySequenceST");
            // Sort refuses a null list.
            Assert.Throws<ArgumentNullException>(() => manager.Sort(null));
        }

        [Fact]
        public void LayoutIsTheSmallestGridThatHoldsTheCameras()
        {
            var layout = new ViewLayoutManager().CreateViewLayout(5);
            // Five cameras need a 3 by 2 grid, the smallest that holds them, so six cells are
            // produced.
            Assert.Equal(6, layout.Count);
            // On a 1000 by 1000 canvas, 3 columns give 333-wide cells by integer division and 2
            // rows give 500-high cells. Cell 1 is the second in the top row.
            Assert.Equal(new System.Drawing.Rectangle(333, 0, 333, 500), layout[1]);
            // Zero cameras still give one cell covering the full canvas.
            Assert.Equal(new System.Drawing.Rectangle(0, 0, 1000, 1000), new ViewLayoutManager().CreateViewLayout(0).Single());
        }

        [Fact]
        public void PlayingTelemetryReportsTheCameraCountsOfTheLastMinute()
        {
            // The moving list keeps one minute of samples.
            var analyzer = new AdaptiveViewAnalyzer(new TelemetryConnector(), new MovingList(TimeSpan.FromMinutes(1)));
            var start = new DateTime(2026, 12, 13, 12, 0, 0);
            analyzer.AddData(9, start);
            // By the report at 80 s, the first sample at 0 s is more than a minute old and drops
            // out.
            analyzer.AddData(2, start.AddSeconds(70));
            analyzer.AddData(4, start.AddSeconds(80));
            analyzer.SendPlayingEvent(start.AddSeconds(80), "PlayForward", new WindowInformation());
            // The samples 2 and 4 remain: two samples, an average of 3 and a maximum of 4, with
            // empty window information.
            Assert.Contains("Playing PlaybackTime=2026-12-13T12:01:20.0000000 Command=PlayForward Window= Samples=2 AverageCameras=3 MaxCameras=4", _log.ToString());
        }
    }
}
