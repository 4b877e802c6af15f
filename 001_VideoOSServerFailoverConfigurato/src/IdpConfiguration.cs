/*
 * Reads an identity provider settings JSON file and exposes its IdentityProviderSettings.Authority
 * string. Newtonsoft.Json fills the private setters through [JsonProperty] and falls back to the
 * private constructors, so outside code obtains instances through Load.
 */
using System.IO;
using Newtonsoft.Json;
using VideoOS.Utilities.Validation;

namespace VideoOS.Server.Failover.Configurator
{
    internal class IdpConfiguration
    {
        [JsonProperty]
        public IdpSettings IdentityProviderSettings { get; private set; }
        
        public static IdpConfiguration Load(string path)
        {
            path.NullCheck();
            var parsedData = File.ReadAllText(path);
            return JsonConvert.DeserializeObject<IdpConfiguration>(parsedData);
        }
        
        private IdpConfiguration()
        { }

        public class IdpSettings
        {
            [JsonProperty]
            public string Authority { get; private set; }
        
            private IdpSettings()
            { }
        }
    }
}
