/*
 * Launches the driver process executable twice with different instance ids and waits until each
 * answers a KeepAlive call over net.tcp at the address Program.ServiceAddress derives from its id.
 * It then starts a third process with the first id and expects it to exit with code 4 and an error
 * naming the address already in use. Start builds the command line, and under Mono it launches the
 * runtime with the exe path as the first argument. KeepAlive retries until the endpoint listens.
 * The finally block kills both long-running processes so no listener outlives the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using VideoOS.IO.Drivers.DriverFrameworkShared;
using Xunit;

namespace VideoOS.IO.Drivers.DriverProcess.Tests
{
    /// <summary>Starts the driver process exe as the recording server does: one process per instance id.</summary>
    public class DriverProcessStartTests
    {
        // Fixed ids, so their ports (53165 and 52542) are known and used by no other test.
        private static readonly Guid First = new Guid("11111111-2222-3333-4444-555555555555"), Second = new Guid("aaaaaaaa-bbbb-cccc-dddd-eeeeeeeeeeee");

        /// <summary>
        /// The arguments are the instance id followed by DriverListMode; both output streams are
        /// redirected so the test can read the error text of a start that fails.
        /// </summary>
        private static Process Start(Guid instanceId)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VideoOS.IO.Drivers.DriverProcess.exe");   // not the shadow copy
            // Type.GetType("Mono.Runtime") is non-null only under Mono, where the program is mono
            // and the quoted exe path goes in front of the arguments.
            var onMono = Type.GetType("Mono.Runtime") != null;
            var arguments = instanceId + " DriverListMode";
            return Process.Start(new ProcessStartInfo(onMono ? "mono" : exe, onMono ? "\"" + exe + "\" " + arguments : arguments)
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        }

        private static void KeepAlive(Guid instanceId)
        {
            // The factory is aborted in finally rather than closed, so cleanup does not throw when
            // the factory was left faulted by failed attempts.
            var factory = new ChannelFactory<IDriverFrameworkProcess>(new NetTcpBinding(SecurityMode.None), Program.ServiceAddress(instanceId).ToString());
            try
            {
                // There are up to 100 caught failures 200 ms apart, about 20 seconds in all; on
                // attempt 100 the filter is false, so the exception escapes and fails the test.
                for (var attempt = 0; ; attempt++)
                {
                    try
                    {
                        // Exceptions other than these two connection errors are not caught and end
                        // the test at once.
                        factory.CreateChannel().KeepAlive();
                        return;
                    }
                    catch (Exception e) when ((e is EndpointNotFoundException || e is System.Net.Sockets.SocketException) && attempt < 100)
                    {
                        Thread.Sleep(200);
                    }
                }
            }
            finally
            {
                factory.Abort();
            }
        }

        [Fact]
        public void InstancesServeSideBySideAndASecondProcessForTheSameIdFails()
        {
            // The two ids must derive different ports, or the side-by-side part would collide on
            // the second start.
            Assert.NotEqual(Program.ServiceAddress(First).Port, Program.ServiceAddress(Second).Port);
            using (var first = Start(First))
            using (var second = Start(Second))
            {
                try
                {
                    // Stdout is drained asynchronously so the long-running children do not stall
                    // on a full redirected pipe.
                    first.BeginOutputReadLine();
                    second.BeginOutputReadLine();
                    KeepAlive(First);
                    KeepAlive(Second);

                    using (var again = Start(First))
                    {
                        // ReadToEnd returns once the process closes stderr, so it runs before
                        // WaitForExit, which then bounds the wait at 60 seconds.
                        var error = again.StandardError.ReadToEnd();
                        Assert.True(again.WaitForExit(60000));
                        Assert.Equal(4, again.ExitCode);
                        Assert.Contains("can't open at " + Program.ServiceAddress(First), error);
                    }
                    // The rejected duplicate must not have disturbed the process that already
                    // holds the address.
                    Assert.False(first.HasExited);
                }
                finally
                {
                    if (!first.HasExited) first.Kill();
                    if (!second.HasExited) second.Kill();
                }
            }
        }
    }
}
