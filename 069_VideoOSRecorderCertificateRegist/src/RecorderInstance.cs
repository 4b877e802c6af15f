using VideoOS.Common.EnvironmentServices;
using System;
using VideoOS.CertificateRegistration.Common;

namespace VideoOS.Recorder.CertificateRegistration
{
    /// <summary>
    /// Windows service configurator for a single Recording server service instance.
    /// </summary>
    /// <seealso cref="WindowsServiceConfiguratorBase" />
    public class RecorderInstance : WindowsServiceConfiguratorBase
    {
        /// <summary>
        /// Each instance is given three minutes for its service state changes.
        /// </summary>
        public RecorderInstance(string serviceName) : base(serviceName, new TimeSpan(0, 3, 0), new ServiceControllerFactory()) { }
    }
}
