/*
 * Holds the run intervals of periodic jobs and whether the session message indicator is used, as
 * public fields that callers fill by constructor or by assignment.
 */
namespace VideoOS.SCH.Services.Business.Definitions.Custom
{
    public class BatchJobDefinitions
    {
        public int DeleteExpiredSessionsJobIntervalSecs;
        public int DeleteNonSessionMessagesIntervalSecs;
        public int ServiceRegistrationIntervalSecs;
        /// <summary>
        /// This interval is in milliseconds, unlike the three above it, which are in seconds.
        /// </summary>
        public int SessionMsgIndicatorUpdateIntervalMs;
        public bool SessionMsgIndicatorUsed;

        /// <summary>
        /// Leaves every interval at 0 and SessionMsgIndicatorUsed false until the fields are set.
        /// </summary>
        public BatchJobDefinitions() { }

        public BatchJobDefinitions(int deleteExpiredSessionsJobIntervalSecs,
            int deleteNonSessionMessagesIntervalSecs,
            int serviceRegistrationIntervalSecs,
            int sessionMsgIndicatorUpdateIntervalMs,
            bool sessionMsgIndicatorUsed)
        {
            DeleteExpiredSessionsJobIntervalSecs = deleteExpiredSessionsJobIntervalSecs;
            DeleteNonSessionMessagesIntervalSecs = deleteNonSessionMessagesIntervalSecs;
            ServiceRegistrationIntervalSecs = serviceRegistrationIntervalSecs;
            SessionMsgIndicatorUpdateIntervalMs = sessionMsgIndicatorUpdateIntervalMs;
            SessionMsgIndicatorUsed = sessionMsgIndicatorUsed;
        }
    }
}
