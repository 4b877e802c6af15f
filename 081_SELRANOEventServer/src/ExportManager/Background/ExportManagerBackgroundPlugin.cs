/*
 * Tracks export jobs by id from the status messages it receives and resends the ones that stall.
 * Sent and Resend messages store the job data, Delivered marks a stored job, and Done or Failed
 * removes it. A background loop started by Init checks the stored jobs every 30 seconds until
 * Close cancels it. The status handler writes the dictionary while the loop reads it, and both
 * change the stored job data objects in place.
 */
using SELRANO.ExportManager.Shared.Logging;
using SELRANO.ExportManager.Shared.Status;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using VideoOS.Platform;
using VideoOS.Platform.Background;
using VideoOS.Platform.Messaging;
using System.Threading.Tasks;


namespace SELRANO.EventServer.ExportManager.Background
{
    public class ExportManagerBackgroundPlugin : VideoOS.Platform.Background.BackgroundPlugin
    {
        private object _msg = null;

        /// <summary>
        /// Holds only jobs still in progress, keyed by job id; a later Sent or Resend message for
        /// the same id replaces the stored data.
        /// </summary>
        private ConcurrentDictionary<Guid, ExportJobStatusMessageData> jobStatusDictionary = new ConcurrentDictionary<Guid, ExportJobStatusMessageData>();
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        public override Guid Id
        {
            get { return ExportManagerDefinition.ExportManagerBackgroundPlugin; }
        }

        public override string Name
        {
            get { return "Smart Export Manager BackgroundPlugin"; }
        }

        public override void Init()
        {
            Logging.Initialize(Logging.LogEnvironment.ServerPlugin, true);
            Logging.getLoggingInstance().printOut("Initializing Background Plugin...", false);

            StatusMessage.Instance(false).ExportJobStatusReceived += Instance_ExportJobStatusReceived;

            StartCheckingForOverdueJobs();
        }

        public void StartCheckingForOverdueJobs()
        {
            Task.Run(() => CheckForOverdueJobs(cancellationTokenSource.Token));
        }

        private void Instance_ExportJobStatusReceived(object sender, EventArgs e)
        {
            // The status data arrives as the sender argument; any other sender is ignored.
            ExportJobStatusMessageData mData = sender as ExportJobStatusMessageData;
            if (mData == null)
            {
                return;
            }

            switch (mData.JobState)
            {
                case StatusMessage.JobState.Sent:
                case StatusMessage.JobState.Resend:
                    // Set Job as Sent
                    jobStatusDictionary[mData.JobId] = mData;
                    Logging.getLoggingInstance().printOut("Export job status received - sent:  -> " + mData.ExportJob.Description
                                                                                                     + " - TriggerTime: " + mData.ExportJob.EventDate.ToString()
                                                                                                     + " - " + mData.MessageText + " - " + mData.JobId.ToString(), false);
                    break;

                case StatusMessage.JobState.Delivered:
                    // Set Job as Delivered
                    ExportJobStatusMessageData deliveredData;
                    // Delivered for an unknown job, or for one already marked Delivered, changes
                    // and logs nothing. The stored object is updated in place, so the overdue
                    // check sees the new state.
                    if (jobStatusDictionary.TryGetValue(mData.JobId, out deliveredData) && deliveredData.JobState != StatusMessage.JobState.Delivered)
                    {
                        deliveredData.JobState = StatusMessage.JobState.Delivered;
                        Logging.getLoggingInstance().printOut("Export job status received - delivered:  -> " + mData.ExportJob.Description
                                                                                                               + " - TriggerTime: " + mData.ExportJob.EventDate.ToString()
                                                                                                               + " - " + mData.MessageText + " - " + mData.JobId.ToString(), false);
                    }
                    break;

                case StatusMessage.JobState.Done:
                case StatusMessage.JobState.Failed:
                    // Set Job as Done and Remove
                    ExportJobStatusMessageData doneData;
                    // Done or Failed for a job that is not stored is ignored, including the log
                    // line.
                    if (jobStatusDictionary.TryGetValue(mData.JobId, out doneData))
                    {
                        ExportJobStatusMessageData removeData;
                        jobStatusDictionary.TryRemove(mData.JobId, out removeData);
                        string outputStatus = mData.JobState == StatusMessage.JobState.Failed ? "FAILED" : "Done";
                        Logging.getLoggingInstance().printOut(outputStatus + " Export job status done:  -> " + mData.ExportJob.Description
                                                                               + " - TriggerTime: " + mData.ExportJob.EventDate.ToString()
                                                                               + " - " + mData.MessageText + " - " + mData.JobId.ToString(), false);
                    }
                    break;

                default:
                    break;
            }
        }

        private async Task CheckForOverdueJobs(CancellationToken cancellationToken)
        {
            TimeSpan checkInterval = TimeSpan.FromSeconds(30);

            while (!cancellationToken.IsCancellationRequested)
            {
                // The first check runs straight away and then after each 30 second delay.
                // Cancelling the token ends the delay with a cancellation exception, which ends
                // the loop task.
                CheckForOverdueJobsInternal();

                await Task.Delay(checkInterval, cancellationToken);
            }
        }

        private void CheckForOverdueJobsInternal()
        {
            DateTime now = DateTime.Now;
            TimeSpan resendInterval = TimeSpan.FromSeconds(30);

            foreach (var kvp in jobStatusDictionary)
            {
                ExportJobStatusMessageData jobData = kvp.Value;

                // A Sent or Resend job is resent once more than 30 seconds have passed since
                // ChangedDate. ResendJob resets ChangedDate, so a job that gets no reply is resent
                // about every 30 seconds, depending on when the checks fall.
                if ((jobData.JobState == StatusMessage.JobState.Sent || jobData.JobState == StatusMessage.JobState.Resend)
                    && (now - jobData.ChangedDate > resendInterval))
                {
                    ResendJob(jobData);
                }
                else if (jobData.JobState == StatusMessage.JobState.Delivered)
                {
                    // Calculate the job completion time based on the end date
                    DateTime jobCompletionTime = jobData.ExportJob.EndDate + TimeSpan.FromMinutes(10);

                    if (now > jobCompletionTime)
                    {
                        ResendJob(jobData);
                    }
                }
            }
        }

        /// <summary>
        /// Counts the resend, moves the job to Resend and restarts its 30 second timer, then sends
        /// the same job data again.
        /// </summary>
        private void ResendJob(ExportJobStatusMessageData jobData)
        {
            jobData.ExportJob.ResendCount++;
            jobData.JobState = StatusMessage.JobState.Resend;
            jobData.ChangedDate = DateTime.Now;

            StatusMessage.resendNewExportJobNotification(jobData);
            Logging.getLoggingInstance().printOut("Resending job: " + jobData.ExportJob.Description
                                                                   + " - TriggerTime: " + jobData.ExportJob.EventDate.ToString()
                                                                   + " - " + jobData.JobId.ToString(), false);
        }

        public override void Close()
        {
            try
            {
                // Stops the overdue loop; the dictionary and the event subscription are left as
                // they are.
                cancellationTokenSource.Cancel();
            }
            catch (Exception ex)
            {
            }
        }

        // Specify target environment: Needed for background plugins that shall run in Event Server
        public override List<EnvironmentType> TargetEnvironments
        {
            get { return new List<EnvironmentType> { EnvironmentType.Service}; }
        }


    }
}
