// Stand-in for the management server's service-registration web service and its client (the registry where each
// server registers its type, instance id and addresses). The management server can't be had here: this client keeps
// the registrations of one server address in a local XML file under ProgramData\VideoOS\ServiceRegistration and
// answers from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace VideoOS.WebService.Common.ServiceRegistrationService
{
    /// <summary>One registered service (field names as the service's message names them).</summary>
    public class ServiceInfo
    {
        public Guid type;
        public Guid instance;
        public string[] uri;
        public string name;
        public string description;
        public string customData;
        public bool enabled = true;
        public string endpointDefinition;
    }

    /// <summary>The calls of the service-registration service.</summary>
    public interface IServiceRegistration : IDisposable
    {
        bool RegisterService(Guid type, Guid instance, string[] uri, string name, string description, string customData);
        void UnregisterService(Guid instance);
        ServiceInfo[] GetServices();
    }

    /// <summary>Client of the registrations kept for one management server address.</summary>
    public class ServiceRegistrationClient : IServiceRegistration
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(ServiceInfo[]));
        private readonly string _storePath;

        public ServiceRegistrationClient(Uri serverAddress)
        {
            if (serverAddress == null)
                throw new ArgumentNullException(nameof(serverAddress));
            _storePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VideoOS", "ServiceRegistration",
                serverAddress.Host + "_" + serverAddress.Port + ".xml");
        }

        public string StorePath => _storePath;

        public bool RegisterService(Guid type, Guid instance, string[] uri, string name, string description, string customData)
        {
            var services = Load().Where(s => s.instance != instance).ToList();
            services.Add(new ServiceInfo { type = type, instance = instance, uri = uri, name = name, description = description, customData = customData });
            Save(services);
            return true;
        }

        public void UnregisterService(Guid instance) => Save(Load().Where(s => s.instance != instance).ToList());

        public ServiceInfo[] GetServices() => Load().Where(s => s.enabled).ToArray();

        protected List<ServiceInfo> Load()
        {
            if (!File.Exists(_storePath))
                return new List<ServiceInfo>();
            using (var stream = File.OpenRead(_storePath))
                return ((ServiceInfo[])Serializer.Deserialize(stream)).ToList();
        }

        protected void Save(List<ServiceInfo> services)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_storePath));
            using (var stream = File.Create(_storePath))
                Serializer.Serialize(stream, services.ToArray());
        }

        public void Dispose() { }
    }
}
