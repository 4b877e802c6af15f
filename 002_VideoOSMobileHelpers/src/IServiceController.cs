using System;
using System.ServiceProcess;

namespace VideoOS.Mobile.Helpers
{
    /// <summary> Interface for a controller of Windows Services. </summary>
    public interface IServiceController : IDisposable
    {
        /// <summary> Gets the status. </summary>
        ServiceControllerStatus Status { get; }

        /// <summary> Gets or sets the name of the service. </summary>
        string ServiceName { get; set; }

        /// <summary> Gets or sets the name of the machine. </summary>
        string MachineName { get; set; }

        /// <summary> Gets or sets the display name. </summary>
        string DisplayName { get; set; }

        /// <summary> Gets a value indicating whether the service can be stopped. </summary>
        bool CanStop { get; }

        /// <summary> Gets a value indicating whether the service can shut down. </summary>
        bool CanShutdown { get; }

        /// <summary> Gets a value indicating whether the service can pause and continue. </summary>
        bool CanPauseAndContinue { get; }

        /// <summary> Gets the type of the service. </summary>
        ServiceType ServiceType { get; }

        /// <summary> Gets the start type. </summary>
        ServiceStartMode StartType { get; }

        /// <summary> Closes this object. </summary>
        void Close();

        /// <summary> Continues this object. </summary>
        void Continue();

        /// <summary> Pauses this object. </summary>
        void Pause();

        /// <summary> Starts this object. </summary>
        void Start();

        /// <summary> Starts this object. </summary>
        /// <param name="args">The arguments.</param>
        void Start(string[] args);

        /// <summary> Stops this object. </summary>
        void Stop();

        /// <summary> Wait for status. </summary>
        /// <param name="desiredStatus">The desired status.</param>
        void WaitForStatus(ServiceControllerStatus desiredStatus);

        /// <summary> Wait for status. </summary>
        /// <param name="desiredStatus">The desired status.</param>
        /// <param name="timeout">The timeout.</param>
        void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout);
    }
}
