/*
 * Hardware-level driver that ties together a Management Server login, an authorization-server
 * token cache and one VpsStream shared by its camera and metadata devices. SetupNewDriver builds
 * the hardware definition once, filling in generated and fixed settings. Start logs in, hooks
 * token refresh, starts the token cache and hands the login and the cache to the VpsStream before
 * the base class starts the devices. Stop undoes this after the base class has stopped. Hardware
 * setting changes are routed to the VpsStream by name, and the generated MAC setting is also
 * returned as hardware information.
 */
using System;
using System.IO;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Platform.SDK;
using VideoOS.Platform.SDK.UnifiedSDK;
using System.Collections.Generic;
using VideoOS.Common.Integration;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Runtime.CompilerServices;
using VideoOS.Platform.Proxy;
using VideoOS.Platform.Licensing;
using VideoOS.IdentityServer.Common.Handlers;
using VideoOS.Vps.VpsCommon;
using VideoOS.Platform.Data;
using VideoOS.Platform.Proxy.ConfigApi;
using System.Xml.XPath;
using VideoOS.Common.Integration.Definition;
using VideoOS.Common.Integration.Drivers;
using System.Net.Sockets;
using VideoOS.Platform.Data.ConfigurationItems;

namespace VideoOS.IO.Drivers
{
    /// <summary>
    /// Main class for the VPS Driver.
    /// </summary>
    public class VpsHardwareDriver : VideoOS.Common.Integration.HardwareDriverBase
    {
        /// <summary>
        /// Hardware driver id
        /// </summary>
        internal const int DriverIdNumber = 20002;
        /// <summary>
        /// A single stream object shared by every device of this hardware. Devices write their id,
        /// name and data pipes into it, and the driver feeds it credentials and settings.
        /// </summary>
        internal VpsStream Stream { get; } = new VpsStream();

        /// <summary>
        /// Static, so MAC generation is serialized across all driver instances in the process, not
        /// just within one.
        /// </summary>
        private static object access = new object();
        /// <summary>
        /// Set by Start and cleared by Stop. TokenChangedEvent reads it, so the handler is unhooked
        /// before the field is nulled.
        /// </summary>
        private UserContext userContext;

        /// <summary>
        /// Both are created in Start and released in Stop, cache first and handler second.
        /// </summary>
        private IdentityServerTokenHandler authorizationServerTokenHandler;
        private TokenCache authorizationServerTokenCache;

        /// <summary>
        /// Constructor for VpsHardwareDriver
        /// </summary>
        public VpsHardwareDriver()
        {
        }

        /// <summary>
        /// Generate Mac address for Hardware device
        /// </summary>
        private static string GenerateMacAddress()
        {
            // Sleeping 20 ms while holding the lock means two calls in a row read times at least
            // two 10 ms units apart, so they give different values within one day.
            lock (access)
            {
                // A new Mac address is returned, which is currently
                // "565053", concatenated with 6 digits hexadecimal representing
                // the 10 ms part of the computer time
                Thread.Sleep(20);
                string companyCode = "565053";
                // Ticks are 100 ns, so dividing by 100000 counts 10 ms units since UTC midnight.
                // At 12:00:00 that is 432000000000 / 100000 = 4320000, formatted as 41EB00; the
                // largest value, 8639999, still fits in six hex digits.
                long tms = (DateTime.UtcNow.TimeOfDay.Ticks / 100000);
                return String.Format(CultureInfo.InvariantCulture, "{0}{1:X6}", companyCode, tms);

            }
        }

        private void TokenChangedEvent(object sender, EventArgs e)
        {
            // Forwards the refreshed token of the first login setting to the VpsStream.
            Stream.VpsTokenChanged(userContext.LoginSettings[0].Token);
        }

        /// <summary>
        /// Setup a new driver
        /// </summary>
        /// <param name="activationDefinitionXml"></param>
        /// <param name="uri"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="driverProxyName"></param>
        /// <param name="customDriverData"></param>
        /// <param name="initialDriverSettings"></param>
        public override void SetupNewDriver(
            string activationDefinitionXml,
            Uri uri,
            string userName,
            string password,
            string driverProxyName,
            string customDriverData,
            string initialDriverSettings)
        {
            try
            {
                // The base call runs first; the definitions below are then built from the
                // activation XML and the driver's own definition file.
                base.SetupNewDriver(activationDefinitionXml, uri, userName, password, driverProxyName, customDriverData, initialDriverSettings);

                var requestDefinition = MainDefinition.LoadXml(activationDefinitionXml);

                string pluginDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The definition file is looked up in the folder of this assembly, so it must be
                // deployed alongside it.
                MainDefinition driverDefinition = MainDefinition.LoadFromFile(Path.Combine(pluginDir, "VideoOS.IO.Drivers.VpsDriver.xml"));

                // Copies implementation details from the requested hardware definition into the
                // file-based one before the settings are attached.
                driverDefinition.HardwareDefinition.Base.InitializeImplementationDetails(requestDefinition.HardwareDefinition.Base);

                // ********************************
                // Fill in default device settings
                // ********************************
                var productIdSetting = new VideoOS.Common.Integration.Definition.Schema.settingType
                {
                    name = "ProductID",
                    value = "VpsSdkDriver"
                };
                var macAddressSetting = new VideoOS.Common.Integration.Definition.Schema.settingType
                {
                    name = "MacAddress",
                    value = GenerateMacAddress()

                };
                var serialNumberSetting = new VideoOS.Common.Integration.Definition.Schema.settingType
                {
                    name = "SerialNumber",
                    value = "4DCE485FA82E"
                };
                var firmwareVersionSetting = new VideoOS.Common.Integration.Definition.Schema.settingType
                {
                    name = "FirmwareVersion",
                    value = "1.0"
                };

                var hardwareSettings = new VideoOS.Common.Integration.Definition.Schema.settingsType
                {
                    hwid = "hardware",
                    setting = new VideoOS.Common.Integration.Definition.Schema.settingType[]
                {productIdSetting, macAddressSetting, serialNumberSetting, firmwareVersionSetting}
                };
                // Replaces any properties that came from the file with this single hardware
                // section of four settings.
                driverDefinition.Base.properties = new VideoOS.Common.Integration.Definition.Schema.settingsType[] { hardwareSettings };

                string driverDefinitionXml = driverDefinition.SaveAsXml();
                // ***************
                // End default settings
                // ***************

                base.InitializeNewDriver(driverDefinitionXml, productIdSetting.value, uri, userName, password, driverProxyName, customDriverData);
            }
            catch (Exception e)
            {
                // Any failure is logged with its message and rethrown unchanged, so the caller
                // still sees the original exception.
                base.LogError("VpsHardwareDriver.SetupNewDriver(), ex=" + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Loading driver component into Recoding server and Management Client. When user login to 'Content' in Management client.
        /// </summary>
        /// <param name="hardwareId"></param>
        /// <param name="uri"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="driverProxyName"></param>
        /// <param name="customDriverData"></param>
        /// <param name="productId"></param>
        /// <param name="definitionXml"></param>
        /// <param name="hardwareSettingsXml"></param>
        /// <param name="eventSettingsXml"></param>
        /// <param name="deviceSetupInfoCollection"></param>
        public override void Load(
                         Guid hardwareId,
            Uri uri,
            string userName,
            string password,
            string driverProxyName,
            string customDriverData,
            string productId,
            string definitionXml,
            string hardwareSettingsXml,
            string eventSettingsXml,
            IEnumerable<IDeviceSetupInfo> deviceSetupInfoCollection)
        {
            base.Load(hardwareId, uri, userName, password, driverProxyName, customDriverData, productId, definitionXml, hardwareSettingsXml, eventSettingsXml, deviceSetupInfoCollection);
        }

        /// <inheritdoc />
        protected override void OnSettingsChanged(VideoOS.Common.Integration.SettingChangedEventData[] events)
        {
                        
            // A null batch is ignored. Events outside the "hardware" section, and hardware
            // settings other than the three names below, are skipped.
            if (events == null) return;
            foreach (var eventSetting in events)
            {
                if (eventSetting.Section != "hardware") continue;
                switch (eventSetting.Name)
                {
                    case "ServiceParameters":
                        Stream.ServiceParametersChanged(eventSetting.ValueAfter);
                        break;
                    case "SourceCamera":
                        Stream.SourceCameraChanged(eventSetting.ValueAfter);
                        break;
                    case "DriverParameters":
                        Stream.DriverParametersChanged(eventSetting.ValueAfter);
                        break;
                }
            }
        }

        /// <inheritdoc />
        public override string HardwareInformation
        {
            get
            {
                // Returns the MacAddress setting generated at setup, so each hardware instance
                // reports the value it was created with.
                return Definition.Base.FindHardwareSettingByName("MacAddress").value;
            }
        }

        /// <inheritdoc />
        public override string GetHardwareDefinitionXml()
        {
            return DefinitionAsXml;
        }

        /// <inheritdoc />
        public override bool ApplyAllHardwareAndDeviceSettings(string settingsXml)
        {
            return false;
        }

        /// <inheritdoc />
        public override void EnableSettingsUpdates()
        {
        }

        /// <inheritdoc />
        public override void DisableSettingsUpdates()
        {
        }

        /// <inheritdoc />
        public override int DriverNumber
        {
            // The same number VpsAutoDetect puts into its detection result.
            get { return DriverIdNumber; }
        }

        /// <inheritdoc />
        public override bool SetXmlCache(string key, string propertiesXml, string definitionXml)
        {
            return true;
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void Start()
        {
            // Start and Stop are marked Synchronized, so they lock on this instance and cannot run
            // at the same time.
            try
            {
                // Same rule as auto-detection: an empty user name, or one containing a backslash,
                // selects Windows authentication.
                bool isWindowsAuthentication = ((UserName.Length == 0) || (UserName.Contains('\\')));
                MultiEnvironment.InitializeUsingUserContext();
                userContext = MultiEnvironment.CreateSingleServerUserContext(false, UserName, Password, isWindowsAuthentication, Uri, "XP");
                // Hooked before login, so a token change raised during login is already forwarded
                // to the VpsStream.
                userContext.LoginSettings[0].TokenChangedEvent += TokenChangedEvent;

                // A failed login becomes DRARIVELException, which the catch below logs and
                // rethrows. userContext stays set, so a later Stop still unhooks and logs it out.
                if (!MultiEnvironment.LoginUserContext(userContext, true))
                {
                    throw new DRARIVELException("Failed to login to Management Server!");
                }

                // The VpsStream receives the login before the token cache, and both are in place
                // before base.Start starts the devices.
                Stream.UserContext = userContext;

                authorizationServerTokenHandler = VpsAuth.CreateAuthorizationServerTokenHandler();
                authorizationServerTokenCache = VpsAuth.CreateAuthorizationServerTokenCache(authorizationServerTokenHandler);
                // The asynchronous start is waited on synchronously, so Start blocks until the
                // cache has started or has thrown.
                authorizationServerTokenCache.Start().GetAwaiter().GetResult();
                Stream.AuthorizationServerTokenCache = authorizationServerTokenCache;
            }
            catch (Exception e)
            {
                LogError("VPSHardwareDriver.Start(), ex=" + e.Message + " + Uri=" + Uri.ToString());
                throw;
            }

            // Reached only when every step above has succeeded.
            base.Start();
        }

        /// <inheritdoc />
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void Stop()
        {
            // Devices are stopped through the base class first, while the VpsStream's login and
            // token cache are still valid.
            base.Stop();

            // Each resource is null-checked and nulled after release, so Stop does no double
            // release after a failed Start or on a second call.
            if (authorizationServerTokenCache != null)
            {
                authorizationServerTokenCache.Stop().GetAwaiter().GetResult();
                authorizationServerTokenCache.Dispose();
                authorizationServerTokenCache = null;
            }

            if (authorizationServerTokenHandler != null)
            {
                authorizationServerTokenHandler.Dispose();
                authorizationServerTokenHandler = null;
            }

            if (userContext != null)
            {
                // The handler is removed before logout, so the context no longer calls back into
                // this driver.
                userContext.LoginSettings[0].TokenChangedEvent -= TokenChangedEvent;
                MultiEnvironment.Logout(userContext);
                userContext = null;
            }
        }
    }

}
