/*
 * Contract taking one callback for when acquisition succeeds and one for when it fails.
 */
namespace VideoOS.IO.Drivers.DriverFrameworkProcess.Utility
{
    using System;

    public interface ISynchronizer
    {
        void Act(Action onAcquired, Action onFailedToAcquire);
    }
}
