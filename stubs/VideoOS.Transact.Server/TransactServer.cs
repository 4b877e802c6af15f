// Stands in for the transaction server (the add-on's server that the admin plug-in of part 041 calls over WCF), which
// can't be had here. It serves the admin and query contracts of VideoOS.Transact.Common on the address given.
// Connectors: the ones it is given in a connectors file. Sources: the ones the admin client hands it (validated
// properties with a source id) until they are deleted. A source whose connector has a "Port" property receives raw
// data on 127.0.0.1 at that port while its data is intercepted; every received line is kept for the query service.
// Usage: VideoOS.Transact.Server <base address, e.g. http://127.0.0.1:8790/Transact> <connectors.xml>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using VideoOS.Transact.Common.WCF;
using VideoOS.Transact.Common.WCF.DataContracts;

namespace VideoOS.Transact.Server
{
    public class Connector
    {
        public ConnectorInfoDto Info { get; set; }
        public ConnectorPropertyDefinitionDto[] Definitions { get; set; }

        /// <summary>Reads the connectors file: &lt;Connector Id Name&gt; with &lt;String|Password|Integer|Boolean|Options Key DisplayName ToolTip Default MinLength MaxLength Min Max&gt; children, Options holding &lt;Option Key DisplayName&gt;.</summary>
        public static List<Connector> Load(string path) => XDocument.Load(path).Root.Elements("Connector").Select(c => new Connector
        {
            Info = new ConnectorInfoDto { Id = Guid.Parse((string)c.Attribute("Id")), LocalizedName = (string)c.Attribute("Name") },
            Definitions = c.Elements().Select(p => new ConnectorPropertyDefinitionDto
            {
                PropertyType = p.Name.LocalName, Key = (string)p.Attribute("Key"), DisplayName = (string)p.Attribute("DisplayName") ?? (string)p.Attribute("Key"),
                ToolTip = (string)p.Attribute("ToolTip"), DefaultValue = (string)p.Attribute("Default"),
                MinLength = (int?)p.Attribute("MinLength") ?? 0, MaxLength = (int?)p.Attribute("MaxLength") ?? 0,
                MinValue = (int?)p.Attribute("Min") ?? int.MinValue, MaxValue = (int?)p.Attribute("Max") ?? int.MaxValue,
                ValueOptions = p.Elements("Option").Select(o => new ConnectorValueOptionDto { Key = (string)o.Attribute("Key"), DisplayName = (string)o.Attribute("DisplayName") }).ToArray()
            }).ToArray()
        }).ToList();
    }

    /// <summary>A source the server was handed, its data listener while intercepting, and the lines it received.</summary>
    internal class Source
    {
        public Guid ConnectorId;
        public Dictionary<string, string> Properties;
        public TcpListener Listener;
        public readonly MemoryStream Intercepted = new MemoryStream();
        public readonly List<TransactionLineDto> Lines = new List<TransactionLineDto>();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class TransactService : ITransactAdminService, ITransactQueryService
    {
        private readonly List<Connector> _connectors;
        private readonly Dictionary<Guid, Source> _sources = new Dictionary<Guid, Source>();

        public TransactService(IEnumerable<Connector> connectors) { _connectors = connectors.ToList(); }

        public GetAvailableConnectorsResult GetAvailableConnectors(GetAvailableConnectorsParameters parameters) =>
            new GetAvailableConnectorsResult { AvailableConnectors = _connectors.Select(c => c.Info).ToArray() };

        public GetConnectorPropertyDefinitionsResult GetConnectorPropertyDefinitions(GetConnectorPropertyDefinitionsParameters parameters) =>
            new GetConnectorPropertyDefinitionsResult { ConnectorPropertyDefinitions = Find(parameters.ConnectorId)?.Definitions ?? new ConnectorPropertyDefinitionDto[0] };

        /// <summary>Checks the values against the connector's definitions; valid values for a known source id are kept as that source.</summary>
        public ValidateConnectorPropertiesResult ValidateConnectorProperties(ValidateConnectorPropertiesParameters parameters)
        {
            var connector = Find(parameters.ConnectorId);
            if (connector == null) return Invalid("Unknown connector " + parameters.ConnectorId);
            var values = (parameters.Properties ?? new ConnectorPropertyDto[0]).ToDictionary(p => p.Key, p => p.Value);
            foreach (var d in connector.Definitions)
            {
                if (!values.TryGetValue(d.Key, out var value)) return Invalid(d.DisplayName + " is missing.");
                switch (d.PropertyType)
                {
                    case "Integer":
                        if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) || n < d.MinValue || n > d.MaxValue)
                            return Invalid(d.DisplayName + " must be a number from " + d.MinValue + " to " + d.MaxValue + ".");
                        break;
                    case "Options":
                        if (d.ValueOptions.All(o => o.Key != value)) return Invalid(d.DisplayName + " has no option " + value + ".");
                        break;
                    case "String":
                    case "Password":
                        if ((value ?? "").Length < d.MinLength || (d.MaxLength > 0 && value.Length > d.MaxLength))
                            return Invalid(d.DisplayName + " must have " + d.MinLength + " to " + d.MaxLength + " characters.");
                        break;
                }
            }
            if (parameters.SourceId != Guid.Empty)
                lock (_sources)
                {
                    if (_sources.TryGetValue(parameters.SourceId, out var old)) old.Listener?.Stop();
                    _sources[parameters.SourceId] = new Source { ConnectorId = parameters.ConnectorId, Properties = values };
                }
            return new ValidateConnectorPropertiesResult { IsValid = true };
        }

        public void DeleteSource(DeleteSourceParameters parameters)
        {
            lock (_sources)
                if (_sources.TryGetValue(parameters.SourceId, out var source)) { source.Listener?.Stop(); _sources.Remove(parameters.SourceId); }
        }

        /// <summary>Starts listening on 127.0.0.1 at the source's Port; not started for an unknown source or one without a port.</summary>
        public StartSourceDataInterceptionResult StartSourceDataInterception(StartSourceDataInterceptionParameters parameters)
        {
            lock (_sources)
            {
                if (!_sources.TryGetValue(parameters.SourceId, out var source) || !source.Properties.TryGetValue("Port", out var port))
                    return new StartSourceDataInterceptionResult { InterceptionStarted = false };
                if (source.Listener == null)
                {
                    source.Listener = new TcpListener(IPAddress.Loopback, int.Parse(port, CultureInfo.InvariantCulture));
                    source.Listener.Start();
                    Accept(source, source.Listener);
                }
                return new StartSourceDataInterceptionResult { InterceptionStarted = true };
            }
        }

        public StopSourceDataInterceptionResult StopSourceDataInterception(StopSourceDataInterceptionParameters parameters)
        {
            lock (_sources)
                if (_sources.TryGetValue(parameters.SourceId, out var source)) { source.Listener?.Stop(); source.Listener = null; }
            return new StopSourceDataInterceptionResult();
        }

        /// <summary>The data received since the last call.</summary>
        public GetInterceptedSourceDataResult GetInterceptedSourceData(GetInterceptedSourceDataParameters parameters)
        {
            lock (_sources)
            {
                if (!_sources.TryGetValue(parameters.SourceId, out var source)) throw new FaultException("Unknown source " + parameters.SourceId);
                var data = source.Intercepted.ToArray();
                source.Intercepted.SetLength(0);
                return new GetInterceptedSourceDataResult { InterceptedData = data };
            }
        }

        public GetTransactionLinesResult GetLinesForSourceByTime(GetLinesForSourceByTimeParameters parameters)
        {
            lock (_sources)
            {
                if (!_sources.TryGetValue(parameters.SourceId, out var source))
                    throw new FaultException<QueryServiceFaultDetail>(new QueryServiceFaultDetail { ErrorCode = QueryServiceFaultDetail.ErrorCodeEnum.TransactionServiceNotConfigured }, "The source is not configured on this server.");
                var before = source.Lines.Where(l => l.UtcTime <= parameters.UtcTime).Reverse().Take(parameters.CountBefore).Reverse();
                var after = source.Lines.Where(l => l.UtcTime > parameters.UtcTime).Take(parameters.CountAfter);
                return new GetTransactionLinesResult { TransactionLines = before.Concat(after).ToArray() };
            }
        }

        private Connector Find(Guid id) => _connectors.FirstOrDefault(c => c.Info.Id == id);

        private static ValidateConnectorPropertiesResult Invalid(string text) => new ValidateConnectorPropertiesResult { IsValid = false, ErrorText = text };

        private void Accept(Source source, TcpListener listener)
        {
            listener.BeginAcceptTcpClient(ar =>
            {
                TcpClient client;
                try { client = listener.EndAcceptTcpClient(ar); } catch (Exception) { return; }
                Accept(source, listener);
                using (client)
                using (var stream = client.GetStream())
                {
                    var buffer = new byte[4096];
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        lock (_sources)
                        {
                            source.Intercepted.Write(buffer, 0, read);
                            foreach (var line in Encoding.UTF8.GetString(buffer, 0, read).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                                source.Lines.Add(new TransactionLineDto { UtcTime = DateTime.UtcNow, Text = line });
                        }
                }
            }, null);
        }
    }

    public static class TransactServer
    {
        /// <summary>Hosts the admin service at base/Admin and the query service at base/Query.</summary>
        public static ServiceHost Start(string baseAddress, IEnumerable<Connector> connectors)
        {
            var host = new ServiceHost(new TransactService(connectors));
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = 16 * 1024 * 1024 };
            host.AddServiceEndpoint(typeof(ITransactAdminService), binding, baseAddress.TrimEnd('/') + "/Admin");
            host.AddServiceEndpoint(typeof(ITransactQueryService), binding, baseAddress.TrimEnd('/') + "/Query");
            host.Open();
            return host;
        }

        private static int Main(string[] args)
        {
            if (args.Length < 2) { Console.WriteLine("usage: VideoOS.Transact.Server <base address> <connectors.xml>"); return 2; }
            var connectors = Connector.Load(args[1]);
            var host = Start(args[0], connectors);
            Console.WriteLine("Transaction server at " + args[0] + " with connectors: " + string.Join(", ", connectors.Select(c => c.Info.LocalizedName)));
            Console.WriteLine("Press Enter to stop.");
            Console.ReadLine();
            host.Close();
            return 0;
        }
    }
}
