// Stand-in for the data collector's WCF contract (VideoOS.WebService.Common.DataCollectorService): the live
// performance-counter service of a server (categories, counter instances and values, counter-state rules) and its
// WCF client. The managers of part 031 call the service over gRPC-Web and keep this contract as their interface.
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace VideoOS.WebService.Common.DataCollectorService
{
    [ServiceContract(Namespace = "http://videoos.net/2/DataCollectorService")]
    public interface ILiveDataCollection
    {
        [OperationContract]
        Task<int> GetDataCollectorId();

        [OperationContract]
        string[] GetPerformanceCategories();

        [OperationContract]
        PerformanceCounterInstance[] GetPerformanceCounterInstances(string categoryName);

        [OperationContract]
        PerformanceCounterValue[] GetPerformanceCounterValues(string categoryName, string counterName, string instanceName, int sampleFrequency);

        [OperationContract]
        Task<bool> IsAlive();

        [OperationContract]
        void PostUpdatedCounterStateRuleConfigurations(CounterStateRulesConfigurationUpdate[] ruleConfigUpdates);
    }

    [DataContract]
    public class PerformanceCounterInstance
    {
        [DataMember] public string CategoryName { get; set; }
        [DataMember] public PerformanceCounterCategoryType CategoryType { get; set; }
        [DataMember] public PerformanceCounterType CounterType { get; set; }
        [DataMember] public int CounterDirection { get; set; }
        [DataMember] public string CounterName { get; set; }
        [DataMember] public bool EnableHistory { get; set; }
        [DataMember] public string InstanceName { get; set; }
        [DataMember] public int SampleFrequency { get; set; }
        [DataMember] public bool TriggerStatePerValue { get; set; }
    }

    [DataContract]
    public class PerformanceCounterValue
    {
        [DataMember] public string CategoryName { get; set; }
        [DataMember] public float CalculatedValue { get; set; }
        [DataMember] public DateTime CollectionTime { get; set; }
        [DataMember] public string CounterName { get; set; }
        [DataMember] public string InstanceName { get; set; }
        [DataMember] public long RawValue { get; set; }
        [DataMember] public bool SendImmediately { get; set; }
    }

    [DataContract]
    public class CounterStateRuleConfiguration
    {
        [DataMember] public string CategoryName { get; set; }
        [DataMember] public string CounterName { get; set; }
        [DataMember] public string CounterPath { get; set; }
        [DataMember] public string CounterRuleId { get; set; }
        [DataMember] public float CriticalThreshold { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public int TimeWindow { get; set; }
        [DataMember] public float WarningThreshold { get; set; }
    }

    [DataContract]
    public class CounterStateRulesConfigurationUpdate
    {
        [DataMember] public bool Deleted { get; set; }
        [DataMember] public CounterStateRuleConfiguration RuleConfig { get; set; }
    }
}

namespace VideoOS.WebService.Common
{
    using VideoOS.WebService.Common.DataCollectorService;

    public class LiveDataCollectionClient : ClientBase<ILiveDataCollection>, ILiveDataCollection
    {
        public LiveDataCollectionClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public Task<int> GetDataCollectorId() => Channel.GetDataCollectorId();

        public string[] GetPerformanceCategories() => Channel.GetPerformanceCategories();

        public PerformanceCounterInstance[] GetPerformanceCounterInstances(string categoryName) => Channel.GetPerformanceCounterInstances(categoryName);

        public PerformanceCounterValue[] GetPerformanceCounterValues(string categoryName, string counterName, string instanceName, int sampleFrequency) =>
            Channel.GetPerformanceCounterValues(categoryName, counterName, instanceName, sampleFrequency);

        public Task<bool> IsAlive() => Channel.IsAlive();

        public void PostUpdatedCounterStateRuleConfigurations(CounterStateRulesConfigurationUpdate[] ruleConfigUpdates) =>
            Channel.PostUpdatedCounterStateRuleConfigurations(ruleConfigUpdates);
    }
}
