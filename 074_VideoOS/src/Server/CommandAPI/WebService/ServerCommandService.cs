namespace VideoOS.Server.CommandAPI.WebService
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Globalization;
    using System.Web.Services;
    using VideoOS.Server.Webservice.Shared;
    using VideoOS.WebService.Common;
    using VideoOS.WebService.Common.ServerCommandService;

    /// <summary>
    /// Web service to provide the Supported SDK commands to the IS
    /// </summary>
    [WebService(Namespace = "http://videoos.net/2/XProtectCSServerCommand")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class ServerCommandService : System.Web.Services.WebService, VideoOS.Common.CommandApi.IServerCommandServiceSoap
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServerCommandService"/> class.
        /// </summary>
        public ServerCommandService()
        {
        }

        /// <summary>
        /// Gets the version of the Command service
        /// </summary>
        /// <returns>The version</returns>
        public int GetVersion()
        {
            // Every operation goes through CallWithRetryExceptionHandling, which opens and
            // disposes its own connections on each request. The class keeps no fields, so the
            // per-request instances the web service host creates share nothing with each other.
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetVersion();
                });
        }

        /// <summary>
        /// Gets the version of the Management server
        /// </summary>
        /// <returns>Version information</returns>
        public string GetServerVersion()
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetServerVersion();
                });
        }

        /// <summary>
        /// Gets the productinformation
        /// </summary>
        /// <returns>The Product information</returns>
        public ProductInfo GetProductInfo()
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetProductInfo();
                });
        }

        /// <summary>
        /// Gets the system license information
        /// </summary>
        /// <returns>The license information</returns>
        public SystemLicenseInfo GetSystemLicenseInfo()
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetSystemLicenseInfo();
                });
        }

        /// <summary>
        /// Gets the version of the Smart Client
        /// </summary>
        /// <returns>Version information</returns>
        public SmartClientVersion GetSmartClientVersion()
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetSmartClientVersion();
                });
        }

        /// <summary>
        /// Checks if a smart client version is current or up-to-date
        /// </summary>
        /// <param name="major">The major component of the version</param>
        /// <param name="minor">The minor component of the version</param>
        /// <param name="revision">The revision component of the version</param>
        /// <returns>Version information</returns>
        public SmartClientVersion CheckSmartClientVersion(int major, int minor, string revision)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // major, minor and revision are forwarded as received. The revision stays a
                    // string and is neither parsed nor range-checked here.
                    return client.CheckSmartClientVersion(major, minor, revision);
                });
        }

        /// <summary>
        /// Checks if the management server is online
        /// </summary>
        /// <returns>True if the management server is online</returns>
        public bool IsOnline()
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.IsOnline();
                });
        }

        /// <summary>
        /// Creates a login on behalf of an authorized service
        /// </summary>
        /// <param name="instanceId">A custom instance guid</param>
        /// <param name="currentToken">The current token if any</param>
        /// <returns>Login information</returns>
        public LoginInfo Login(Guid instanceId, string currentToken)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // instanceId and currentToken are passed on unchanged, and nothing from the
                    // login is stored in this class.
                    return client.Login(instanceId, currentToken);
                });
        }

        /// <summary>
        /// Informs that a login is no longer needed
        /// </summary>
        /// <param name="instanceId">A custom instance guid</param>
        /// <param name="currentToken">The current token if any</param>
        public void Logout(Guid instanceId, string currentToken)
        {
            //NOT IMPLEMENTED
        }

        /// <summary>
        /// Gets information about what the token has rights to
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <returns>User information with what the token has rights to</returns>
        public UserInfo GetUserInfo(string token)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The token is forwarded exactly as the caller supplied it.
                    return client.GetUserInfo(token);
                });
        }

        /// <summary>
        /// Gets an overview of the full system configuration
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <returns>System configuration information</returns>
        public ConfigurationInfo GetConfiguration(string token)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetConfiguration();
                });
        }


        /// <summary>
        /// Gets detailed configuration about selected recorders
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="recorderIds">The recorders to get configuration for</param>
        /// <returns>Detailed configuration information about selected recorders</returns>
        public RecorderInfo[] GetConfigurationRecorders(string token, Guid[] recorderIds)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetConfigurationRecorders(recorderIds);
                });
        }

        /// <summary>
        /// Gets detailed configuration about selected hardwares
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="hardwareIds">The hardwares to get configuration for</param>
        /// <returns>Detailed configuration information about selected hardwares</returns>
        public HardwareInfo[] GetConfigurationHardware(string token, Guid[] hardwareIds)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetConfigurationHardware(hardwareIds);
                });
        }

        /// <summary>
        /// Gets all disabled devices.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <returns>Disabled devices information</returns>
        public DeviceDisabledInfo[] GetDevicesDisabled(string token)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetDevicesDisabled();
                });
        }

        /// <summary>
        /// Returns a struct containing the full list of VMS Service URLs
        /// </summary>
        public DictionaryEntry[] GetVmoServicesList()
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The entries are returned exactly as the command service sends them, with no
                    // filtering or reordering here.
                    return client.GetVmoServicesList();
                });
        }

        /// <summary>
        /// Gets the view groups
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <returns>Array of ViewGroupInfo objects</returns>
        public ViewGroupInfo[] GetViewGroups(string token)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetViewGroups();
                });
        }

        /// <summary>
        /// Gets the view group configuration
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="viewGroupId">The View Group ID.</param>
        /// <returns>The View Group Configuration.</returns>
        public ViewGroup GetViewGroupData(string token, Guid viewGroupId)
        {
            // Conversion runs on the value returned by the helper, after the proxy has already
            // been disposed. It runs only when the call succeeded; if the call throws, no
            // conversion takes place.
            return ConvertInternalProxyClasses.ConvertToViewGroup(CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetViewGroupData(viewGroupId);
                }));
        }

        /// <summary>
        /// Sets view group configuration
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="viewGroupId">The View Group ID.</param>
        /// <param name="viewGroupdata">The View group data</param>
        /// <returns>The result of setting view group data. OK, NOK or ViewGroupRemoved</returns>
        public SetViewGroupDataResultType SetViewGroupData(string token, Guid viewGroupId, ViewGroupData viewGroupdata)
        {
            // The input is converted before the helper runs. A conversion failure therefore
            // surfaces before any port lookup or connection, and the delegate captures the
            // converted object once.
            VideoOS.WebService.Common.ServerCommandService.ViewGroupInternalData viewGroupDataInternal = ConvertInternalProxyClasses.ConvertToViewGroupInternalData(viewGroupdata);

            // The delegate captures the already converted data and viewGroupId. The call itself is
            // made once, with no conversion inside it.
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.SetViewGroupData(viewGroupId, viewGroupDataInternal);
                });
        }

        /// <summary>
        /// Retrieve a global CustomSetting.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="customSettingId">The ID of the CustomSettings</param>
        /// <returns>The CustomSettings</returns>
        public CustomSetting GetCustomSettingDataGlobal(string token, Guid customSettingId)
        {
            // The result is converted after the helper returns and the proxy is disposed. An
            // exception from the call skips the conversion.
            return ConvertInternalProxyClasses.ConvertToCustomSetting(CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetCustomSettingDataGlobal(customSettingId);
                }));
        }

        /// <summary>
        /// Gets a user CustomSetting.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="customSettingId">The ID of the CustomSetting.</param>
        /// <returns>The CustomSettings.</returns>
        public CustomSetting GetCustomSettingDataUser(string token, Guid customSettingId)
        {
            // Same order as the global variant: fetch through the helper, then convert outside the
            // proxy's lifetime.
            return ConvertInternalProxyClasses.ConvertToCustomSetting(CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.GetCustomSettingDataUser(customSettingId);
                }));
        }

        /// <summary>
        /// Sets a global CustomSetting. Every user gets retrieves the same version of this setting.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="customSettingId">The CustomSetting ID.</param>
        /// <param name="customSettingData">The CustomSettingData.</param>
        /// <param name="forceOverride">if set to <c>true</c> we override existing values.</param>
        /// <returns>The result of setting custom setting data</returns>
        public SetCustomSettingResultType SetCustomSettingDataGlobal(string token, Guid customSettingId, CustomSettingData customSettingData, bool forceOverride)
        {
            // The conversion happens before any network work, so bad input fails without
            // contacting the server.
            VideoOS.WebService.Common.ServerCommandService.CustomSettingInternalData customSettingInternalData = ConvertInternalProxyClasses.ConvertToCustomSettingInternalData(customSettingData);

            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // forwardOverride is not checked here; the flag is passed through exactly as
                    // received.
                    return client.SetCustomSettingDataGlobal(customSettingId, customSettingInternalData, forceOverride);
                });
        }

        /// <summary>
        /// Sets a user CustomSetting.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="customSettingId">The CustomSetting ID.</param>
        /// <param name="customSettingData">The CustomSettingData.</param>
        /// <param name="forceOverride">If set to <c>true</c> we override existing values.</param>
        /// <returns>The result of setting custom setting per user.</returns>
        public SetCustomSettingResultType SetCustomSettingDataUser(string token, Guid customSettingId, CustomSettingData customSettingData, bool forceOverride)
        {
            // The conversion is done up front, as in the global variant, and the delegate reuses
            // that single converted object.
            VideoOS.WebService.Common.ServerCommandService.CustomSettingInternalData customSettingInternalData = ConvertInternalProxyClasses.ConvertToCustomSettingInternalData(customSettingData);

            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The setting id, converted data and override flag are forwarded unchanged.
                    return client.SetCustomSettingDataUser(customSettingId, customSettingInternalData, forceOverride);
                });
        }

        /// <summary>
        /// Tells the XProtect VMS that a specific event is activated by the integration.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="eventId">The triggered event ID</param>
        public void EventTrigger(string token, Guid eventId)
        {
            CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // No value comes back to the caller: the call either completes or throws, and
                    // the exception reaches the caller.
                    client.EventTrigger(eventId);
                });

        }

        /// <summary>
        /// Tells the XProtect VMS that a specific event is activated by the integration, with metadata.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="eventId">The triggered event ID</param>
        /// <param name="metadata">An array of 0 or more(key, value) pairs.</param>
        public void EventTriggerWithMetadata(string token, Guid eventId, VideoOS.WebService.Common.ServerCommandService.KeyValue[] metadata)
        {
            CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // metadata is passed on as received, so an empty array or a null reaches the
                    // command service unchanged.
                    client.EventTriggerWithMetadata(eventId, metadata);
                });

        }

        /// <summary>
        /// AlertsGetAround
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="alertIds">The alert IDs.</param>
        /// <param name="centerTime">The center time.</param>
        /// <param name="maxTimeBefore">The max time before.</param>
        /// <param name="maxCountBefore">The max count before.</param>
        /// <param name="maxTimeAfter">The max time after.</param>
        /// <param name="maxCountAfter">The max count after.</param>
        /// <returns>ListOfAlertInfo</returns>
        public VideoOS.WebService.Common.ServerCommandService.AlertOccurrence[] AlertsGetAroundWithSpan(string token, Guid[] alertIds, DateTime centerTime, TimeDuration maxTimeBefore, int maxCountBefore, TimeDuration maxTimeAfter, int maxCountAfter)
        {
            //NOT IMPLEMENTED
            return new VideoOS.WebService.Common.ServerCommandService.AlertOccurrence[0];
        }

        /// <summary>
        /// Activates a single camera in a matrix on a remote computer
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="matrixMonitorId">The matrix monitor ID</param>
        /// <param name="deviceId">The camera to display</param>
        public void MatrixMonitorActivateCamera(string token, Guid matrixMonitorId, Guid deviceId)
        {
            CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // Both ids are forwarded without any lookup or validation in this method.
                    client.MatrixMonitorActivateCamera(matrixMonitorId, deviceId);
                });

        }

        /// <summary>
        /// Query the changes in the surveillance system after the specified date.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="changesFrom">The date which specifies the changes from.</param>
        /// <returns>List of changes.</returns>
        public Change[] QueryChanges(string token, DateTime changesFrom)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // changesFrom is forwarded without any time-zone or kind conversion.
                    return client.QueryChanges(changesFrom);
                });
        }

        /// <summary>
        /// Gets status of specific recorder
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="recorderId">The recorder identifier.</param>
        /// <returns>Configuration information about a recorder</returns>
        public RecorderInfo QueryRecorderInfo(string token, Guid recorderId)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // A single recorder id goes out per call, and each call performs its own port
                    // lookup and opens its own proxy.
                    return client.QueryRecorderInfo(recorderId);
                });
        }

        /// <summary>
        /// Gets a bookmark reference
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="deviceId">The device id</param>
        /// <param name="live">True if in live mode</param>
        /// <returns>BookmarkReference</returns>
        public BookmarkReference BookmarkGetNewReference(string token, System.Guid deviceId, bool live)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // deviceId and the live flag are forwarded unchanged. The reference is created
                    // by the command service, not here.
                    return client.BookmarkGetNewReference(deviceId, live);
                });
        }

        /// <summary>
        /// Bookmarks the create.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="deviceId">The device id.</param>
        /// <param name="timeBegin">The time begin.</param>
        /// <param name="timeTrigged">The time trigged.</param>
        /// <param name="timeEnd">The time end.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="header">The header.</param>
        /// <param name="description">The description.</param>
        public Bookmark BookmarkCreate(string token, Guid deviceId, DateTime timeBegin, DateTime timeTrigged, DateTime timeEnd, string reference, string header, string description)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The three times are forwarded as given. This method does not check that
                    // timeBegin, timeTrigged and timeEnd are in ascending order.
                    return client.BookmarkCreate(deviceId, timeBegin, timeTrigged, timeEnd, reference, header, description);
                });
        }

        /// <summary>
        /// Bookmarks the update.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="bookmarkId">The bookmark id.</param>
        /// <param name="deviceId">The device id.</param>
        /// <param name="timeBegin">The time begin.</param>
        /// <param name="timeTrigged">The time trigged.</param>
        /// <param name="timeEnd">The time end.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="header">The header.</param>
        /// <param name="description">The description.</param>
        public Bookmark BookmarkUpdate(string token, Guid bookmarkId, Guid deviceId, DateTime timeBegin, DateTime timeTrigged, DateTime timeEnd, string reference, string header, string description)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // bookmarkId and deviceId are both forwarded, and no check is made here that
                    // the bookmark belongs to that device.
                    return client.BookmarkUpdate(bookmarkId, deviceId, timeBegin, timeTrigged, timeEnd, reference, header, description);
                });
        }

        /// <summary>
        /// Deletes the bookmark.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="bookmarkId">The bookmark id.</param>
        public void BookmarkDelete(string token, Guid bookmarkId)
        {
            CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The delete is sent once; nothing here checks beforehand that the bookmark
                    // exists.
                    client.BookmarkDelete(bookmarkId);
                });

        }

        /// <summary>
        /// Gets the bookmark.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="bookmarkId">The bookmark id.</param>
        /// <returns>Bookmark</returns>
        public Bookmark BookmarkGet(string token, Guid bookmarkId)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.BookmarkGet(bookmarkId);
                });
        }

        /// <summary>
        /// Searches for bookmarks - to be used in iterating complete bookmark lists
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="time">The start time stamp.</param>
        /// <param name="timeLimit">Time offset from the startTime</param>
        /// <param name="countLimit">Count limit</param>
        /// <param name="deviceTypes">Device types to search</param>
        /// <param name="optDeviceIds">Device ids to search</param>
        /// <param name="optUsers">User logins to search</param>
        /// <param name="optSearchStr">The opt search STR.</param>
        /// <returns>List of bookmark identifiers</returns>
        public Bookmark[] BookmarkSearchTime(string token, DateTime time, TimeDuration timeLimit, Int32 countLimit, MediaDeviceType[] deviceTypes, Guid[] optDeviceIds, string[] optUsers, string optSearchStr)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The optional filters optDeviceIds, optUsers and optSearchStr are forwarded
                    // as received, null included. No defaults are substituted here. countLimit and
                    // timeLimit also pass through without range checks.
                    return client.BookmarkSearchTime(time, timeLimit, countLimit, deviceTypes, optDeviceIds, optUsers, optSearchStr);
                });
        }

        /// <summary>
        /// Searches for bookmarks - to be used in iterating complete bookmark lists
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="fromBookmarkId">The bookmark to find other bookmarks from.</param>
        /// <param name="timeLimit">Time offset from the startTime</param>
        /// <param name="countLimit">Count limit</param>
        /// <param name="deviceTypes">Device types to search</param>
        /// <param name="optDeviceIds">Device ids to search</param>
        /// <param name="optUsers">User logins to search</param>
        /// <param name="optSearchStr">The opt search STR.</param>
        /// <returns>List of bookmark identifiers</returns>
        public Bookmark[] BookmarkSearchFromBookmark(string token, Guid fromBookmarkId, TimeDuration timeLimit, Int32 countLimit, MediaDeviceType[] deviceTypes, Guid[] optDeviceIds, string[] optUsers, string optSearchStr)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The search starts from fromBookmarkId. The remaining filters are forwarded
                    // with the same handling as in BookmarkSearchTime.
                    return client.BookmarkSearchFromBookmark(fromBookmarkId, timeLimit, countLimit, deviceTypes, optDeviceIds, optUsers, optSearchStr);
                });
        }

        /// <summary>
        /// Register integration.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="instanceId">Integration instance identifier.</param>
        /// <param name="integrationId">Integration identifier.</param>
        /// <param name="integrationVersion">Integration version.</param>
        /// <param name="integrationName">Integration name.</param>
        /// <param name="manufacturerName">Manufacturer name.</param>
        public void RegisterIntegration(string token, string instanceId, Guid integrationId, string integrationVersion, string integrationName, string manufacturerName)
        {
            CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // All five registration values are passed on unchanged, and nothing is cached
                    // here.
                    client.RegisterIntegration(instanceId, integrationId, integrationVersion, integrationName, manufacturerName);
                });
        }

        /// <summary>
        /// Registers items of plugin types 
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="instanceId">The unique instance ID of the integration (for systems with federated systems)</param>
        /// <param name="integrationType">Integration type </param>
        /// <param name="pluginIntegrations">List of PluginIntegration structs. Use empty fields if not applicable </param>
        public void RegisterPluginIntegrations(string token, string instanceId, IntegrationType integrationType, VideoOS.WebService.Common.ServerCommandService.PluginIntegration[] pluginIntegrations)
        {
            CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The array is forwarded as a whole, so every entry is sent in a single
                    // request.
                    client.RegisterPluginIntegrations(instanceId, integrationType, pluginIntegrations);
                });
        }

        /// <summary>
        /// Queries SystemMonitorSources by Ids
        /// </summary>
        /// <returns>List of found System Monitor sources</returns>
        public VideoOS.WebService.Common.ServerCommandService.SystemMonitorStateSource[] QuerySystemMonitorStateSourcesByIds(string[] ids)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // ids are passed on as given, with duplicates, empty arrays and null all
                    // unchanged.
                    return client.QuerySystemMonitorStateSourcesByIds(ids);
                });
        }

        /// <summary>
        /// Query SystemMonitorSources by Types
        /// </summary>
        /// <returns>List of found System Monitor sources</returns>
        public VideoOS.WebService.Common.ServerCommandService.SystemMonitorStateSource[] QuerySystemMonitorStateSourcesByTypes(string[] types)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // types are forwarded without any filtering or validation in this method.
                    return client.QuerySystemMonitorStateSourcesByTypes(types);
                });
        }

        /// <summary>
        /// Gets a MarkedData reference
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="deviceIds">The device ids</param>
        /// <param name="live">True if in live mode</param>
        /// <returns>MarkedDataReference</returns>
        public MarkedDataReference MarkedDataGetNewReference(string token, System.Guid[] deviceIds, bool live)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // All device ids share one reference request. The array is not copied or
                    // checked here.
                    return client.MarkedDataGetNewReference(deviceIds, live);
                });
        }

        /// <summary>
        /// Creates a new MarkedData.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="markedDataId">The MarkedData id.</param>
        /// <param name="deviceIds">The device ids.</param>
        /// <param name="timeStart">The time start.</param>
        /// <param name="timeTag">The time tag.</param>
        /// <param name="timeEnd">The time end.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="header">The header.</param>
        /// <param name="description">The description.</param>
        /// <param name="markedDataType">Type of markedData.</param>
        /// <param name="useRetention">Whether retention shall be used.</param>
        /// <param name="retentionExpire">When retention shall expire.</param>
        /// <param name="retentionOption"></param>
        public MarkedDataResult MarkedDataCreate(string token, Guid markedDataId, Guid[] deviceIds, DateTime timeStart, DateTime timeTag, DateTime timeEnd, 
                                                 string reference, string header, string description, int markedDataType, bool useRetention, DateTime retentionExpire, RetentionOption retentionOption)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // markedDataId comes from the caller rather than being generated here.
                    // retentionExpire and retentionOption are forwarded even when useRetention is
                    // false.
                    return client.MarkedDataCreate(markedDataId, deviceIds, timeStart, timeTag, timeEnd, reference, header, description, markedDataType, useRetention, retentionExpire, retentionOption);
                });
        }

        /// <summary>
        /// Updates an existing MarkedData.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="markedDataId">The MarkedData id.</param>
        /// <param name="deviceIds">The device ids.</param>
        /// <param name="timeStart">The time start.</param>
        /// <param name="timeTag">The time tag.</param>
        /// <param name="timeEnd">The time end.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="header">The header.</param>
        /// <param name="description">The description.</param>
        /// <param name="markedDataType">Type of markedData.</param>
        /// <param name="useRetention">Whether retention shall be used.</param>
        /// <param name="retentionExpire">When retention shall expire.</param>
        /// <param name="retentionOption"></param>
        public MarkedDataResult MarkedDataUpdate(string token, Guid markedDataId, Guid[] deviceIds, DateTime timeStart, DateTime timeTag, DateTime timeEnd, 
                                                 string reference, string header, string description, int markedDataType, bool useRetention, DateTime retentionExpire, RetentionOption retentionOption)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The update is sent with the same argument order as MarkedDataCreate, minus
                    // the token.
                    return client.MarkedDataUpdate(markedDataId, deviceIds, timeStart, timeTag, timeEnd, reference, header, description, markedDataType, useRetention, retentionExpire, retentionOption);
                });
        }

        /// <summary>
        /// Attempts to delete an existing markedData.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="markedDataIds">The MarkedData ids.</param>
        public MarkedDataResult[] MarkedDataDelete(string token, Guid[] markedDataIds)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // All ids are sent in a single call, so if the call throws, none of the
                    // results are returned.
                    return client.MarkedDataDelete(markedDataIds);
                });
        }

        /// <summary>
        /// Gets the markedData.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="markedDataId">The markedData ids.</param>
        /// <returns>MarkedData</returns>
        public MarkedData MarkedDataGet(string token, Guid markedDataId)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    return client.MarkedDataGet(markedDataId);
                });
        }

        /// <summary>
        /// Serchs for markedData.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="deviceIds">The device ids to search in.</param>
        /// <param name="searchText">The Text to search for.</param>
        /// <param name="users">The users that the markedData is created for.</param>
        /// <param name="createdFromTime">An optional filter by markedData created from time.</param>
        /// <param name="createdToTime">An optional filter by markedData created to time.</param>
        /// <param name="markedDataFromTime">An optional filter by markedData start time.</param>
        /// <param name="markedDataToTime">An optional filter by markedData end time.</param>
        /// <param name="tagTimeFromTime">An optional filter by markedData tag time from time.</param>
        /// <param name="tagTimeToTime">An optional filter by markedData tag time to time.</param>
        /// <param name="retentionExpireFrom">An optional filter by retention expire time from time.</param>
        /// <param name="retentionExpireTo">An optional filter by retention expire time to time.</param>
        /// <param name="pageIndex">The page index.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <param name="sortAscending">Whether the result should be sorted ascending or descending.</param>
        public MarkedData[] MarkedDataSearch(string token, Guid[] deviceIds, string searchText, string[] users,
                                             DateTime createdFromTime, DateTime createdToTime, 
                                             DateTime markedDataFromTime, DateTime markedDataToTime,
                                             DateTime tagTimeFromTime, DateTime tagTimeToTime,
                                             DateTime retentionExpireFrom, DateTime retentionExpireTo,
                                             int pageIndex, int pageSize, SortOrderOption sortOrder, bool sortAscending)
        {

            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // pageIndex and pageSize are forwarded unchecked, so zero or negative values
                    // reach the command service as given. The argument order here must match the
                    // proxy's parameter order, because several neighbouring DateTime arguments
                    // would still compile if swapped.
                    return client.MarkedDataSearch(deviceIds, searchText, users, createdFromTime, createdToTime, markedDataFromTime, markedDataToTime, tagTimeFromTime, tagTimeToTime, retentionExpireFrom, retentionExpireTo, pageIndex, pageSize, sortOrder, sortAscending);
                });
        }

        /// <summary>
        /// Gets the client profile.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="withSetting">if set to <c>true</c> with setting.</param>
        /// <returns>ClientProfile</returns>
        public ClientProfile GetClientProfile(string token, bool withSetting)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // withSetting is passed on unchanged.
                    return client.GetClientProfile(withSetting);
                });
        }

        /// <summary>
        /// Gets presets for a device.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="deviceId">The device id.</param>
        /// <returns>Presets</returns>
        public PresetInfo[] GetPresets(string token, Guid deviceId)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The device id is forwarded without checking that the device supports
                    // presets.
                    return client.GetPresets(deviceId);
                });
        }

        /// <summary>
        /// Deletes a preset.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="id">The preset id.</param>
        /// <param name="deviceId">The device id.</param>
        public void DeletePreset(string token, Guid id, Guid deviceId)
        {
            CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The preset id and device id are forwarded together, in that order.
                    client.DeletePreset(id, deviceId);
                });
        }

        /// <summary>
        /// Updates the name of the preset.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="id">The preset id.</param>
        /// <param name="deviceId">The device id.</param>
        /// <param name="newName">The new name.</param>
        public void UpdatePresetName(string token, Guid id, Guid deviceId, string newName)
        {
            CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // newName is forwarded as given, including an empty string or null.
                    client.UpdatePresetName(id, deviceId, newName);
                });
        }

        /// <summary>
        /// Updates the position of the preset.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="id">The preset id.</param>
        /// <param name="deviceId">The device id.</param>
        public void UpdatePresetPosition(string token, Guid id, Guid deviceId)
        {
            CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // Only the ids are sent. No position values are supplied from this method.
                    client.UpdatePresetPosition(id, deviceId);
                });
        }

        /// <summary>
        /// Creates the preset.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="deviceId">The device id.</param>
        /// <param name="name">The name.</param>
        public Guid CreatePreset(string token, Guid deviceId, string name)
        {
            return CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // The new preset's Guid comes back from the command service; no id is
                    // generated here.
                    return client.CreatePreset(deviceId, name);
                });
        }

        /// <summary>
        /// Orders the presets.
        /// </summary>
        /// <param name="token">Token that is a result of a call to Login</param>
        /// <param name="deviceId">The device id.</param>
        /// <param name="ids">The ids.</param>
        public void OrderPresets(string token, Guid deviceId, Guid[] ids)
        {
            CallWithRetryExceptionHandling(
                delegate (IServerCommandServiceProxy client)
                {
                    // ids are forwarded in the order given, including any duplicates or an empty
                    // array.
                    client.OrderPresets(deviceId, ids);
                });
        }

        /// <summary>
        /// Looks up the management server port and calls the method on a local command service proxy.
        /// </summary>
        /// <returns>Result from the call</returns>
        private static TResult CallWithRetryExceptionHandling<TResult>(Func<IServerCommandServiceProxy, TResult> call)
        {
            int port = 80;
            // The ServerPort app setting must exist and hold a plain integer. It is parsed with
            // the invariant culture, so the machine's regional settings do not change how it is
            // read. If the key is missing, Int32.Parse throws ArgumentNullException. A non-numeric
            // value throws FormatException, and a value outside the Int32 range throws
            // OverflowException. All three happen before any connection is opened, and they reach
            // the caller unchanged.
            using (ServerWebServiceManager portManager = new ServerWebServiceManager(
                new SoapWebServiceManagerExceptionHandler(),
                Int32.Parse(ConfigurationManager.AppSettings.Get("ServerPort"), CultureInfo.InvariantCulture)))
            {
                // Only this port lookup goes through CallWithRetry. The manager is disposed at the
                // end of this block, before the command proxy is created, so the two connections
                // are never held at the same time. If CallWithRetry throws, the exception leaves
                // this method and no command is sent.
                port = portManager.CallWithRetry(
                    delegate (ServerWebServiceClient client)
                    {
                        return client.GetVmoServerPort();
                    });
            }

            // The proxy always targets localhost on the port reported by the server, so the
            // command service must run on the same machine as this web service. The port is looked
            // up again on every request. A changed port is therefore picked up without a restart,
            // at the cost of an extra round trip and a new proxy per call.
            using (IServerCommandServiceProxy serverCommandService = ServerCommandServiceProxy.CreateNew("localhost", port, new SoapWebServiceManagerExceptionHandler2()))
            {
                // Default message headers are set before the call so the request carries them.
                // Moving this after the call would send the command without those headers.
                CommunicationHelper.ConfigureDefaultMessageHeaders(serverCommandService);
                // The delegate is invoked exactly once in this method, and any exception it throws
                // passes straight through after the using block disposes the proxy. The result is
                // handed back only after the proxy is disposed, so it must not need an open proxy
                // to be read.
                return call(serverCommandService);
            }
        }

        /// <summary>
        /// This is the counterpart for commands that return nothing. An anonymous delegate with no
        /// return value can only bind to Action, so the void wrappers land here and value-returning
        /// wrappers use the generic overload. Both overloads repeat the same lookup and proxy
        /// steps, so a change to one must be made in the other as well.
        /// </summary>
        private static void CallWithRetryExceptionHandling(Action<IServerCommandServiceProxy> call)
        {
            int port = 80;
            // ServerPort is parsed the same way as in the generic overload and fails in the same
            // ways before any connection is made.
            using (ServerWebServiceManager portManager = new ServerWebServiceManager(
                new SoapWebServiceManagerExceptionHandler(),
                Int32.Parse(ConfigurationManager.AppSettings.Get("ServerPort"), CultureInfo.InvariantCulture)))
            {
                // As in the generic overload, only the port lookup is retried. The manager is
                // released before the command proxy is opened.
                port = portManager.CallWithRetry(
                    delegate (ServerWebServiceClient client)
                    {
                        return client.GetVmoServerPort();
                    });
            }

            // The target is the same localhost endpoint as in the generic overload. The proxy is
            // disposed when the block exits, whether or not the call throws.
            using (IServerCommandServiceProxy serverCommandService = ServerCommandServiceProxy.CreateNew("localhost", port, new SoapWebServiceManagerExceptionHandler2()))
            {
                // Headers must be configured before the call below, or the command goes out
                // without them.
                CommunicationHelper.ConfigureDefaultMessageHeaders(serverCommandService);
                call(serverCommandService);
            }
        }
    }
}
