// Stand-in for the server configurator's registrar framework: the stock registration-parameters handler that keeps a
// server's identity-provider client id in the appSettings of its .exe.config / Web.config.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VideoOS.CertificateRegistration.Common
{
    public class ExeConfigurationRegistrationParametersHandler : IRegistrationParametersHandler
    {
        internal const string ClientIdKey = "ClientRegistrationId";
        private readonly string _configFilePath;
        private readonly string _serviceName;
        private readonly IReadOnlyCollection<string> _scopes;

        public ExeConfigurationRegistrationParametersHandler(string configFilePath, string serviceName, IEnumerable<string> scopes)
        {
            _configFilePath = configFilePath ?? throw new ArgumentNullException(nameof(configFilePath));
            _serviceName = serviceName;
            _scopes = (scopes ?? new string[0]).ToList();
        }

        /// <summary>The stored client id, or a new one (kept only once written) when there is none.</summary>
        public RegistrationParameters ReadRegistrationParameters(Uri authorizationServerAddress)
        {
            var stored = ClientIdSetting(XDocument.Load(_configFilePath))?.Attribute("value")?.Value;
            var clientId = Guid.TryParse(stored, out var id) && id != Guid.Empty ? id : Guid.NewGuid();
            return new RegistrationParameters(clientId, _serviceName, _scopes, authorizationServerAddress);
        }

        public bool WriteRegistrationParameters(RegistrationParameters parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException(nameof(parameters));
            var document = XDocument.Load(_configFilePath);
            var setting = ClientIdSetting(document);
            if (setting == null)
            {
                var appSettings = document.Root.Element("appSettings");
                if (appSettings == null)
                    document.Root.Add(appSettings = new XElement("appSettings"));
                appSettings.Add(setting = new XElement("add", new XAttribute("key", ClientIdKey)));
            }
            setting.SetAttributeValue("value", parameters.ClientId.ToString());
            document.Save(_configFilePath);
            return true;
        }

        private static XElement ClientIdSetting(XDocument document) =>
            document.Root?.Element("appSettings")?.Elements("add").FirstOrDefault(e => (string)e.Attribute("key") == ClientIdKey);
    }
}
