namespace VideoOS.SCH.Services.DataAccess.Generic 
{
    using VideoOS.SCH.Base;
    using VideoOS.SCH.Services.Business.Definitions.Custom;
    using VideoOS.SCH.Services.DataAccess.Memory;
    using VideoOS.SCH.Services.DataAccess.SQLServer;

    /// <summary>
    /// Picks the storage backend for all four data managers. The memory backend's AppData must
    /// implement every interface returned here, because one shared object serves them all.
    /// </summary>
    public class GenericDataMgr
    {
        /// <summary>
        /// Get session data manager (IO Layer)
        /// </summary>
        /// <returns>Session data manager just created for SQL Server, reused for memory</returns>
        public static ISessionDataMgr GetSessionDataMgr()
        {
            // The storage type is read again on each call, so every caller gets a manager for the
            // setting current at that moment.
            switch (ConfigSettings.AppDataStorageType)
            {
                case AppDataStorageType.InMemory:
                    // Memory storage hands every caller the same AppData.Current object, so
                    // session, message, watch and job data all live in one shared store.
                    return VideoOS.SCH.Services.DataAccess.Memory.AppData.Current;
                case AppDataStorageType.SQLServer:
                    // SQL Server storage builds a fresh manager on every call, so callers must not
                    // expect state to carry over between instances.
                    return new SessionData();
                default:
                    // Any storage type other than Memory or SQLServer fails here instead of
                    // quietly falling back to a default store.
                    throw new ServiceChannelException("Unknown AppDataStorageType in GetSessionDataMgr().");
            }
        }

        /// <summary>
        /// Get new message data manager (IO Layer)
        /// </summary>
        /// <returns>Message data manager just created for SQL Server, reused for memory</returns>
        public static IMessageDataMgr GetMessageDataMgr()
        {
            switch (ConfigSettings.AppDataStorageType)
            {
                case AppDataStorageType.InMemory:
                    return VideoOS.SCH.Services.DataAccess.Memory.AppData.Current;
                case AppDataStorageType.SQLServer:
                    return new SQLServer.MessageData();
                default:
                    throw new ServiceChannelException("Unknown AppDataStorageType in GetMessageDataMgr().");
            }
        }

        /// <summary>
        /// Get new message watch data manager (IO Layer)
        /// </summary>
        /// <returns>Message watch data manager just created for SQL Server, reused for memory</returns>
        public static IMessageWatchDataMgr GetMessageWatchDataMgr()
        {
            switch (ConfigSettings.AppDataStorageType)
            {
                case AppDataStorageType.InMemory:
                    return VideoOS.SCH.Services.DataAccess.Memory.AppData.Current;
                case AppDataStorageType.SQLServer:
                    return new MessageWatchData();
                default:
                    throw new ServiceChannelException("Unknown AppDataStorageType in GetMessageWatchDataMgr().");
            }
        }

        /// <summary>
        /// Get new batch job data manager (IO Layer)
        /// </summary>
        /// <returns>Batch job data manager just created for SQL Server, reused for memory</returns>
        public static IBatchJobDataMgr GetBatchJobDataMgr()
        {
            switch (ConfigSettings.AppDataStorageType)
            {
                case AppDataStorageType.InMemory:
                    return VideoOS.SCH.Services.DataAccess.Memory.AppData.Current;
                case AppDataStorageType.SQLServer:
                    return new BatchJobData();
                default:
                    throw new ServiceChannelException("Unknown AppDataStorageType in GetBatchJobDataMgr().");
            }
        }
    }
}
