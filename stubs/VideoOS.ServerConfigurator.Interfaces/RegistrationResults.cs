// Stand-in for the server configurator's contract assembly (VideoOS.ServerConfigurator.Interfaces): the results the
// certificate / registration data model hands the installer tasks (40, 60, 125) when it applies certificates, commits
// configuration elements and configures client endpoints.
using System;

namespace VideoOS.ServerConfigurator.Interfaces
{
    /// <summary>The overall kind of a registration step's result (Ok and Success are the same).</summary>
    public enum RegistrationResultType
    {
        Success = 0,
        Ok = 0,
        Warning,
        Error
    }

    /// <summary>The status of applying certificates or committing configuration elements.</summary>
    public enum RegistrationStatus
    {
        Success = 0,
        UnknownEndpoint,
        LocationNotSet,
        UnknownError
    }

    /// <summary>The status of configuring a client endpoint.</summary>
    public enum RegisterClientStatus
    {
        Success = 0,
        ServerNotContacted,
        UnknownEndpoint,
        LocationNotSet,
        FailedToRetrieveActiveCertificateExpireTime,
        UnknownError
    }

    public static class RegistrationStatusExtensions
    {
        public static RegistrationResultType ResultType(this RegistrationStatus status) =>
            status == RegistrationStatus.Success ? RegistrationResultType.Success : RegistrationResultType.Error;
    }

    /// <summary>A step's result: its kind and the detailed status behind it.</summary>
    public class RegistrationResult
    {
        private readonly Enum _status;

        public RegistrationResult(RegistrationResultType resultType, Enum status)
        {
            ResultType = resultType;
            _status = status;
        }

        public RegistrationResultType ResultType { get; }

        /// <summary>The detailed status as the type the caller expects (e.g. <see cref="RegisterClientStatus"/>).</summary>
        public T GetResult<T>() where T : struct => (T)(object)_status;

        public override string ToString() => ResultType + " (" + _status + ")";
    }
}
