/*
 * Tests a StateObserver, which polls a remoting service for state objects, stores them in a
 * CachedServiceState and raises events when they change. The first test publishes
 * RecorderRemotingService as a remoting singleton on a free loopback TCP port, so the observer
 * reads through a real proxy. The second points the proxy at a port with no listener. The third
 * hands the service object in directly and checks that events are posted to the synchronization
 * context of the thread that started the observer. The static Status field is the only way to
 * change what the service returns between polls, so the tests put it back afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using VideoOS.Common.Integration.ServiceController;
using Xunit;

namespace VideoOS.Common.Integration.ServiceController.Tests
{
    /// <summary>The service side of the remoting contract, as a recording service publishes it.</summary>
    public class RecorderRemotingService : MarshalByRefObject, IRemotingService
    {
        /// <summary>
        /// Remoting creates the singleton instance itself, so the test can only steer it through
        /// static state. The first test sets this to StopPending and resets it in its finally
        /// block.
        /// </summary>
        public static ServiceStatus Status = ServiceStatus.Running;

        /// <summary>
        /// The requested state is chosen by its type's full name. Any other name returns null.
        /// </summary>
        public object GetState(string stateTypeName)
        {
            if (stateTypeName == typeof(RecorderServiceState).FullName)
                return new RecorderServiceState { ServiceStatus = Status, ConnectStatus = ConnectStatus.Connected };
            if (stateTypeName == typeof(StatusMessageState).FullName)
                return new StatusMessageState { Messages = { new StatusMessage { Time = new DateTime(2024, 1, 2), Text = "Started" } } };
            return null;
        }

        /// <summary>
        /// Only DatabaseRebuildInProgress has a value. Every other name returns null.
        /// </summary>
        public string GetSetting(string name) => name == "DatabaseRebuildInProgress" ? "false" : null;
    }

    public class StateObserverTests
    {
        private static int FreePort()
        {
            // Binding to port 0 makes the OS assign an unused port. The listener is stopped right
            // away, so the caller can bind that number itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Activator.GetObject only builds a proxy and makes no connection until a method is
        /// called. That is why the unreachable-service test can create one for a port where nothing
        /// listens.
        /// </summary>
        private static IRemotingService Proxy(int port) =>
            (IRemotingService)Activator.GetObject(typeof(IRemotingService), $"tcp://127.0.0.1:{port}/RecorderService.rem");

        [Fact]
        public void Poll_reads_the_service_states_over_remoting_and_reports_only_changes()
        {
            int port = FreePort();
            var channel = new TcpChannel(port);
            ChannelServices.RegisterChannel(channel, false);
            // In Singleton mode every remote call is served by one shared instance, so the static
            // Status reaches every poll.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RecorderRemotingService), "RecorderService.rem", WellKnownObjectMode.Singleton);
            try
            {
                var cache = new CachedServiceState();
                var updated = new List<Type>();
                using (var observer = new StateObserver(Proxy(port), cache, new[] { typeof(RecorderServiceState), typeof(StatusMessageState) }))
                {
                    observer.StateUpdated += (s, e) => updated.Add(e.ObjectType);

                    // The first poll fills the cache and reports both types, in the order they
                    // were passed to the constructor.
                    observer.Poll();
                    Assert.Equal(new[] { typeof(RecorderServiceState), typeof(StatusMessageState) }, updated);
                    Assert.Equal(ServiceStatus.Running, cache.BasicRecorderServiceState.ServiceStatus);
                    Assert.Equal("Started", cache.StatusMessageState.Messages[0].Text);
                    Assert.Equal("false", observer.RemotingService.GetSetting("DatabaseRebuildInProgress"));

                    // A second poll with unchanged state raises nothing, so the count stays at 2.
                    observer.Poll();
                    Assert.Equal(2, updated.Count);

                    // Only the service status changes, so only RecorderServiceState is reported
                    // again, as the third entry.
                    RecorderRemotingService.Status = ServiceStatus.StopPending;
                    observer.Poll();
                    Assert.Equal(typeof(RecorderServiceState), updated[2]);
                    Assert.Equal(ServiceStatus.StopPending, cache.BasicRecorderServiceState.ServiceStatus);
                }
            }
            finally
            {
                RecorderRemotingService.Status = ServiceStatus.Running;
                // Unregistering the channel releases its port and channel name for later tests in
                // the same process.
                ChannelServices.UnregisterChannel(channel);
            }
        }

        [Fact]
        public void A_service_that_cannot_be_reached_invalidates_the_cache_once()
        {
            var cache = new CachedServiceState();
            // The cache is seeded with a Running state, so the test can see the failed poll reset
            // it to Unknown.
            cache.Update(typeof(RecorderServiceState), new RecorderServiceState { ServiceStatus = ServiceStatus.Running });
            var reasons = new List<Exception>();
            using (var observer = new StateObserver(Proxy(FreePort()), cache, new[] { typeof(RecorderServiceState) }))
            {
                observer.StateInvalidated += (s, e) => reasons.Add(e.Reason);
                // Both polls fail to connect, but StateInvalidated fires only once, on the first
                // failure.
                observer.Poll();
                observer.Poll();
            }

            Assert.Single(reasons);
            Assert.Equal(ServiceStatus.Unknown, cache.BasicRecorderServiceState.ServiceStatus);
        }

        /// <summary>Keeps what is posted to it, as a UI thread's message queue does until the thread runs it.</summary>
        private sealed class QueuedContext : SynchronizationContext
        {
            /// <summary>
            /// A BlockingCollection lets the test wait, with a timeout, for the observer's
            /// background thread to post.
            /// </summary>
            public readonly BlockingCollection<Action> Posted = new BlockingCollection<Action>();
            /// <summary>
            /// Post only queues the callback. Nothing runs until the test takes it and invokes it,
            /// as a UI thread's queue does before the thread pumps it.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => Posted.Add(() => d(state));
        }

        [Fact]
        public void State_updates_are_raised_on_the_synchronization_context_of_the_thread_that_started_the_observer()
        {
            var context = new QueuedContext();
            SynchronizationContext previous = SynchronizationContext.Current;
            // The context must be current before Start, because the observer uses the context of
            // the thread that starts it.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                var raisedOn = new List<int>();
                // Passing the service object directly skips remoting. A zero PollPeriod makes the
                // background loop poll without waiting.
                using (var observer = new StateObserver(new RecorderRemotingService(), new CachedServiceState(), new[] { typeof(RecorderServiceState) }) { PollPeriod = TimeSpan.Zero })
                {
                    observer.StateUpdated += (s, e) => raisedOn.Add(Thread.CurrentThread.ManagedThreadId);
                    observer.Start();

                    // Waits up to 10 seconds for the first posted update. The handler must not
                    // have run yet, because the observer posts the event instead of raising it on
                    // its own thread.
                    Assert.True(context.Posted.TryTake(out Action update, 10000));
                    Assert.Empty(raisedOn);
                    // Running the posted action on the test thread raises the event there, so the
                    // recorded thread id is the test thread's own.
                    update();
                    Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId }, raisedOn);
                }
            }
            finally
            {
                // Restores the earlier context so later tests on this thread are unaffected.
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }
    }
}
