// Stand-in for the management server's configuration API contract (VideoOS.ConfigurationAPI): the WCF service
// contract the installer's ConfigurationApiServiceClient talks to and the data it exchanges (items with properties,
// invoke forms, validation results, method infos, filters, faults). Only the members the parts call.
// DataContractFormat (the default serializer) is written on each operation: Mono's WCF gives an operation its
// DataContractSerializerOperationBehavior only when the attribute is there, and the installer's client looks that behaviour up.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace VideoOS.ConfigurationAPI
{
    public static class ConfigurationApiNamespace
    {
        public const string Value = "http://videoos.net/2/ServerConfiguration";
    }

    [ServiceContract(Namespace = ConfigurationApiNamespace.Value)]
    public interface IConfigurationService
    {
        [OperationContract, DataContractFormat, FaultContract(typeof(ConfigurationFaultException.PathNotFoundExceptionFault))]
        ConfigurationItem GetItem(string path);

        [OperationContract, DataContractFormat]
        ConfigurationItem[] GetItems(string itemType);

        [OperationContract, DataContractFormat, FaultContract(typeof(ConfigurationFaultException.PathNotFoundExceptionFault))]
        ValidateResult SetItem(ConfigurationItem item);

        [OperationContract, DataContractFormat, FaultContract(typeof(ConfigurationFaultException.PathNotFoundExceptionFault))]
        bool HasChildItems(string path);

        [OperationContract, DataContractFormat, FaultContract(typeof(ConfigurationFaultException.PathNotFoundExceptionFault))]
        ConfigurationItem[] GetChildItems(string path);

        [OperationContract, DataContractFormat]
        ConfigurationItem ConstructItem(string itemType, Property[] properties);

        [OperationContract, DataContractFormat, FaultContract(typeof(ConfigurationFaultException.PathNotFoundExceptionFault))]
        ConfigurationItem ConstructChildItem(string itemType, string parentPath);

        [OperationContract, DataContractFormat]
        ValidateResult ValidateItem(ConfigurationItem item);

        [OperationContract, DataContractFormat, FaultContract(typeof(ConfigurationFaultException.PathNotFoundExceptionFault))]
        void DeleteItem(string path);

        [OperationContract, DataContractFormat, FaultContract(typeof(ConfigurationFaultException.PathNotFoundExceptionFault))]
        ConfigurationItem[] GetDependantItems(string path);

        [OperationContract, DataContractFormat]
        MethodInfo[] GetMethodInfos();

        [OperationContract, DataContractFormat]
        MethodInfo GetMethodInfo(string methodId);

        [OperationContract, DataContractFormat, FaultContract(typeof(ConfigurationFaultException.PathNotFoundExceptionFault)),
         FaultContract(typeof(ConfigurationFaultException.ArgumentExceptionFault))]
        ConfigurationItem InvokeMethod(ConfigurationItem item, string method);

        [OperationContract, DataContractFormat]
        Dictionary<string, string> GetTranslations(string languageId);

        [OperationContract, DataContractFormat, FaultContract(typeof(ConfigurationFaultException.PathNotFoundExceptionFault))]
        ConfigurationItem[] GetChildItemsHierarchy(string path, string[] itemTypes, ItemFilter[] itemFilters);

        [OperationContract, DataContractFormat]
        ConfigurationItem[] QueryItems(ItemFilter itemFilter, int maxResult);
    }

    /// <summary>One node of the configuration tree, or an invoke form / invoke result.</summary>
    [DataContract(Namespace = ConfigurationApiNamespace.Value)]
    public class ConfigurationItem
    {
        [DataMember] public string Path { get; set; }
        [DataMember] public string ParentPath { get; set; }
        [DataMember] public string ItemType { get; set; }
        [DataMember] public string ItemCategory { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public Property[] Properties { get; set; } = new Property[0];
        [DataMember] public EnableProperty EnableProperty { get; set; } = new EnableProperty();
        [DataMember] public string[] MethodIds { get; set; } = new string[0];
        [DataMember] public ConfigurationItem[] Children { get; set; } = new ConfigurationItem[0];
        [DataMember] public bool ChildrenFilled { get; set; }
    }

    [DataContract(Namespace = ConfigurationApiNamespace.Value)]
    public class Property
    {
        [DataMember] public string Key { get; set; }
        [DataMember] public string Value { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string TranslationId { get; set; }
        /// <summary>String, Int, Double, Tick, Enum, DateTime, Path, Label, Progress, Slider, Button, Separator.</summary>
        [DataMember] public string ValueType { get; set; } = "String";
        [DataMember] public ValueTypeInfo[] ValueTypeInfos { get; set; }
        [DataMember] public bool IsSettable { get; set; }
        [DataMember] public string UIGroupId { get; set; }
    }

    [DataContract(Namespace = ConfigurationApiNamespace.Value)]
    public class ValueTypeInfo
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string TranslationId { get; set; }
        [DataMember] public string Value { get; set; }
    }

    [DataContract(Namespace = ConfigurationApiNamespace.Value)]
    public class EnableProperty
    {
        [DataMember] public bool Enabled { get; set; }
        [DataMember] public string DisplayName { get; set; } = "Enabled";
    }

    [DataContract(Namespace = ConfigurationApiNamespace.Value)]
    public class ValidateResult
    {
        [DataMember] public bool ValidatedOk { get; set; }
        [DataMember] public ErrorResult[] ErrorResults { get; set; } = new ErrorResult[0];
        [DataMember] public ConfigurationItem ResultItem { get; set; }
    }

    [DataContract(Namespace = ConfigurationApiNamespace.Value)]
    public class ErrorResult
    {
        [DataMember] public string ErrorProperty { get; set; }
        [DataMember] public string ErrorText { get; set; }
        [DataMember] public string ErrorTextId { get; set; }
    }

    [DataContract(Namespace = ConfigurationApiNamespace.Value)]
    public class MethodInfo
    {
        [DataMember] public string MethodId { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string TranslationId { get; set; }
    }

    [DataContract(Namespace = ConfigurationApiNamespace.Value)]
    public class ItemFilter
    {
        [DataMember] public string ItemType { get; set; }
        /// <summary>All, Enabled or Disabled.</summary>
        [DataMember] public string EnableFilter { get; set; } = "All";
        [DataMember] public PropertyFilter[] PropertyFilters { get; set; } = new PropertyFilter[0];
    }

    [DataContract(Namespace = ConfigurationApiNamespace.Value)]
    public class PropertyFilter
    {
        [DataMember] public string Key { get; set; }
        /// <summary>Equals, NotEquals, Contains, BeginsWith.</summary>
        [DataMember] public string Operator { get; set; } = "Equals";
        [DataMember] public string Value { get; set; }
    }
}

namespace VideoOS.ConfigurationAPI.ConfigurationFaultException
{
    [DataContract(Namespace = VideoOS.ConfigurationAPI.ConfigurationApiNamespace.Value)]
    public class PathNotFoundExceptionFault
    {
        [DataMember] public string Path { get; set; }
        [DataMember] public string Message { get; set; }
    }

    [DataContract(Namespace = VideoOS.ConfigurationAPI.ConfigurationApiNamespace.Value)]
    public class ArgumentExceptionFault
    {
        [DataMember] public string Message { get; set; }
    }
}
