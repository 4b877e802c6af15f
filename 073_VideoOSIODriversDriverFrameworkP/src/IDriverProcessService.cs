namespace VideoOS.IO.Drivers.DriverFrameworkProcess
{
    using System;

    /// <summary>
    /// Disposable, so the host can release resources after stopping.
    /// </summary>
    public interface IDriverProcessService : IDisposable
    {
        /// <summary>
        /// Starts the driver process
        /// </summary>
        void Start();

        /// <summary>
        /// Stops the driver process
        /// </summary>
        void Stop();
    }
}
