namespace VideoOS.Common.CommandApi 
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServerCommandServiceSoap", Namespace="http://videoos.net/2/XProtectCSServerCommand")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VideoOS.WebService.Common.ServerCommandService.DeviceInfo))]
    public interface IServerCommandServiceSoap 
    {
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetVersion", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        int GetVersion();
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetSmartClientVersion", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.SmartClientVersion GetSmartClientVersion();
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/CheckSmartClientVersion", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.SmartClientVersion CheckSmartClientVersion(int major, int minor, string revision);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetServerVersion", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        string GetServerVersion();
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetProductInfo", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.ProductInfo GetProductInfo();
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetSystemLicenseInfo", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.SystemLicenseInfo GetSystemLicenseInfo();
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/IsOnline", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        bool IsOnline();
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/Login", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.LoginInfo Login(System.Guid instanceId, string currentToken);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/Logout", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void Logout(System.Guid instanceId, string currentToken);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetConfiguration", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.ConfigurationInfo GetConfiguration(string token);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetConfigurationRecorders", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.RecorderInfo[] GetConfigurationRecorders(string token, System.Guid[] recorderIds);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetConfigurationHardware", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.HardwareInfo[] GetConfigurationHardware(string token, System.Guid[] hardwareIds);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetDevicesDisabled", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.DeviceDisabledInfo[] GetDevicesDisabled(string token);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetViewGroups", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.ViewGroupInfo[] GetViewGroups(string token);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetViewGroupData", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.ViewGroup GetViewGroupData(string token, System.Guid viewGroupId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/SetViewGroupData", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.SetViewGroupDataResultType SetViewGroupData(string token, System.Guid viewGroupId, VideoOS.WebService.Common.ServerCommandService.ViewGroupData viewGroupdata);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetCustomSettingDataGlobal", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.CustomSetting GetCustomSettingDataGlobal(string token, System.Guid customSettingId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetCustomSettingDataUser", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.CustomSetting GetCustomSettingDataUser(string token, System.Guid customSettingId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/SetCustomSettingDataGlobal", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.SetCustomSettingResultType SetCustomSettingDataGlobal(string token, System.Guid customSettingId, VideoOS.WebService.Common.ServerCommandService.CustomSettingData customSettingData, bool forceOverride);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/SetCustomSettingDataUser", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.SetCustomSettingResultType SetCustomSettingDataUser(string token, System.Guid customSettingId, VideoOS.WebService.Common.ServerCommandService.CustomSettingData customSettingData, bool forceOverride);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/EventTrigger", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void EventTrigger(string token, System.Guid eventId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/EventTriggerWithMetadata", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void EventTriggerWithMetadata(string token, System.Guid eventId, VideoOS.WebService.Common.ServerCommandService.KeyValue[] metadata);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/AlertsGetAroundWithSpan", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.AlertOccurrence[] AlertsGetAroundWithSpan(string token, System.Guid[] alertIds, System.DateTime centerTime, VideoOS.WebService.Common.ServerCommandService.TimeDuration maxTimeBefore, int maxCountBefore, VideoOS.WebService.Common.ServerCommandService.TimeDuration maxTimeAfter, int maxCountAfter);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/MatrixMonitorActivateCamera", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void MatrixMonitorActivateCamera(string token, System.Guid matrixMonitorId, System.Guid deviceId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/QueryChanges", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.Change[] QueryChanges(string token, System.DateTime changesFrom);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/QueryRecorderInfo", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.RecorderInfo QueryRecorderInfo(string token, System.Guid recorderId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/BookmarkGetNewReference", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.BookmarkReference BookmarkGetNewReference(string token, System.Guid deviceId, bool live);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/BookmarkCreate", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.Bookmark BookmarkCreate(string token, System.Guid deviceId, System.DateTime timeBegin, System.DateTime timeTrigged, System.DateTime timeEnd, string reference, string header, string description);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/BookmarkUpdate", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.Bookmark BookmarkUpdate(string token, System.Guid bookmarkId, System.Guid deviceId, System.DateTime timeBegin, System.DateTime timeTrigged, System.DateTime timeEnd, string reference, string header, string description);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/BookmarkDelete", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void BookmarkDelete(string token, System.Guid bookmarkId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/BookmarkGet", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.Bookmark BookmarkGet(string token, System.Guid bookmarkId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/RegisterIntegration", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void RegisterIntegration(string token, string instanceId, System.Guid integrationId, string integrationVersion, string integrationName, string manufacturerName);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/RegisterPluginIntegrations", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void RegisterPluginIntegrations(string token, string instanceId, VideoOS.WebService.Common.ServerCommandService.IntegrationType integrationType, VideoOS.WebService.Common.ServerCommandService.PluginIntegration[] pluginIntegrations);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/MarkedDataSearch", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.MarkedData[] MarkedDataSearch(string token, System.Guid[] deviceIds, string searchText, string[] users, System.DateTime createdFromTime, System.DateTime createdToTime, System.DateTime markedDataFromTime, System.DateTime markedDataToTime, System.DateTime tagTimeFromTime, System.DateTime tagTimeToTime, System.DateTime retentionExpireFrom, System.DateTime retentionExpireTo, int pageIndex, int pageSize, VideoOS.WebService.Common.ServerCommandService.SortOrderOption sortOrder, bool sortAscending);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/MarkedDataGetNewReference", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.MarkedDataReference MarkedDataGetNewReference(string token, System.Guid[] deviceIds, bool live);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/MarkedDataCreate", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.MarkedDataResult MarkedDataCreate(string token, System.Guid markedDataId, System.Guid[] deviceIds, System.DateTime timeStart, System.DateTime timeTag, System.DateTime timeEnd, string reference, string header, string description, int markedDataType, bool useRetention, System.DateTime retentionExpire, VideoOS.WebService.Common.ServerCommandService.RetentionOption retentionOption);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/MarkedDataUpdate", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.MarkedDataResult MarkedDataUpdate(string token, System.Guid markedDataId, System.Guid[] deviceIds, System.DateTime timeStart, System.DateTime timeTag, System.DateTime timeEnd, string reference, string header, string description, int markedDataType, bool useRetention, System.DateTime retentionExpire, VideoOS.WebService.Common.ServerCommandService.RetentionOption retentionOption);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/MarkedDataDelete", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.MarkedDataResult[] MarkedDataDelete(string token, System.Guid[] markedDataIds);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/MarkedDataGet", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.MarkedData MarkedDataGet(string token, System.Guid markedDataId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/QuerySystemMonitorStateSourcesByTypes", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.SystemMonitorStateSource[] QuerySystemMonitorStateSourcesByTypes(string[] types);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/QuerySystemMonitorStateSourcesByIds", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.SystemMonitorStateSource[] QuerySystemMonitorStateSourcesByIds(string[] ids);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/BookmarkSearchTime", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.Bookmark[] BookmarkSearchTime(string token, System.DateTime time, VideoOS.WebService.Common.ServerCommandService.TimeDuration timeLimit, int countLimit, VideoOS.WebService.Common.ServerCommandService.MediaDeviceType[] deviceTypes, System.Guid[] optDeviceIds, string[] optUsers, string optSearchStr);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/BookmarkSearchFromBookmark", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.Bookmark[] BookmarkSearchFromBookmark(string token, System.Guid fromBookmarkId, VideoOS.WebService.Common.ServerCommandService.TimeDuration timeLimit, int countLimit, VideoOS.WebService.Common.ServerCommandService.MediaDeviceType[] deviceTypes, System.Guid[] optDeviceIds, string[] optUsers, string optSearchStr);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetClientProfile", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.ClientProfile GetClientProfile(string token, bool withSetting);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetVmoServicesList", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        System.Collections.DictionaryEntry[] GetVmoServicesList();
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetUserInfo", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.UserInfo GetUserInfo(string token);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/GetPresets", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        VideoOS.WebService.Common.ServerCommandService.PresetInfo[] GetPresets(string token, System.Guid deviceId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/DeletePreset", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void DeletePreset(string token, System.Guid id, System.Guid deviceId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/UpdatePresetName", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void UpdatePresetName(string token, System.Guid id, System.Guid deviceId, string newName);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/UpdatePresetPosition", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void UpdatePresetPosition(string token, System.Guid id, System.Guid deviceId);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/CreatePreset", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        System.Guid CreatePreset(string token, System.Guid deviceId, string name);
        
        [System.Web.Services.WebMethodAttribute()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://videoos.net/2/XProtectCSServerCommand/OrderPreset", RequestNamespace="http://videoos.net/2/XProtectCSServerCommand", ResponseNamespace="http://videoos.net/2/XProtectCSServerCommand", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        void OrderPresets(string token, System.Guid deviceId, System.Guid[] ids);
    }
}
