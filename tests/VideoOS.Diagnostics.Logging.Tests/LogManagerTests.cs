/*
 * Checks that a ModifyLogParameter handler can redirect a file logger's file name, here into a
 * fresh temporary folder. It also checks that the logger writes error entries but drops debug
 * entries at its default level.
 */
using System;
using System.IO;
using VideoOS.Diagnostics.Logging;
using Xunit;

namespace VideoOS.Diagnostics.Logging.Tests
{
    public class LogManagerTests
    {
        [Fact]
        public void GetLogger_WritesToTheFileAHandlerPointsAt()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            EventHandler<LogManager.LogInitializeParameterEventArgs> handler = (sender, e) =>
            {
                if (e.LogType == "File" && e.Key == "Filename")
                    e.Value = Path.Combine(folder, Path.GetFileName(((string)e.Value2).Replace('\\', '/')));
            };
            LogManager.ModifyLogParameter += handler;
            ILog log;
            try
            {
                log = LogManager.GetLogger("ServerAPI");
            }
            finally
            {
                // The handler is needed only while GetLogger builds the logger. Detaching it keeps
                // this static event from affecting other tests.
                LogManager.ModifyLogParameter -= handler;
            }

            log.LogError("Preloading {0} failed", "modules");
            log.LogDebug("not written at the default level");

            string text = File.ReadAllText(Path.Combine(folder, "ServerAPI.log"));
            Assert.Contains("ERROR", text);
            Assert.Contains("Preloading modules failed", text);
            Assert.DoesNotContain("not written", text);
            Assert.False(log.IsDebugEnabled);
        }
    }
}
