// Stands in for the host SDK (VideoOS.Platform.Transact*): the transaction add-on's kinds, connector
// property definitions and values, and its service fault, as the admin plug-in of part 041 uses them.
// Plain data types written from their callers; no transaction service behind them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VideoOS.Platform.Transact
{
    public static class TransactKind
    {
        public static readonly Guid TransactSource = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0201");
        public static readonly Guid TransactDefinition = new Guid("5EE2A3C5-62B1-4F4B-8E3C-5C1C2D1B0202");
    }
}

namespace VideoOS.Platform.Transact.Connector
{
    /// <summary>A connector that a transaction source reads from.</summary>
    public class ConnectorInfo
    {
        public Guid ConnectorId { get; set; }
        public string Name { get; set; }
    }
}

namespace VideoOS.Platform.Transact.Connector.Property
{
    /// <summary>What a connector asks for: the key, the label and its tool tip.</summary>
    public abstract class ConnectorPropertyDefinition
    {
        protected ConnectorPropertyDefinition(string key, string displayName, string toolTip)
        {
            Key = key ?? throw new ArgumentNullException(nameof(key)); DisplayName = displayName; ToolTip = toolTip;
        }
        public string Key { get; }
        public string DisplayName { get; }
        public string ToolTip { get; }
    }

    public abstract class ConnectorPropertyDefinition<T> : ConnectorPropertyDefinition
    {
        protected ConnectorPropertyDefinition(string key, string displayName, string toolTip, T defaultValue)
            : base(key, displayName, toolTip) { DefaultValue = defaultValue; }
        public T DefaultValue { get; }
    }

    public class ConnectorStringPropertyDefinition : ConnectorPropertyDefinition<string>
    {
        public ConnectorStringPropertyDefinition(string key, string displayName, string toolTip, string defaultValue, int maxLength, int minLength = 0)
            : base(key, displayName, toolTip, defaultValue) { MaxLength = maxLength; MinLength = minLength; }
        public int MaxLength { get; }
        public int MinLength { get; }
    }

    public class ConnectorPasswordPropertyDefinition : ConnectorPropertyDefinition<string>
    {
        public ConnectorPasswordPropertyDefinition(string key, string displayName, string toolTip, string defaultValue, int maxLength = 0, int minLength = 0)
            : base(key, displayName, toolTip, defaultValue) { MaxLength = maxLength; MinLength = minLength; }
        public int MaxLength { get; }
        public int MinLength { get; }
    }

    public class ConnectorIntegerPropertyDefinition : ConnectorPropertyDefinition<int>
    {
        public ConnectorIntegerPropertyDefinition(string key, string displayName, string toolTip, int defaultValue, int minValue, int maxValue)
            : base(key, displayName, toolTip, defaultValue)
        {
            if (minValue > maxValue) throw new ArgumentException("minValue is above maxValue");
            MinValue = minValue; MaxValue = maxValue;
        }
        public int MinValue { get; }
        public int MaxValue { get; }
    }

    public class ConnectorBooleanPropertyDefinition : ConnectorPropertyDefinition<bool>
    {
        public ConnectorBooleanPropertyDefinition(string key, string displayName, string toolTip, bool defaultValue)
            : base(key, displayName, toolTip, defaultValue) { }
    }

    public class ConnectorPropertyValueOption
    {
        public ConnectorPropertyValueOption(string key, string displayName) { Key = key; DisplayName = displayName; }
        public string Key { get; }
        public string DisplayName { get; }
    }

    /// <summary>A choice among options; the value is the chosen option's key.</summary>
    public class ConnectorOptionsPropertyDefinition : ConnectorPropertyDefinition<string>
    {
        public ConnectorOptionsPropertyDefinition(string key, string displayName, string toolTip, string defaultValue, IEnumerable<ConnectorPropertyValueOption> valueOptions)
            : base(key, displayName, toolTip, defaultValue) { ValueOptions = valueOptions.ToList(); }
        public IEnumerable<ConnectorPropertyValueOption> ValueOptions { get; }
    }

    /// <summary>A value given for a connector property.</summary>
    public abstract class ConnectorProperty
    {
        protected ConnectorProperty(string key) { Key = key ?? throw new ArgumentNullException(nameof(key)); }
        public string Key { get; }
    }

    public abstract class ConnectorProperty<T> : ConnectorProperty
    {
        protected ConnectorProperty(string key, T value) : base(key) { Value = value; }
        public T Value { get; }
    }

    public class ConnectorStringProperty : ConnectorProperty<string> { public ConnectorStringProperty(string key, string value) : base(key, value) { } }
    public class ConnectorPasswordProperty : ConnectorProperty<string> { public ConnectorPasswordProperty(string key, string value) : base(key, value) { } }
    public class ConnectorIntegerProperty : ConnectorProperty<int> { public ConnectorIntegerProperty(string key, int value) : base(key, value) { } }
    public class ConnectorBooleanProperty : ConnectorProperty<bool> { public ConnectorBooleanProperty(string key, bool value) : base(key, value) { } }
    public class ConnectorOptionProperty : ConnectorProperty<string> { public ConnectorOptionProperty(string key, string value) : base(key, value) { } }
}

namespace VideoOS.Platform.Transact.Services.Exceptions
{
    /// <summary>A fault the transaction service answered with.</summary>
    public class TransactServiceException : Exception
    {
        public TransactServiceException(string message) : base(message) { }
        public TransactServiceException(string message, Exception innerException) : base(message, innerException) { }
    }
}

namespace VideoOS.Platform.Transact.Services.Client
{
    /// <summary>The address of the transaction service; the plug-in's own client classes talk to it.</summary>
    public class TransactServiceAddress
    {
        public Uri Uri { get; set; }
    }
}

namespace VideoOS.Platform.Transact.Services.DataContracts
{
    /// <summary>The service's version answer.</summary>
    public class TransactServiceVersion
    {
        public string Version { get; set; }
    }
}
