using System;

using Microsoft.Win32;

using VideoOS.Common.EnvironmentServices;
using VideoOS.IM.Server.Service.Annotations;
using VideoOS.IM.Server.Service.OEM;
using VideoOS.Utilities.Validation;

namespace VideoOS.IM.Server.Service.WindowsRegistries
{
    ///<summary>
    ///  <para> It uses the <see cref="RegistryService"/> microframework of the solution to abstract the usage of the framework <see cref="Registry"/> class. </para>
    ///  <para> This class provides the basic functionality for reading, writing and deleting a registry key. </para>
    ///</summary>
    public sealed class WinRegistryService : IWinRegistryService
    {
        private readonly IRegistryService _registryService;

        private string RegistryPath { get; }

        /// <summary>
        /// Builds the key path under LocalMachine from the OEM company and application names, so
        /// every value lives under one per-product key.
        /// </summary>
        public WinRegistryService(
           ) : this(
               keyName: $@"SOFTWARE\{OemResourceService.Instance.CompanyNameShort}\{OemResourceService.Instance.IncidentManagerApplicationName}",
               registryService: new RegistryService())
        { }

        public WinRegistryService(
            [NotNull] string keyName,
            [NotNull] IRegistryService registryService
            )
        {
            keyName.NullCheck();
            registryService.NullCheck();

            _registryService = registryService;
            // Stores the full path including the hive name, which is the form the registry
            // service's GetValue and SetValue take.
            RegistryPath = _registryService.LocalMachine.Name + @"\" + keyName;
        }

        [NotNull]
        public string ReadRegistryValue([NotNull] string keyValueName, [NotNull] string defaultValue)
        {
            keyValueName.NullCheck();
            defaultValue.NullCheck();

            // When the value is missing the supplied default comes back; ToString is applied to
            // whatever was stored, so non-string values still yield text.
            return _registryService.GetValue(RegistryPath, keyValueName, defaultValue).ToString();
        }

        [NotNull]
        public string WriteRegistryValue([NotNull] string keyValueName, [NotNull] string value)
        {
            keyValueName.NullCheck();
            value.NullCheck();

            // Always writes as a string value, so ReadRegistryValue reads back exactly what was
            // written here.
            _registryService.SetValue(RegistryPath, keyValueName, value, RegistryValueKind.String);

            return value;
        }

        public void DeleteRegSubKey()
        {
            // DeleteSubKey on the LocalMachine key takes the path below the hive, so the hive name
            // is cut off; false means a missing key does not throw.
            _registryService.LocalMachine.DeleteSubKey(RegistryPath.Substring(_registryService.LocalMachine.Name.Length + 1), false);
        }
    }
}
