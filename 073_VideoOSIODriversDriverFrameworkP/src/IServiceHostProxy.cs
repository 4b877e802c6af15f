namespace VideoOS.IO.Drivers.DriverFrameworkProcess
{
    using System.ServiceModel;

    /// <summary>
    /// Wraps a Windows Communication Foundation service host so callers can check its state, open
    /// and close it.
    /// </summary>
    public interface IServiceHostProxy
    {
        /// <summary>
        /// Gets the state
        /// </summary>
        CommunicationState State { get; }

        /// <summary>
        /// Closes this instance so it is unavailable to process requests 
        /// </summary>
        void Close();

        /// <summary>
        /// Disposes this instance to release unmanaged resources.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Opens this instance so it is available to process requests
        /// </summary>
        void Open();
    }
}
