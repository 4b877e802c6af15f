/*
 * Transaction steps that change the mobile server. One writes an attribute of the settings file
 * through ServerConfig.Instance. Two others add or remove the http.sys certificate binding for a
 * port on the wildcard address. Each Execute applies its change and each Rollback reverses it, and
 * both report failure as false rather than throwing. The certificate steps share
 * CertificateBinding, which logs every failed call. ServerConfig.Init must have run before a
 * settings step executes.
 */
using System.Net;
using VideoOS.Mobile.Helpers.Certificates;
using VideoOS.Mobile.Portable.Log;
using VideoOS.Mobile.Portable.Utilities.Transaction;
using VideoOS.Utilities.Windows.Http;

namespace VideoOS.Mobile.TrayController.Common.Utilities.TransactionSteps
{
    /// <summary> Writes one attribute of ServerConfig.Instance's file; rollback writes the old value back. </summary>
    public class SetInConfigFileTransactionStep<T> : ITransactionStep
    {
        private readonly MetaChannelSetting<T> _setting;

        public SetInConfigFileTransactionStep(MetaChannelSetting<T> setting)
        {
            _setting = setting;
        }

        /// <summary>
        /// Fixed at true here, while the certificate steps take the value from their caller.
        /// </summary>
        public bool RollbackOnFailure => true;

        public bool Execute() => Write(_setting.NewValue);

        public bool Rollback() => Write(_setting.OldValue);

        private bool Write(T value)
        {
            Log.Info(nameof(SetInConfigFileTransactionStep<T>), $"{_setting.ConfigXmlNodeName}/@{_setting.ConfigXmlAttributeKey} = {value}");
            // A null value is passed on as null, and any other value as its ToString text, so T's
            // formatting decides what is stored. The result is false when the element is absent,
            // because nothing is saved then.
            return ServerConfig.Instance.SetValueInConfigFile(_setting.ConfigXmlNodeName, _setting.ConfigXmlAttributeKey, value?.ToString());
        }
    }

    /// <summary> Binds the new certificate on 0.0.0.0:port for the mobile server API; rollback unbinds it and binds the old one back. </summary>
    public class BindCertificateToPortTransactionStep : ITransactionStep
    {
        private readonly ICertificateUtils _certificateUtils;
        private readonly EditCertificateTransactionData _data;
        private readonly int _port;

        public BindCertificateToPortTransactionStep(ICertificateUtils certificateUtils, EditCertificateTransactionData data, int port, bool rollbackOnFailure)
        {
            _certificateUtils = certificateUtils;
            _data = data;
            _port = port;
            RollbackOnFailure = rollbackOnFailure;
        }

        public bool RollbackOnFailure { get; }

        public bool Execute() => CertificateBinding.Bind(_certificateUtils, _port, _data.NewCertificateThumbprint);

        public bool Rollback()
        {
            // The unbind runs first so the port is free before the old certificate is bound again.
            // Its own result is returned only when there is no old thumbprint.
            var unbound = CertificateBinding.Unbind(_certificateUtils, _port);
            // With an old thumbprint the result is that of the rebind, even if the unbind failed.
            // With a null or empty one the port is left unbound.
            return string.IsNullOrEmpty(_data.OldCertificateThumbprint) ? unbound : CertificateBinding.Bind(_certificateUtils, _port, _data.OldCertificateThumbprint);
        }
    }

    /// <summary> Removes the binding on 0.0.0.0:port; rollback binds the old certificate back. </summary>
    public class UnbindCertificateFromPortTransactionStep : ITransactionStep
    {
        private readonly ICertificateUtils _certificateUtils;
        private readonly EditCertificateTransactionData _data;
        private readonly int _port;

        public UnbindCertificateFromPortTransactionStep(ICertificateUtils certificateUtils, EditCertificateTransactionData data, int port, bool rollbackOnFailure)
        {
            _certificateUtils = certificateUtils;
            _data = data;
            _port = port;
            RollbackOnFailure = rollbackOnFailure;
        }

        public bool RollbackOnFailure { get; }

        public bool Execute() => CertificateBinding.Unbind(_certificateUtils, _port);

        /// <summary>
        /// Restores the binding that Execute removed, using the thumbprint recorded before the
        /// change.
        /// </summary>
        public bool Rollback() => CertificateBinding.Bind(_certificateUtils, _port, _data.OldCertificateThumbprint);
    }

    internal static class CertificateBinding
    {
        private static readonly string AnyIp = IPAddress.Any.ToString();

        public static bool Bind(ICertificateUtils certificateUtils, int port, string thumbprint)
        {
            // The binding is registered under the mobile server API's app id. A failure is logged
            // with the reported error and returned as false, not thrown.
            var bound = certificateUtils.TryBindCertificateToPort(AnyIp, port.ToString(), thumbprint, WellKnownAppIds.MobileServerApiService.ToString(), out var error);
            if (!bound)
                Log.Error(nameof(Bind), $"Binding {thumbprint} to {AnyIp}:{port} failed: {error}");
            return bound;
        }

        public static bool Unbind(ICertificateUtils certificateUtils, int port)
        {
            // The binding is removed by address, port and app id alone, so no thumbprint is
            // needed.
            var unbound = certificateUtils.TryUnbindCertificateFromPort(AnyIp, port.ToString(), WellKnownAppIds.MobileServerApiService.ToString(), out var error);
            if (!unbound)
                Log.Error(nameof(Unbind), $"Unbinding {AnyIp}:{port} failed: {error}");
            return unbound;
        }
    }
}
