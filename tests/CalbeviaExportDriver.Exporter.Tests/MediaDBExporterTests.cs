/*
 * Runs MediaDBExporter on a list of camera ids and a time span, then checks the progress event it
 * raises. A successful export reaches progress 100, writes an export.txt index naming the known
 * camera, and creates an img folder. A list with no known camera ends with the error "Nothing to
 * export".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CalbeviaExportDriver.Exporter;
using SELRANO.ExportManager.Shared.Configuration;
using VideoOS.Platform;
using Xunit;

namespace CalbeviaExportDriver.Exporter.Tests
{
    public class MediaDBExporterTests
    {
        /// <summary>
        /// Waits at most 10 seconds for the first progress event. Each event overwrites last, so
        /// the latest one seen by then is returned.
        /// </summary>
        private static DBMediaExporterProgressEvent Export(List<Guid> cameras, DateTime start, DateTime end, string folder)
        {
            var exporter = new MediaDBExporter("Gate");
            DBMediaExporterProgressEvent last = null;
            var done = new ManualResetEventSlim();
            exporter.progressEventHandler += (s, e) => { last = e; done.Set(); };
            exporter.startExport(new ExtendedDRARIVELSystemInfo(), cameras, DateTime.Now, start, end, folder, false, true, "pw", "Gate export");
            Assert.True(done.Wait(10000));
            // Closed only after the wait, so the export is not cut short.
            exporter.Close();
            return last;
        }

        [Fact]
        public void ExportsTheFoundCamerasForTheTimeSpan()
        {
            var camera = new Item(new FQID(new ServerId(), Guid.Empty, Guid.NewGuid(), FolderType.No, Kind.Camera), "Cam 1");
            Configuration.Instance.AddSystemItem(camera);
            string folder = Path.Combine(Path.GetTempPath(), "export-087-" + Guid.NewGuid().ToString("N"));

            // One registered camera and one unknown id: the unknown id is skipped and the export
            // still succeeds.
            DBMediaExporterProgressEvent result = Export(new List<Guid> { camera.FQID.ObjectId, Guid.NewGuid() }, DateTime.Now.AddMinutes(-10), DateTime.Now, folder);

            Assert.False(result.ErrorCode);
            Assert.Equal(100, result.Progress);
            string index = File.ReadAllText(Path.Combine(folder, "Gate export", "export.txt"));
            Assert.Contains("Device " + camera.FQID.ObjectId + " Cam 1", index);
            Assert.Contains("Encrypted True _256", index);
            Assert.True(Directory.Exists(Path.Combine(folder, "img")));
        }

        [Fact]
        public void UnknownCamerasEndTheExportWithTheExportersError()
        {
            // With no known camera the exporter reports an error through the same progress event
            // rather than throwing.
            DBMediaExporterProgressEvent result = Export(new List<Guid> { Guid.NewGuid() }, DateTime.Now.AddMinutes(-10), DateTime.Now, Path.GetTempPath());

            Assert.True(result.ErrorCode);
            Assert.Equal("Nothing to export", result.ErrorMessage);
        }
    }
}
