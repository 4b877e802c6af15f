using System;
using System.Collections.Generic;
using VideoOS.Common.Integration.Diagnostics;
using System.Diagnostics;
using VideoOS.Installer.Logging;
using VideoOS.Utilities.Diagnostics;

namespace VideoOS.Installer.RecorderTaskPlugin
{
    /// <summary>
    /// Creates and removes the counter categories; both methods use the same list, so any category
    /// added to one must be added to the other.
    /// </summary>
    class RecorderPerformanceCounters
    {
        /// <summary>
        /// Creates the performance counters.
        /// </summary>
        /// <exception cref="PerformanceCounterCategoryException"></exception>
        public static void CreatePerformanceCounterCategory(bool isFailover)
        {
            // The list is built before any category is touched, so a constructor failure leaves
            // the system unchanged.
            List<PerformanceCounterCategoryBase> categories = new List<PerformanceCounterCategoryBase>();
            try
            {
                LogManager.Write("Creating PerformanceCounters");
                // Web Server performance Counters
                categories.Add(new WebServerPerformance());

                //Driver Server Performance Counters
                categories.Add(new DriverPerformance());

                //Recorder Database Performance Counters
                categories.Add(new RecorderDatabasePerformance());

                //Recorder Device Performance Counters
                categories.Add(new RecorderDevicePerformance());

                //Pipeline Performance Counters
                categories.Add(new PipelinePerformance());

                //Multicast Performance Counters
                categories.Add(new MulticastPerformance());

                //Image Server Performance
                categories.Add(new ImageServerPerformance());

                //Device Storage Performance
                categories.Add(new DeviceStoragePerformance());

                //Recorder Database Disk Performance Counters
                categories.Add(new RecorderDatabaseDiskPerformance());

                //Storage Performace Counters
                categories.Add(new StoragePerformance());

                // Archive Performance Counters
                categories.Add(new ArchiveStoragePerformance());

                // Database Performance Counters
                categories.Add(new DatabaseStoragePerformance());

                // The failover state category is created only on failover installs.
                if (isFailover)
                {
                    categories.Add(new FailoverStatePerformance());
                }

                foreach (PerformanceCounterCategoryBase performanceCounterCategory in categories)
                {
                    // Deleting first lets a reinstall or upgrade rebuild a category whose counter
                    // set has changed, since an existing category cannot be altered in place.
                    performanceCounterCategory.DeleteCategory();
                    performanceCounterCategory.CreateCategory();
                }

                LogManager.Write("Creating PerformanceCounters, Done!");
            }
            catch (Exception ex)
            {
                LogManager.Write("An error has occured while creating performance counter categories", ex.Message, TraceEventType.Error);
                throw new PerformanceCounterCategoryException("Creation of performance counter category failed", ex);
            }
        }

        /// <summary>
        /// Removes the performance counter category.
        /// </summary>
        /// <exception cref="PerformanceCounterCategoryException"></exception>
        public static void RemovePerformanceCounterCategory(bool isFailover)
        {
            try
            {
                LogManager.Write("Remove PerformanceCounters");
                // All Performance Counters                
                List<PerformanceCounterCategoryBase> categories = new List<PerformanceCounterCategoryBase>();

                // Web Server performance Counters
                categories.Add(new WebServerPerformance());

                //Driver Server Performance Counters
                categories.Add(new DriverPerformance());

                //Recorder Database Performance Counters
                categories.Add(new RecorderDatabasePerformance());

                //Recorder Device Performance Counters
                categories.Add(new RecorderDevicePerformance());

                //Pipeline Performance Counters
                categories.Add(new PipelinePerformance());

                //Multicast Performance Counters
                categories.Add(new MulticastPerformance());

                //Image Server Performance
                categories.Add(new ImageServerPerformance());

                //Device Storage Performance
                categories.Add(new DeviceStoragePerformance());

                //Recorder Database Disk Performance Counters
                categories.Add(new RecorderDatabaseDiskPerformance());

                //Storage Performace Counters
                categories.Add(new StoragePerformance());

                // Archive Performance Counters
                categories.Add(new ArchiveStoragePerformance());

                // Database Performance Counters
                categories.Add(new DatabaseStoragePerformance());

                // A failover category left by an earlier install is removed only when isFailover
                // is set.
                if (isFailover)
                {
                    categories.Add(new FailoverStatePerformance());
                }

                foreach (PerformanceCounterCategoryBase performanceCounterCategory in categories)
                {
                    // The loop stops at the first failure, so later categories in the list are not
                    // removed.
                    performanceCounterCategory.DeleteCategory();
                }

                LogManager.Write("Remove PerformanceCounters, Done!");
            }
            catch (Exception ex)
            {
                LogManager.Write("An error has occured while removing performance counter categories", ex.Message, TraceEventType.Error);
                throw new PerformanceCounterCategoryException("Removal of performance counter category failed", ex);
            }
        }
    }
}
