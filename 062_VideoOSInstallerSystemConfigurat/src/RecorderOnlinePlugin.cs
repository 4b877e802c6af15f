/*
 * Waits for a local recorder service to come up and report a connected state, reporting progress
 * while it waits. RecorderOnline registers a binary TCP remoting client channel, gets a proxy to
 * the recorder service on the loopback address, and starts a StateObserver that polls it every
 * half second. OnStateUpdated records each change of service and connection status in two fields
 * and reports a connecting or connected message. The loop in RecorderOnline reads those fields,
 * also every half second, until both show running and connected or the wait limit is reached. The
 * channel is unregistered on each exit path if it was registered.
 */
using System;
using System.Collections.Generic;
using VideoOS.Common.Integration.ServiceController;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.Remoting;
using System.Globalization;
using VideoOS.Installer.SystemConfigurationPlugin.Properties;
using System.Threading;

namespace VideoOS.Installer.SystemConfigurationPlugin
{
    public class RecorderOnlinePlugin : ProgressPlugin
    {
        /// <summary>
        /// Marked volatile because the polling loop writes this value and OnStateUpdated reads it
        /// to report progress.
        /// </summary>
        private volatile int _percent;
        /// <summary>
        /// Start in a stopped and initial state, so the wait loop cannot succeed until a real state
        /// update arrives.
        /// </summary>
        private ServiceStatus _latestServiceState = ServiceStatus.STOPPED;
        private ConnectStatus _latestConnectionState = ConnectStatus.INITIAL;

        /// <summary>
        /// The base is given two progress steps, so StepInPercent is 100 / 2 = 50. RecorderOnline
        /// reports its own percentages from elapsed polls instead.
        /// </summary>
        public RecorderOnlinePlugin(int serverPort) : base(serverPort, 2)
        {            
        }

        /// <summary>
        /// Blocks the calling thread until the recorder reports running and connected (returns
        /// true) or the wait limit passes or an exception occurs (returns false).
        /// </summary>
        public bool RecorderOnline()
        {
            // Assigned before the try so the finally block always has a channel to check,
            // even if the configured channel below is never created.
            TcpClientChannel tcpClientChannel = new TcpClientChannel();
            try
            {
                // Reports 0 percent immediately, so the progress display shows the waiting message
                // before the first half-second sleep.
                OnProgressChanged(0, VideoOS.Installer.SystemConfigurationPlugin.Properties.Resources.RecorderOnlineWaiting);
                int port = 8966;

                // Register client TCP channel with a formatter sink provider.  This way we can ensure that the client formats
                // it's data in the same way the server expects it to be.
                IDictionary hashtable = new ListDictionary();
                // The binary formatter sink makes the client serialize calls in the same format
                // the recorder's remoting server expects.
                tcpClientChannel = new TcpClientChannel(hashtable, new BinaryClientFormatterSinkProvider());
                ChannelServices.RegisterChannel(tcpClientChannel, false);

                CachedServiceState cachedState = new CachedServiceState();

                // Activator.GetObject only creates a proxy; no connection is made until the
                // observer starts calling the service.
                IRemotingService result = (IRemotingService)Activator.GetObject(typeof(IRemotingService), string.Format(CultureInfo.InvariantCulture, "tcp://127.0.0.1:{0}/{1}", port, "RecorderService.rem"));
                bool ret = false;
                // Only recorder service state and status message state are passed to the observer
                // as types of interest.
                using (StateObserver observer = new StateObserver(result, cachedState, new Type[] { typeof(RecorderServiceState), typeof(StatusMessageState) }))
                {
                    observer.Port = port;
                    // The observer polls at the same half-second interval the wait loop sleeps
                    // for.
                    observer.PollPeriod = TimeSpan.FromMilliseconds(500);
                    observer.StateUpdated += OnStateUpdated;
                    observer.StateInvalidated += OnStateInvalidated;
                    observer.TimerTick += OnStateTimerTick;
                    observer.Start();
                    const int max = 1200; // wait max 10 minutes
                    int timeDisplayed = 0;
                    while (true)
                    {
                        timeDisplayed++;
                        Thread.Sleep(500);
                        // Success is tested before the limit, so a connection seen on the very
                        // last poll still returns true.
                        if (_latestServiceState == ServiceStatus.RUNNING && _latestConnectionState == ConnectStatus.CONNECTED)
                        {
                            ret = true;
                            break;
                        }
                        if (timeDisplayed >= max)
                            break;
                        // After 600 polls, 600 / 1200 * 100 = 50, so halfway through the wait
                        // reports 50 percent. Each poll adds under 0.1, so each whole percentage
                        // is reported for about twelve polls.
                        _percent = Convert.ToInt32((double)timeDisplayed / (double)max * 100.0);
                        OnProgressChanged(_percent, Resources.RecorderOnlineWaiting);
                    }
                    // True only when the loop left through the connected check before the limit.
                    // On a timeout, the last waiting report is left as the final one.
                    if (timeDisplayed < max)
                    {
                        OnProgressChanged(100, Resources.RecorderOnlineStatusConnected);
                    }
                    // Handlers are removed before the observer is disposed, so no late event
                    // reaches this object after the wait ends.
                    observer.StateUpdated -= OnStateUpdated;
                    observer.StateInvalidated -= OnStateInvalidated;
                    observer.TimerTick -= OnStateTimerTick;
                }
                cachedState = null;
                return ret;
            }
            catch
            {
                // Any exception, whether from channel registration, remoting or the observer, is
                // reported as the recorder not being online rather than being thrown to the
                // caller.
                return false;
            }
            finally
            {
                // Registration is checked first because a failure may happen before
                // RegisterChannel runs, and UnregisterChannel throws for a channel that is not
                // registered.
                if (Array.IndexOf(ChannelServices.RegisteredChannels, tcpClientChannel) >= 0)
                    ChannelServices.UnregisterChannel(tcpClientChannel);
            }
        }
        /// <summary>
        /// Called by the observer with fresh state; turns changes in service or connection status
        /// into progress messages and stores them for the wait loop.
        /// </summary>
        private void OnStateUpdated(object sender, StateUpdatedEventArgs e)
        {
            StateObserver stateObserver = sender as StateObserver;
            if (!(sender is StateObserver))
            {
                throw new ArgumentOutOfRangeException("sender");
            }
            // Cached state of any other type is ignored and does not change the stored status.
            CachedServiceState cachedServiceState = stateObserver.CachedState as CachedServiceState;
            if (cachedServiceState == null)
            {
                return;
            }
            // A message is reported only when either status changes, so repeated identical polls
            // every half second produce no progress events.
            if (cachedServiceState.BasicRecorderServiceState.ServiceStatus == _latestServiceState && cachedServiceState.BasicRecorderServiceState.ConnectStatus == _latestConnectionState)
                return; // No change - no need for action
            string message = String.Empty;
            if (cachedServiceState.BasicRecorderServiceState.ServiceStatus != ServiceStatus.RUNNING ||
                cachedServiceState.BasicRecorderServiceState.ConnectStatus != ConnectStatus.CONNECTED)
            {
                message = Resources.RecorderOnlineStatusConnecting;
            }
            else
            {
                message = Resources.RecorderOnlineStatusConnected;
            }
            // Reuses the loop's latest percentage, so a status change updates the message without
            // moving the progress bar.
            OnProgressChanged(_percent, message);

            // Stored after reporting. These two fields are what the wait loop in RecorderOnline
            // tests for RUNNING and CONNECTED.
            _latestServiceState = cachedServiceState.BasicRecorderServiceState.ServiceStatus;
            _latestConnectionState = cachedServiceState.BasicRecorderServiceState.ConnectStatus;
        }

        /// <summary>
        /// Subscribed alongside OnStateUpdated but does nothing; connection progress is judged only
        /// from state updates.
        /// </summary>
        private void OnStateInvalidated(object sender, StateInvalidatedEventArgs e)
        {
        }

        /// <summary>
        /// Also subscribed but empty; the wait loop does its own timing with Thread.Sleep.
        /// </summary>
        private void OnStateTimerTick(object sender, EventArgs e)
        {
        }
    }
}
