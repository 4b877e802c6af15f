/*
 * Exposes the data collector's live performance counter operations through a gRPC client, while
 * also deriving from the WCF manager base. The constructor gives the base a WCF address on port
 * 7609 under "DataCollector/" and builds a gRPC-Web channel to the same host and port. Each public
 * method then makes a blocking unary gRPC call with a freshly refreshed bearer token and maps the
 * protobuf messages to the shared contract types. The channel belongs to the instance and is
 * disposed with it, while the underlying HttpClient is static and shared.
 */
using Grpc.Core;
using Grpc.Net.Client;
using Grpc.Net.Client.Web;
using VideoOS.DataCollector.Service.Grpc;
using VideoOS.IdentityServer.Common.Handlers;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using VideoOS.WebService.Common;
using DataCollectorServiceContracts = VideoOS.WebService.Common.DataCollectorService;
using GrpcEmpty = Google.Protobuf.WellKnownTypes.Empty;
using LiveDataCollectorService = VideoOS.DataCollector.Service.Grpc.LiveDataCollectorService;

namespace VideoOS.Server.Webservice.Shared.DataCollectorService
{
    public class LiveDataCollectionManager : WebServiceManagerBase<LiveDataCollectionClient, DataCollectorServiceContracts.ILiveDataCollection>, DataCollectorServiceContracts.ILiveDataCollection, ILiveDataCollectionManager
    {
        /// <summary>
        /// Shared by every instance and wrapped in a gRPC-Web handler; channels are told not to
        /// dispose it, and nothing here ever disposes it.
        /// </summary>
        private static readonly HttpClient HttpClient = new HttpClient(new GrpcWebHandler(new HttpClientHandler()));

        private readonly bool _secure;
        private readonly string _hostName;

        private bool _disposedValue;
        private GrpcChannel _channel;
        /// <summary>
        /// Built once in the constructor, so the host and scheme stay fixed for the instance's
        /// lifetime; every gRPC call goes through it.
        /// </summary>
        private readonly LiveDataCollectorService.LiveDataCollectorServiceClient _client;

        public LiveDataCollectionManager(string hostName, bool secure, ITokenCache tokenCache)
            : base(new UriBuilder(secure ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, hostName, 7609, "DataCollector/").Uri, "ManagementServer/DataCollectorServiceOAuth.svc", tokenCache, null)
        {
            _secure = secure;
            _hostName = hostName;
            // Must run after _secure and _hostName are assigned, because CreateGrpcClient reads
            // both to build the channel address.
            _client = CreateGrpcClient();
        }

        public Task<int> GetDataCollectorId()
        {
            // The gRPC call is synchronous, and Task.FromResult only wraps the value already
            // received, so a caller awaiting this still blocks for the whole network round trip.
            var message = _client.GetDataCollectorId(new GrpcEmpty(), CreateAuthorizationHeader());
            return Task.FromResult(message.Value);
        }

        public string[] GetPerformanceCategories()
        {
            var message = _client.GetPerformanceCategories(new GrpcEmpty(), CreateAuthorizationHeader());
            return message.Values.ToArray();
        }

        public DataCollectorServiceContracts.PerformanceCounterInstance[] GetPerformanceCounterInstances(string categoryName)
        {
            var request = new GetPerformanceCounterInstancesRequest { CategoryName = categoryName };
            var message = _client.GetPerformanceCounterInstances(request, CreateAuthorizationHeader());
            // The enum casts keep the integer value unchanged, so each protobuf member maps to the
            // System.Diagnostics member with the same number.
            return message.Values.Select(instance => new DataCollectorServiceContracts.PerformanceCounterInstance
            {
                CategoryName = instance.CategoryName,
                CategoryType = (System.Diagnostics.PerformanceCounterCategoryType)instance.CategoryType,
                CounterType = (System.Diagnostics.PerformanceCounterType)instance.CounterType,
                CounterDirection = instance.CounterDirection,
                CounterName = instance.CounterName,
                EnableHistory = instance.EnableHistory,
                InstanceName = instance.InstanceName,
                SampleFrequency = instance.SampleFrequency,
                TriggerStatePerValue = instance.TriggerStatePerValue
            }).ToArray();
        }

        public DataCollectorServiceContracts.PerformanceCounterValue[] GetPerformanceCounterValues(string categoryName, string counterName,
            string instanceName, int sampleFrequency)
        {
            var request = new GetPerformanceCounterValuesRequest
            {
                CategoryName = categoryName,
                CounterName = counterName,
                InstanceName = instanceName,
                SampleFrequency = sampleFrequency
            };
            var message = _client.GetPerformanceCounterValues(request, CreateAuthorizationHeader());
            // ToDateTime turns the protobuf Timestamp into a UTC DateTime; the other fields are
            // copied unchanged, one contract object per returned value.
            return message.Values.Select(counterValue => new DataCollectorServiceContracts.PerformanceCounterValue
            {
                CategoryName = counterValue.CategoryName,
                CalculatedValue = counterValue.CalculatedValue,
                CollectionTime = counterValue.CollectionTime.ToDateTime(),
                CounterName = counterValue.CounterName,
                InstanceName = counterValue.InstanceName,
                RawValue = counterValue.RawValue,
                SendImmediately = counterValue.SendImmediately
            }).ToArray();
        }

        public Task<bool> IsAlive()
        {
            var message = _client.IsAlive(new GrpcEmpty(), CreateAuthorizationHeader());
            return Task.FromResult(message.Value);
        }

        public void PostUpdatedCounterStateRuleConfigurations(DataCollectorServiceContracts.CounterStateRulesConfigurationUpdate[] ruleConfigUpdates)
        {
            // Rejects a null array before any request is built, so nothing is sent for it; an
            // empty array still sends a request with no updates.
            if (ruleConfigUpdates == null)
                throw new ArgumentNullException("ruleConfigUpdates");

            var request = new PostUpdatedCounterStateRuleConfigurationsRequest();

            // Each contract update becomes one protobuf entry in the repeated field, kept in the
            // same order as the input array.
            foreach (var ruleConfigUpdate in ruleConfigUpdates)
            {
                // CounterPath falls back to an empty string because protobuf string setters throw
                // on null; the other fields are copied as they are.
                var ruleConfig = new VideoOS.DataCollector.Service.Grpc.CounterStateRulesConfigurationUpdate
                {
                    Deleted = ruleConfigUpdate.Deleted,
                    RuleConfig = new VideoOS.DataCollector.Service.Grpc.CounterStateRuleConfiguration
                    {
                        CategoryName = ruleConfigUpdate.RuleConfig.CategoryName,
                        CounterName = ruleConfigUpdate.RuleConfig.CounterName,
                        CounterPath = ruleConfigUpdate.RuleConfig.CounterPath ?? "",
                        CounterRuleId = ruleConfigUpdate.RuleConfig.CounterRuleId,
                        CriticalThreshold = ruleConfigUpdate.RuleConfig.CriticalThreshold,
                        Name = ruleConfigUpdate.RuleConfig.Name,
                        TimeWindow = ruleConfigUpdate.RuleConfig.TimeWindow,
                        WarningThreshold = ruleConfigUpdate.RuleConfig.WarningThreshold
                    }
                };

                request.RuleConfigUpdates.Add(ruleConfig);
            }

            // The reply is discarded; a non-OK status from the server surfaces as an RpcException.
            _client.PostUpdatedCounterStateRuleConfigurations(request, CreateAuthorizationHeader());
        }

        private LiveDataCollectorService.LiveDataCollectorServiceClient CreateGrpcClient()
        {
            // Same scheme, host and port as the WCF address given to the base, but without the
            // "DataCollector/" path.
            var builder = new UriBuilder(_secure ? Uri.UriSchemeHttps : Uri.UriSchemeHttp, _hostName, 7609);
            
            // Set connection lease timeout to 2 min. so that we get a new connection to the management server if we lose connection
            ServicePointManager.FindServicePoint(builder.Uri).ConnectionLeaseTimeout = 120000;

            var channelOptions = new GrpcChannelOptions
            {
                HttpClient = HttpClient,
                DisposeHttpClient = false
            };
            // Kept in the field so Dispose can release it; DisposeHttpClient set to false keeps
            // the shared static client usable by other instances after this channel is gone.
            _channel = GrpcChannel.ForAddress(builder.Uri, channelOptions);

            return new LiveDataCollectorService.LiveDataCollectorServiceClient(_channel);
        }

        /// <summary>
        /// Create headers on each call, because token might have changed.
        /// </summary>
        /// <returns>Header with an access token</returns>
        private Metadata CreateAuthorizationHeader()
        {
            // Blocks on the asynchronous token refresh; the header value is "Bearer " followed by
            // the refreshed token's raw data.
            return new Metadata
            {
                { "Authorization", $"Bearer {TokenCache.RefreshToken().GetAwaiter().GetResult().RawData}" }
            };
        }

        protected override LiveDataCollectionClient CreateClientObject(Binding binding, EndpointAddress remoteAddress)
        {
            // Gives the base class its WCF client object for the binding and endpoint it builds.
            return new LiveDataCollectionClient(binding, remoteAddress);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag ensures the channel is released only once across repeated Dispose calls,
            // while base.Dispose still runs on every call.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // Only the channel is released; the static HttpClient stays open for other
                    // instances.
                    _channel?.Dispose();
                }

                _disposedValue = true;
            }

            base.Dispose(disposing);
        }
    }
}
