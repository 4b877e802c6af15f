// Stand-in for the management server's server-command service client (VideoOS.WebService.Common.ServerCommandService),
// the part the ASMX front end (074) calls: the data classes of the service's messages (members only where a caller uses
// them), the rest of its operations, the message headers the front end adds, and a proxy for the unauthenticated
// endpoint http://<host>:<port>/ManagementServer/ServerCommandService.svc. No management server runs here, so a call ends
// in the communication error a caller of the real service gets, which the caller's exception handler receives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace VideoOS.WebService.Common
{
    /// <summary>A proxy that sends extra SOAP headers with each call.</summary>
    public interface IAdditionalMessageHeaders
    {
        void AddMessageHeader(string headerNamespace, string name, string value);
    }

    /// <summary>The headers a proxy adds to every call it makes.</summary>
    public class AdditionalMessageHeaders : IAdditionalMessageHeaders
    {
        private readonly List<MessageHeader> _headers = new List<MessageHeader>();

        public void AddMessageHeader(string headerNamespace, string name, string value) =>
            _headers.Add(MessageHeader.CreateHeader(name, headerNamespace, value));

        /// <summary>Makes one call on the channel with the headers added.</summary>
        public T Invoke<T>(IClientChannel channel, Func<T> call)
        {
            using (new OperationContextScope(channel))
            {
                _headers.ForEach(h => OperationContext.Current.OutgoingMessageHeaders.Add(h));
                return call();
            }
        }
    }
}

namespace VideoOS.WebService.Common.ServerCommandService
{
    /// <summary>
    /// These message classes have no members in this stub, while the service's own data contracts
    /// carry the fields of each reply, so a caller can only pass these objects on or check them for
    /// null.
    /// </summary>
    public class AlertOccurrence
    {
    }

    public class Bookmark
    {
    }

    public class BookmarkReference
    {
    }

    public class Change
    {
    }

    public class ClientProfile
    {
    }

    public class ConfigurationInfo
    {
    }

    public class DeviceDisabledInfo
    {
    }

    public class DeviceInfo
    {
    }

    public class HardwareInfo
    {
    }

    public class KeyValue
    {
    }

    public class MarkedData
    {
    }

    public class MarkedDataReference
    {
    }

    public class MarkedDataResult
    {
    }

    public class PluginIntegration
    {
    }

    public class PresetInfo
    {
    }

    public class ProductInfo
    {
    }

    public class RecorderInfo
    {
    }

    public class SmartClientVersion
    {
    }

    public class SystemLicenseInfo
    {
    }

    public class SystemMonitorStateSource
    {
    }

    public class ViewGroupInfo
    {
    }

    public class ViewGroupData
    {
        public string ViewGroupDataXml { get; set; }
    }

    public class ViewGroup
    {
        public Guid Id { get; set; }
        public ViewGroupData ViewGroupData { get; set; }
    }

    public class ViewGroupInternalData
    {
        public string ViewGroupDataXml { get; set; }
    }

    public class ViewGroupInternal
    {
        public Guid Id { get; set; }
        public ViewGroupInternalData ViewGroupData { get; set; }
    }

    public class CustomSettingData
    {
        public string CustomSettingDataXml { get; set; }
    }

    public class CustomSetting
    {
        public Guid Id { get; set; }
        public CustomSettingData CustomSettingData { get; set; }
    }

    public class CustomSettingInternalData
    {
        public string CustomSettingDataXml { get; set; }
    }

    public class CustomSettingInternal
    {
        public Guid Id { get; set; }
        public CustomSettingInternalData CustomSettingData { get; set; }
    }

    public enum SetViewGroupDataResultType
    {
        OK, NOK, ViewGroupRemoved
    }

    public enum SetCustomSettingResultType
    {
        OK, NOK
    }

    /// <summary>
    /// This enum and the three that follow hold only Unknown in this stub, while the service's
    /// enums name the choices a caller can pass, so no other value can be written against this
    /// stub.
    /// </summary>
    public enum IntegrationType
    {
        Unknown
    }

    public enum SortOrderOption
    {
        Unknown
    }

    public enum RetentionOption
    {
        Unknown
    }

    public enum MediaDeviceType
    {
        Unknown
    }

    /// <summary>Between the front end's message classes and the service's internal ones (same content).</summary>
    public static class ConvertInternalProxyClasses
    {
        public static ViewGroup ConvertToViewGroup(ViewGroupInternal viewGroup) => viewGroup == null ? null :
            new ViewGroup { Id = viewGroup.Id, ViewGroupData = viewGroup.ViewGroupData == null ? null : new ViewGroupData { ViewGroupDataXml = viewGroup.ViewGroupData.ViewGroupDataXml } };

        public static ViewGroupInternalData ConvertToViewGroupInternalData(ViewGroupData data) => data == null ? null :
            new ViewGroupInternalData { ViewGroupDataXml = data.ViewGroupDataXml };

        public static CustomSetting ConvertToCustomSetting(CustomSettingInternal setting) => setting == null ? null :
            new CustomSetting { Id = setting.Id, CustomSettingData = setting.CustomSettingData == null ? null : new CustomSettingData { CustomSettingDataXml = setting.CustomSettingData.CustomSettingDataXml } };

        public static CustomSettingInternalData ConvertToCustomSettingInternalData(CustomSettingData data) => data == null ? null :
            new CustomSettingInternalData { CustomSettingDataXml = data.CustomSettingDataXml };
    }

    public partial interface IServerCommandService
    {
        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetVersion")]
        int GetVersion();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetServerVersion")]
        string GetServerVersion();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetProductInfo")]
        ProductInfo GetProductInfo();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetSystemLicenseInfo")]
        SystemLicenseInfo GetSystemLicenseInfo();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetSmartClientVersion")]
        SmartClientVersion GetSmartClientVersion();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/CheckSmartClientVersion")]
        SmartClientVersion CheckSmartClientVersion(int major, int minor, string revision);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/IsOnline")]
        bool IsOnline();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetConfiguration")]
        ConfigurationInfo GetConfiguration();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetConfigurationRecorders")]
        RecorderInfo[] GetConfigurationRecorders(Guid[] recorderIds);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetConfigurationHardware")]
        HardwareInfo[] GetConfigurationHardware(Guid[] hardwareIds);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetDevicesDisabled")]
        DeviceDisabledInfo[] GetDevicesDisabled();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetVmoServicesList")]
        DictionaryEntry[] GetVmoServicesList();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetViewGroups")]
        ViewGroupInfo[] GetViewGroups();

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetViewGroupData")]
        ViewGroupInternal GetViewGroupData(Guid viewGroupId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/SetViewGroupData")]
        SetViewGroupDataResultType SetViewGroupData(Guid viewGroupId, ViewGroupInternalData viewGroupDataInternal);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetCustomSettingDataGlobal")]
        CustomSettingInternal GetCustomSettingDataGlobal(Guid customSettingId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetCustomSettingDataUser")]
        CustomSettingInternal GetCustomSettingDataUser(Guid customSettingId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/SetCustomSettingDataGlobal")]
        SetCustomSettingResultType SetCustomSettingDataGlobal(Guid customSettingId, CustomSettingInternalData customSettingInternalData, bool forceOverride);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/SetCustomSettingDataUser")]
        SetCustomSettingResultType SetCustomSettingDataUser(Guid customSettingId, CustomSettingInternalData customSettingInternalData, bool forceOverride);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/EventTrigger")]
        void EventTrigger(Guid eventId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/EventTriggerWithMetadata")]
        void EventTriggerWithMetadata(Guid eventId, KeyValue[] metadata);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/MatrixMonitorActivateCamera")]
        void MatrixMonitorActivateCamera(Guid matrixMonitorId, Guid deviceId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/QueryChanges")]
        Change[] QueryChanges(DateTime changesFrom);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/QueryRecorderInfo")]
        RecorderInfo QueryRecorderInfo(Guid recorderId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/BookmarkGetNewReference")]
        BookmarkReference BookmarkGetNewReference(Guid deviceId, bool live);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/BookmarkCreate")]
        Bookmark BookmarkCreate(Guid deviceId, DateTime timeBegin, DateTime timeTrigged, DateTime timeEnd, string reference, string header, string description);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/BookmarkUpdate")]
        Bookmark BookmarkUpdate(Guid bookmarkId, Guid deviceId, DateTime timeBegin, DateTime timeTrigged, DateTime timeEnd, string reference, string header, string description);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/BookmarkDelete")]
        void BookmarkDelete(Guid bookmarkId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/BookmarkGet")]
        Bookmark BookmarkGet(Guid bookmarkId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/BookmarkSearchTime")]
        Bookmark[] BookmarkSearchTime(DateTime time, TimeDuration timeLimit, int countLimit, MediaDeviceType[] deviceTypes, Guid[] optDeviceIds, string[] optUsers, string optSearchStr);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/BookmarkSearchFromBookmark")]
        Bookmark[] BookmarkSearchFromBookmark(Guid fromBookmarkId, TimeDuration timeLimit, int countLimit, MediaDeviceType[] deviceTypes, Guid[] optDeviceIds, string[] optUsers, string optSearchStr);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/RegisterIntegration")]
        void RegisterIntegration(string instanceId, Guid integrationId, string integrationVersion, string integrationName, string manufacturerName);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/RegisterPluginIntegrations")]
        void RegisterPluginIntegrations(string instanceId, IntegrationType integrationType, PluginIntegration[] pluginIntegrations);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/QuerySystemMonitorStateSourcesByIds")]
        SystemMonitorStateSource[] QuerySystemMonitorStateSourcesByIds(string[] ids);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/QuerySystemMonitorStateSourcesByTypes")]
        SystemMonitorStateSource[] QuerySystemMonitorStateSourcesByTypes(string[] types);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/MarkedDataGetNewReference")]
        MarkedDataReference MarkedDataGetNewReference(Guid[] deviceIds, bool live);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/MarkedDataCreate")]
        MarkedDataResult MarkedDataCreate(Guid markedDataId, Guid[] deviceIds, DateTime timeStart, DateTime timeTag, DateTime timeEnd, string reference, string header, string description, int markedDataType, bool useRetention, DateTime retentionExpire, RetentionOption retentionOption);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/MarkedDataUpdate")]
        MarkedDataResult MarkedDataUpdate(Guid markedDataId, Guid[] deviceIds, DateTime timeStart, DateTime timeTag, DateTime timeEnd, string reference, string header, string description, int markedDataType, bool useRetention, DateTime retentionExpire, RetentionOption retentionOption);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/MarkedDataDelete")]
        MarkedDataResult[] MarkedDataDelete(Guid[] markedDataIds);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/MarkedDataGet")]
        MarkedData MarkedDataGet(Guid markedDataId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/MarkedDataSearch")]
        MarkedData[] MarkedDataSearch(Guid[] deviceIds, string searchText, string[] users, DateTime createdFromTime, DateTime createdToTime, DateTime markedDataFromTime, DateTime markedDataToTime, DateTime tagTimeFromTime, DateTime tagTimeToTime, DateTime retentionExpireFrom, DateTime retentionExpireTo, int pageIndex, int pageSize, SortOrderOption sortOrder, bool sortAscending);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetClientProfile")]
        ClientProfile GetClientProfile(bool withSetting);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/GetPresets")]
        PresetInfo[] GetPresets(Guid deviceId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/DeletePreset")]
        void DeletePreset(Guid id, Guid deviceId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/UpdatePresetName")]
        void UpdatePresetName(Guid id, Guid deviceId, string newName);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/UpdatePresetPosition")]
        void UpdatePresetPosition(Guid id, Guid deviceId);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/CreatePreset")]
        Guid CreatePreset(Guid deviceId, string name);

        [OperationContract(Action = "http://videoos.net/2/XProtectCSServerCommand/OrderPresets")]
        void OrderPresets(Guid deviceId, Guid[] ids);
    }

    public partial interface IServerCommandServiceProxy : IAdditionalMessageHeaders
    {
        int GetVersion();

        string GetServerVersion();

        ProductInfo GetProductInfo();

        SystemLicenseInfo GetSystemLicenseInfo();

        SmartClientVersion GetSmartClientVersion();

        SmartClientVersion CheckSmartClientVersion(int major, int minor, string revision);

        bool IsOnline();

        ConfigurationInfo GetConfiguration();

        RecorderInfo[] GetConfigurationRecorders(Guid[] recorderIds);

        HardwareInfo[] GetConfigurationHardware(Guid[] hardwareIds);

        DeviceDisabledInfo[] GetDevicesDisabled();

        DictionaryEntry[] GetVmoServicesList();

        ViewGroupInfo[] GetViewGroups();

        ViewGroupInternal GetViewGroupData(Guid viewGroupId);

        SetViewGroupDataResultType SetViewGroupData(Guid viewGroupId, ViewGroupInternalData viewGroupDataInternal);

        CustomSettingInternal GetCustomSettingDataGlobal(Guid customSettingId);

        CustomSettingInternal GetCustomSettingDataUser(Guid customSettingId);

        SetCustomSettingResultType SetCustomSettingDataGlobal(Guid customSettingId, CustomSettingInternalData customSettingInternalData, bool forceOverride);

        SetCustomSettingResultType SetCustomSettingDataUser(Guid customSettingId, CustomSettingInternalData customSettingInternalData, bool forceOverride);

        void EventTrigger(Guid eventId);

        void EventTriggerWithMetadata(Guid eventId, KeyValue[] metadata);

        void MatrixMonitorActivateCamera(Guid matrixMonitorId, Guid deviceId);

        Change[] QueryChanges(DateTime changesFrom);

        RecorderInfo QueryRecorderInfo(Guid recorderId);

        BookmarkReference BookmarkGetNewReference(Guid deviceId, bool live);

        Bookmark BookmarkCreate(Guid deviceId, DateTime timeBegin, DateTime timeTrigged, DateTime timeEnd, string reference, string header, string description);

        Bookmark BookmarkUpdate(Guid bookmarkId, Guid deviceId, DateTime timeBegin, DateTime timeTrigged, DateTime timeEnd, string reference, string header, string description);

        void BookmarkDelete(Guid bookmarkId);

        Bookmark BookmarkGet(Guid bookmarkId);

        Bookmark[] BookmarkSearchTime(DateTime time, TimeDuration timeLimit, int countLimit, MediaDeviceType[] deviceTypes, Guid[] optDeviceIds, string[] optUsers, string optSearchStr);

        Bookmark[] BookmarkSearchFromBookmark(Guid fromBookmarkId, TimeDuration timeLimit, int countLimit, MediaDeviceType[] deviceTypes, Guid[] optDeviceIds, string[] optUsers, string optSearchStr);

        void RegisterIntegration(string instanceId, Guid integrationId, string integrationVersion, string integrationName, string manufacturerName);

        void RegisterPluginIntegrations(string instanceId, IntegrationType integrationType, PluginIntegration[] pluginIntegrations);

        SystemMonitorStateSource[] QuerySystemMonitorStateSourcesByIds(string[] ids);

        SystemMonitorStateSource[] QuerySystemMonitorStateSourcesByTypes(string[] types);

        MarkedDataReference MarkedDataGetNewReference(Guid[] deviceIds, bool live);

        MarkedDataResult MarkedDataCreate(Guid markedDataId, Guid[] deviceIds, DateTime timeStart, DateTime timeTag, DateTime timeEnd, string reference, string header, string description, int markedDataType, bool useRetention, DateTime retentionExpire, RetentionOption retentionOption);

        MarkedDataResult MarkedDataUpdate(Guid markedDataId, Guid[] deviceIds, DateTime timeStart, DateTime timeTag, DateTime timeEnd, string reference, string header, string description, int markedDataType, bool useRetention, DateTime retentionExpire, RetentionOption retentionOption);

        MarkedDataResult[] MarkedDataDelete(Guid[] markedDataIds);

        MarkedData MarkedDataGet(Guid markedDataId);

        MarkedData[] MarkedDataSearch(Guid[] deviceIds, string searchText, string[] users, DateTime createdFromTime, DateTime createdToTime, DateTime markedDataFromTime, DateTime markedDataToTime, DateTime tagTimeFromTime, DateTime tagTimeToTime, DateTime retentionExpireFrom, DateTime retentionExpireTo, int pageIndex, int pageSize, SortOrderOption sortOrder, bool sortAscending);

        ClientProfile GetClientProfile(bool withSetting);

        PresetInfo[] GetPresets(Guid deviceId);

        void DeletePreset(Guid id, Guid deviceId);

        void UpdatePresetName(Guid id, Guid deviceId, string newName);

        void UpdatePresetPosition(Guid id, Guid deviceId);

        Guid CreatePreset(Guid deviceId, string name);

        void OrderPresets(Guid deviceId, Guid[] ids);
    }

    public partial class ServerCommandServiceProxy
    {
        private readonly AdditionalMessageHeaders _headers = new AdditionalMessageHeaders();

        private ServerCommandServiceProxy(string host, int port, IWebServiceManagerExceptionHandler exceptionHandler)
            : base(new UriBuilder(Uri.UriSchemeHttp, host, port).Uri, "ManagementServer/ServerCommandService.svc", null, exceptionHandler)
        {
        }

        /// <summary>The proxy of the service on the given host and port, without a token (Windows callers on this machine).</summary>
        public static IServerCommandServiceProxy CreateNew(string host, int port, IWebServiceManagerExceptionHandler exceptionHandler) =>
            new ServerCommandServiceProxy(host, port, exceptionHandler);

        public void AddMessageHeader(string headerNamespace, string name, string value) => _headers.AddMessageHeader(headerNamespace, name, value);

        private T Call<T>(Func<IServerCommandService, T> call) => CallWithRetry(client => _headers.Invoke(client.InnerChannel, () => call(client.Service)));

        private void Call(Action<IServerCommandService> call) => Call(service => { call(service); return true; });

        public int GetVersion() =>
            Call(service => service.GetVersion());

        public string GetServerVersion() =>
            Call(service => service.GetServerVersion());

        public ProductInfo GetProductInfo() =>
            Call(service => service.GetProductInfo());

        public SystemLicenseInfo GetSystemLicenseInfo() =>
            Call(service => service.GetSystemLicenseInfo());

        public SmartClientVersion GetSmartClientVersion() =>
            Call(service => service.GetSmartClientVersion());

        public SmartClientVersion CheckSmartClientVersion(int major, int minor, string revision) =>
            Call(service => service.CheckSmartClientVersion(major, minor, revision));

        public bool IsOnline() =>
            Call(service => service.IsOnline());

        public ConfigurationInfo GetConfiguration() =>
            Call(service => service.GetConfiguration());

        public RecorderInfo[] GetConfigurationRecorders(Guid[] recorderIds) =>
            Call(service => service.GetConfigurationRecorders(recorderIds));

        public HardwareInfo[] GetConfigurationHardware(Guid[] hardwareIds) =>
            Call(service => service.GetConfigurationHardware(hardwareIds));

        public DeviceDisabledInfo[] GetDevicesDisabled() =>
            Call(service => service.GetDevicesDisabled());

        public DictionaryEntry[] GetVmoServicesList() =>
            Call(service => service.GetVmoServicesList());

        public ViewGroupInfo[] GetViewGroups() =>
            Call(service => service.GetViewGroups());

        public ViewGroupInternal GetViewGroupData(Guid viewGroupId) =>
            Call(service => service.GetViewGroupData(viewGroupId));

        public SetViewGroupDataResultType SetViewGroupData(Guid viewGroupId, ViewGroupInternalData viewGroupDataInternal) =>
            Call(service => service.SetViewGroupData(viewGroupId, viewGroupDataInternal));

        public CustomSettingInternal GetCustomSettingDataGlobal(Guid customSettingId) =>
            Call(service => service.GetCustomSettingDataGlobal(customSettingId));

        public CustomSettingInternal GetCustomSettingDataUser(Guid customSettingId) =>
            Call(service => service.GetCustomSettingDataUser(customSettingId));

        public SetCustomSettingResultType SetCustomSettingDataGlobal(Guid customSettingId, CustomSettingInternalData customSettingInternalData, bool forceOverride) =>
            Call(service => service.SetCustomSettingDataGlobal(customSettingId, customSettingInternalData, forceOverride));

        public SetCustomSettingResultType SetCustomSettingDataUser(Guid customSettingId, CustomSettingInternalData customSettingInternalData, bool forceOverride) =>
            Call(service => service.SetCustomSettingDataUser(customSettingId, customSettingInternalData, forceOverride));

        public void EventTrigger(Guid eventId) =>
            Call(service => service.EventTrigger(eventId));

        public void EventTriggerWithMetadata(Guid eventId, KeyValue[] metadata) =>
            Call(service => service.EventTriggerWithMetadata(eventId, metadata));

        public void MatrixMonitorActivateCamera(Guid matrixMonitorId, Guid deviceId) =>
            Call(service => service.MatrixMonitorActivateCamera(matrixMonitorId, deviceId));

        public Change[] QueryChanges(DateTime changesFrom) =>
            Call(service => service.QueryChanges(changesFrom));

        public RecorderInfo QueryRecorderInfo(Guid recorderId) =>
            Call(service => service.QueryRecorderInfo(recorderId));

        public BookmarkReference BookmarkGetNewReference(Guid deviceId, bool live) =>
            Call(service => service.BookmarkGetNewReference(deviceId, live));

        public Bookmark BookmarkCreate(Guid deviceId, DateTime timeBegin, DateTime timeTrigged, DateTime timeEnd, string reference, string header, string description) =>
            Call(service => service.BookmarkCreate(deviceId, timeBegin, timeTrigged, timeEnd, reference, header, description));

        public Bookmark BookmarkUpdate(Guid bookmarkId, Guid deviceId, DateTime timeBegin, DateTime timeTrigged, DateTime timeEnd, string reference, string header, string description) =>
            Call(service => service.BookmarkUpdate(bookmarkId, deviceId, timeBegin, timeTrigged, timeEnd, reference, header, description));

        public void BookmarkDelete(Guid bookmarkId) =>
            Call(service => service.BookmarkDelete(bookmarkId));

        public Bookmark BookmarkGet(Guid bookmarkId) =>
            Call(service => service.BookmarkGet(bookmarkId));

        public Bookmark[] BookmarkSearchTime(DateTime time, TimeDuration timeLimit, int countLimit, MediaDeviceType[] deviceTypes, Guid[] optDeviceIds, string[] optUsers, string optSearchStr) =>
            Call(service => service.BookmarkSearchTime(time, timeLimit, countLimit, deviceTypes, optDeviceIds, optUsers, optSearchStr));

        public Bookmark[] BookmarkSearchFromBookmark(Guid fromBookmarkId, TimeDuration timeLimit, int countLimit, MediaDeviceType[] deviceTypes, Guid[] optDeviceIds, string[] optUsers, string optSearchStr) =>
            Call(service => service.BookmarkSearchFromBookmark(fromBookmarkId, timeLimit, countLimit, deviceTypes, optDeviceIds, optUsers, optSearchStr));

        public void RegisterIntegration(string instanceId, Guid integrationId, string integrationVersion, string integrationName, string manufacturerName) =>
            Call(service => service.RegisterIntegration(instanceId, integrationId, integrationVersion, integrationName, manufacturerName));

        public void RegisterPluginIntegrations(string instanceId, IntegrationType integrationType, PluginIntegration[] pluginIntegrations) =>
            Call(service => service.RegisterPluginIntegrations(instanceId, integrationType, pluginIntegrations));

        public SystemMonitorStateSource[] QuerySystemMonitorStateSourcesByIds(string[] ids) =>
            Call(service => service.QuerySystemMonitorStateSourcesByIds(ids));

        public SystemMonitorStateSource[] QuerySystemMonitorStateSourcesByTypes(string[] types) =>
            Call(service => service.QuerySystemMonitorStateSourcesByTypes(types));

        public MarkedDataReference MarkedDataGetNewReference(Guid[] deviceIds, bool live) =>
            Call(service => service.MarkedDataGetNewReference(deviceIds, live));

        public MarkedDataResult MarkedDataCreate(Guid markedDataId, Guid[] deviceIds, DateTime timeStart, DateTime timeTag, DateTime timeEnd, string reference, string header, string description, int markedDataType, bool useRetention, DateTime retentionExpire, RetentionOption retentionOption) =>
            Call(service => service.MarkedDataCreate(markedDataId, deviceIds, timeStart, timeTag, timeEnd, reference, header, description, markedDataType, useRetention, retentionExpire, retentionOption));

        public MarkedDataResult MarkedDataUpdate(Guid markedDataId, Guid[] deviceIds, DateTime timeStart, DateTime timeTag, DateTime timeEnd, string reference, string header, string description, int markedDataType, bool useRetention, DateTime retentionExpire, RetentionOption retentionOption) =>
            Call(service => service.MarkedDataUpdate(markedDataId, deviceIds, timeStart, timeTag, timeEnd, reference, header, description, markedDataType, useRetention, retentionExpire, retentionOption));

        public MarkedDataResult[] MarkedDataDelete(Guid[] markedDataIds) =>
            Call(service => service.MarkedDataDelete(markedDataIds));

        public MarkedData MarkedDataGet(Guid markedDataId) =>
            Call(service => service.MarkedDataGet(markedDataId));

        public MarkedData[] MarkedDataSearch(Guid[] deviceIds, string searchText, string[] users, DateTime createdFromTime, DateTime createdToTime, DateTime markedDataFromTime, DateTime markedDataToTime, DateTime tagTimeFromTime, DateTime tagTimeToTime, DateTime retentionExpireFrom, DateTime retentionExpireTo, int pageIndex, int pageSize, SortOrderOption sortOrder, bool sortAscending) =>
            Call(service => service.MarkedDataSearch(deviceIds, searchText, users, createdFromTime, createdToTime, markedDataFromTime, markedDataToTime, tagTimeFromTime, tagTimeToTime, retentionExpireFrom, retentionExpireTo, pageIndex, pageSize, sortOrder, sortAscending));

        public ClientProfile GetClientProfile(bool withSetting) =>
            Call(service => service.GetClientProfile(withSetting));

        public PresetInfo[] GetPresets(Guid deviceId) =>
            Call(service => service.GetPresets(deviceId));

        public void DeletePreset(Guid id, Guid deviceId) =>
            Call(service => service.DeletePreset(id, deviceId));

        public void UpdatePresetName(Guid id, Guid deviceId, string newName) =>
            Call(service => service.UpdatePresetName(id, deviceId, newName));

        public void UpdatePresetPosition(Guid id, Guid deviceId) =>
            Call(service => service.UpdatePresetPosition(id, deviceId));

        public Guid CreatePreset(Guid deviceId, string name) =>
            Call(service => service.CreatePreset(deviceId, name));

        public void OrderPresets(Guid deviceId, Guid[] ids) =>
            Call(service => service.OrderPresets(deviceId, ids));
    }
}
