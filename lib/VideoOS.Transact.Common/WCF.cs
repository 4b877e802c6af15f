// The transaction add-on's service access (VideoOS.Transact.Common.WCF*): the contracts of the transaction server's
// admin and query services, their data contracts, the clients the admin plug-in uses, and the converters between the
// host SDK's connector property types and their wire form. The server is found through the address it registered
// with the management server (service type Constants.TransactServiceType).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;
using VideoOS.Platform;
using VideoOS.Platform.Transact.Connector.Property;
using VideoOS.Platform.Transact.Services.Exceptions;
using VideoOS.Transact.Common.WCF.DataContracts;

namespace VideoOS.Transact.Common.WCF.DataContracts
{
    /// <summary>
    /// The request carries no data; the reply lists every connector the server offers.
    /// </summary>
    [DataContract] public class GetAvailableConnectorsParameters { }

    [DataContract]
    public class ConnectorInfoDto
    {
        /// <summary>
        /// Identifies the connector; the property-definition and validation requests carry such an
        /// id in their ConnectorId.
        /// </summary>
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string LocalizedName { get; set; }
    }

    [DataContract] public class GetAvailableConnectorsResult { [DataMember] public ConnectorInfoDto[] AvailableConnectors { get; set; } }

    [DataContract]
    public class GetConnectorPropertyDefinitionsParameters
    {
        [DataMember] public Guid ConnectorId { get; set; }
        /// <summary>
        /// Culture names sent as text. The server resolves them, and they may differ for display
        /// texts and for formatted values.
        /// </summary>
        [DataMember] public string ResourceCultureName { get; set; }
        [DataMember] public string FormatCultureName { get; set; }
    }

    [DataContract]
    public class ConnectorValueOptionDto
    {
        [DataMember] public string Key { get; set; }
        [DataMember] public string DisplayName { get; set; }
    }

    /// <summary>A property definition on the wire; PropertyType is String, Password, Integer, Boolean or Options.</summary>
    [DataContract]
    public class ConnectorPropertyDefinitionDto
    {
        [DataMember] public string PropertyType { get; set; }
        [DataMember] public string Key { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string ToolTip { get; set; }
        /// <summary>
        /// Sent as text for every type. ConvertFromDto parses it as an invariant integer for
        /// Integer, treats only the exact text "true" as true for Boolean, and passes it through
        /// unchanged otherwise.
        /// </summary>
        [DataMember] public string DefaultValue { get; set; }
        /// <summary>
        /// MinLength and MaxLength are read only for String and Password definitions; MinValue and
        /// MaxValue only for Integer.
        /// </summary>
        [DataMember] public int MinLength { get; set; }
        [DataMember] public int MaxLength { get; set; }
        [DataMember] public int MinValue { get; set; }
        [DataMember] public int MaxValue { get; set; }
        /// <summary>
        /// Read only for Options; null is treated as no options.
        /// </summary>
        [DataMember] public ConnectorValueOptionDto[] ValueOptions { get; set; }
    }

    [DataContract] public class GetConnectorPropertyDefinitionsResult { [DataMember] public ConnectorPropertyDefinitionDto[] ConnectorPropertyDefinitions { get; set; } }

    /// <summary>A property value on the wire, in invariant text.</summary>
    [DataContract]
    public class ConnectorPropertyDto
    {
        [DataMember] public string PropertyType { get; set; }
        [DataMember] public string Key { get; set; }
        /// <summary>
        /// The invariant text that ConvertToDto writes, such as "1500" for an integer whatever the
        /// culture, or "true"/"false" for a boolean.
        /// </summary>
        [DataMember] public string Value { get; set; }
    }

    [DataContract]
    public class ValidateConnectorPropertiesParameters
    {
        [DataMember] public Guid ConnectorId { get; set; }
        [DataMember] public Guid SourceId { get; set; }
        [DataMember] public string ResourceCultureName { get; set; }
        [DataMember] public string FormatCultureName { get; set; }
        [DataMember] public ConnectorPropertyDto[] Properties { get; set; }
    }

    [DataContract]
    public class ValidateConnectorPropertiesResult
    {
        [DataMember] public bool IsValid { get; set; }
        [DataMember] public string ErrorText { get; set; }
    }

    [DataContract] public class DeleteSourceParameters { [DataMember] public Guid SourceId { get; set; } }
    [DataContract] public class StartSourceDataInterceptionParameters { [DataMember] public Guid SourceId { get; set; } }
    [DataContract] public class StartSourceDataInterceptionResult { [DataMember] public bool InterceptionStarted { get; set; } }
    [DataContract] public class StopSourceDataInterceptionParameters { [DataMember] public Guid SourceId { get; set; } }
    [DataContract] public class StopSourceDataInterceptionResult { }
    [DataContract] public class GetInterceptedSourceDataParameters { [DataMember] public Guid SourceId { get; set; } }
    /// <summary>
    /// The raw bytes the server has intercepted from the source, not decoded as text.
    /// </summary>
    [DataContract] public class GetInterceptedSourceDataResult { [DataMember] public byte[] InterceptedData { get; set; } }

    [DataContract]
    public class GetLinesForSourceByTimeParameters
    {
        [DataMember] public Guid SourceId { get; set; }
        [DataMember] public DateTime UtcTime { get; set; }
        /// <summary>
        /// The number of lines to return before and after UtcTime.
        /// </summary>
        [DataMember] public int CountBefore { get; set; }
        [DataMember] public int CountAfter { get; set; }
    }

    [DataContract]
    public class TransactionLineDto
    {
        [DataMember] public DateTime UtcTime { get; set; }
        [DataMember] public string Text { get; set; }
    }

    [DataContract] public class GetTransactionLinesResult { [DataMember] public TransactionLineDto[] TransactionLines { get; set; } }

    [DataContract]
    public class QueryServiceFaultDetail
    {
        /// <summary>
        /// Unknown is the first member, so it is the value a detail gets when no code was set.
        /// </summary>
        public enum ErrorCodeEnum { Unknown, TransactionServiceNotConfigured, SourceNotFound }

        [DataMember] public ErrorCodeEnum ErrorCode { get; set; }
    }
}

namespace VideoOS.Transact.Common.WCF
{
    /// <summary>
    /// Client and server must use the same contract namespace, or the operations do not match.
    /// </summary>
    [ServiceContract(Namespace = "urn:transact")]
    public interface ITransactAdminService
    {
        [OperationContract] GetAvailableConnectorsResult GetAvailableConnectors(GetAvailableConnectorsParameters parameters);
        [OperationContract] GetConnectorPropertyDefinitionsResult GetConnectorPropertyDefinitions(GetConnectorPropertyDefinitionsParameters parameters);
        [OperationContract] ValidateConnectorPropertiesResult ValidateConnectorProperties(ValidateConnectorPropertiesParameters parameters);
        [OperationContract] void DeleteSource(DeleteSourceParameters parameters);
        [OperationContract] StartSourceDataInterceptionResult StartSourceDataInterception(StartSourceDataInterceptionParameters parameters);
        [OperationContract] StopSourceDataInterceptionResult StopSourceDataInterception(StopSourceDataInterceptionParameters parameters);
        [OperationContract] GetInterceptedSourceDataResult GetInterceptedSourceData(GetInterceptedSourceDataParameters parameters);
    }

    [ServiceContract(Namespace = "urn:transact")]
    public interface ITransactQueryService
    {
        /// <summary>
        /// A fault carrying this detail arrives as FaultException&lt;QueryServiceFaultDetail&gt;.
        /// That type derives from CommunicationException, so CallAsync wraps it in a
        /// TransactServiceException with the fault as its inner exception.
        /// </summary>
        [OperationContract, FaultContract(typeof(QueryServiceFaultDetail))]
        GetTransactionLinesResult GetLinesForSourceByTime(GetLinesForSourceByTimeParameters parameters);
    }

    /// <summary>Between the host SDK's connector property values and their wire form.</summary>
    public static class ConnectorPropertyConverter
    {
        /// <summary>
        /// The first matching case wins, so this order decides which type name a value gets if it
        /// matches more than one case.
        /// </summary>
        public static ConnectorPropertyDto ConvertToDto(ConnectorProperty property)
        {
            switch (property)
            {
                case ConnectorIntegerProperty i: return Dto("Integer", i.Key, i.Value.ToString(CultureInfo.InvariantCulture));
                case ConnectorBooleanProperty b: return Dto("Boolean", b.Key, b.Value ? "true" : "false");
                case ConnectorPasswordProperty p: return Dto("Password", p.Key, p.Value);
                case ConnectorOptionProperty o: return Dto("Options", o.Key, o.Value);
                case ConnectorStringProperty s: return Dto("String", s.Key, s.Value);
                default: throw new ArgumentException("Unknown connector property type " + property.GetType().Name);
            }
        }

        private static ConnectorPropertyDto Dto(string type, string key, string value) =>
            new ConnectorPropertyDto { PropertyType = type, Key = key, Value = value };
    }

    public static class ConnectorPropertyDefinitionConverter
    {
        /// <summary>
        /// A null sequence gives an empty list. ToList converts every item at once, so an unknown
        /// type or a bad integer default throws here rather than later.
        /// </summary>
        public static IEnumerable<ConnectorPropertyDefinition> ConvertFromDto(IEnumerable<ConnectorPropertyDefinitionDto> dtos) =>
            (dtos ?? Enumerable.Empty<ConnectorPropertyDefinitionDto>()).Select(ConvertFromDto).ToList();

        public static ConnectorPropertyDefinition ConvertFromDto(ConnectorPropertyDefinitionDto d)
        {
            switch (d.PropertyType)
            {
                case "String": return new ConnectorStringPropertyDefinition(d.Key, d.DisplayName, d.ToolTip, d.DefaultValue, d.MaxLength, d.MinLength);
                case "Password": return new ConnectorPasswordPropertyDefinition(d.Key, d.DisplayName, d.ToolTip, d.DefaultValue, d.MaxLength, d.MinLength);
                // A missing default becomes 0. Text that is not an invariant integer, such as
                // "1,5", throws FormatException.
                case "Integer": return new ConnectorIntegerPropertyDefinition(d.Key, d.DisplayName, d.ToolTip, int.Parse(d.DefaultValue ?? "0", CultureInfo.InvariantCulture), d.MinValue, d.MaxValue);
                // Only the exact lower-case "true" gives true, so "True" or null gives false.
                case "Boolean": return new ConnectorBooleanPropertyDefinition(d.Key, d.DisplayName, d.ToolTip, d.DefaultValue == "true");
                case "Options": return new ConnectorOptionsPropertyDefinition(d.Key, d.DisplayName, d.ToolTip, d.DefaultValue,
                    (d.ValueOptions ?? new ConnectorValueOptionDto[0]).Select(o => new ConnectorPropertyValueOption(o.Key, o.DisplayName)));
                default: throw new ArgumentException("Unknown connector property type " + d.PropertyType);
            }
        }
    }

    /// <summary>One channel per call to a service of the transaction server; every failure becomes a TransactServiceException.</summary>
    public abstract class TransactServiceClient<TService>
    {
        /// <summary>
        /// One factory per client; CallAsync creates a new channel from it for each call.
        /// </summary>
        private readonly ChannelFactory<TService> _factory;

        protected TransactServiceClient(ServerId serverId, string serviceName)
        {
            // Takes the first registration of the transaction service type that is enabled and has
            // at least one URI. Only the first URI is used.
            var info = Platform.Configuration.Instance.GetRegisteredServiceUriInfo(serverId)
                .FirstOrDefault(s => s.Type == Constants.TransactServiceType && s.Enabled && s.UriArray != null && s.UriArray.Length > 0);
            if (info.UriArray == null)
                throw new TransactServiceException("No transaction service is registered on " + serverId?.ServerHostname);
            // Replies up to 16 * 1024 * 1024 = 16,777,216 bytes are accepted. A larger reply fails
            // as a CommunicationException, which CallAsync turns into a TransactServiceException.
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = 16 * 1024 * 1024 };
            // TrimEnd('/') leaves exactly one slash before the service name, whether or not the
            // registered URI ends in '/'.
            _factory = new ChannelFactory<TService>(binding, new EndpointAddress(info.UriArray[0].TrimEnd('/') + "/" + serviceName));
        }

        /// <summary>
        /// Task.Run moves the blocking WCF call off the calling thread. Only communication, timeout
        /// and web errors are turned into TransactServiceException; any other exception reaches the
        /// task unchanged.
        /// </summary>
        protected Task<T> CallAsync<T>(Func<TService, T> call) => Task.Run(() =>
        {
            var channel = _factory.CreateChannel();
            try
            {
                // Close is inside the try, so a CommunicationException raised while closing is
                // also caught, and the channel is then aborted.
                var result = call(channel);
                ((ICommunicationObject)channel).Close();
                return result;
            }
            catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException || ex is System.Net.WebException)
            {
                ((ICommunicationObject)channel).Abort();
                // The channel is aborted before the throw, because a faulted channel cannot be
                // closed normally.
                throw new TransactServiceException("The transaction service failed: " + ex.Message, ex);
            }
        });

        public void Close()
        {
            // If closing the factory fails with a CommunicationException, it is aborted instead,
            // so the factory is released either way.
            try { _factory.Close(); } catch (CommunicationException) { _factory.Abort(); }
        }
    }
}

namespace VideoOS.Transact.Common.WCF.Client
{
    public class TransactAdminClient : TransactServiceClient<ITransactAdminService>
    {
        /// <summary>
        /// "Admin" is appended to the registered base URI to form the admin service endpoint.
        /// </summary>
        public TransactAdminClient(ServerId serverId) : base(serverId, "Admin") { }

        public Task<GetAvailableConnectorsResult> GetAvailableConnectorsAsync(GetAvailableConnectorsParameters p) => CallAsync(s => s.GetAvailableConnectors(p));
        public Task<GetConnectorPropertyDefinitionsResult> GetConnectorPropertyDefinitionsAsync(GetConnectorPropertyDefinitionsParameters p) => CallAsync(s => s.GetConnectorPropertyDefinitions(p));
        public Task<ValidateConnectorPropertiesResult> ValidateConnectorPropertiesAsync(ValidateConnectorPropertiesParameters p) => CallAsync(s => s.ValidateConnectorProperties(p));
        /// <summary>
        /// DeleteSource returns nothing, so the lambda returns true to fit CallAsync&lt;T&gt;, and
        /// the result is exposed as a plain Task.
        /// </summary>
        public Task DeleteSourceAsync(DeleteSourceParameters p) => CallAsync(s => { s.DeleteSource(p); return true; });
        public Task<StartSourceDataInterceptionResult> StartSourceDataInterceptionAsync(StartSourceDataInterceptionParameters p) => CallAsync(s => s.StartSourceDataInterception(p));
        public Task<StopSourceDataInterceptionResult> StopSourceDataInterceptionAsync(StopSourceDataInterceptionParameters p) => CallAsync(s => s.StopSourceDataInterception(p));
        public Task<GetInterceptedSourceDataResult> GetInterceptedSourceDataAsync(GetInterceptedSourceDataParameters p) => CallAsync(s => s.GetInterceptedSourceData(p));
    }

    public interface ITransactQueryClient
    {
        Task<GetTransactionLinesResult> GetLinesForSourceByTimeAsync(GetLinesForSourceByTimeParameters parameters);
        void Close();
    }

    public class TransactQueryClient : TransactServiceClient<ITransactQueryService>, ITransactQueryClient
    {
        /// <summary>
        /// "Query" is appended to the registered base URI, and Close is inherited from
        /// TransactServiceClient.
        /// </summary>
        public TransactQueryClient(ServerId serverId) : base(serverId, "Query") { }

        public Task<GetTransactionLinesResult> GetLinesForSourceByTimeAsync(GetLinesForSourceByTimeParameters p) => CallAsync(s => s.GetLinesForSourceByTime(p));
    }
}
