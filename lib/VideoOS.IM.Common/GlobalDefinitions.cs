// The incident manager's global definitions (localisation wrappers, constants, enums, incident
// property configuration), written from their callers in parts 006, 048, 053 and 111.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VideoOS.IM.Common.GlobalDefinitions.Localization
{
    /// <summary>One named value of a localizable text: the client fills the placeholder {Name} of the text with Value.</summary>
    public class LocalizableDescriptionParameter
    {
        public LocalizableDescriptionParameter() { }

        public LocalizableDescriptionParameter(string name, Type type, string value)
        {
            Name = name;
            TypeName = type?.FullName;
            Value = value;
        }

        public string Name { get; set; }
        public string TypeName { get; set; }
        public string Value { get; set; }
    }

    /// <summary>A translation key with its parameters and child lines, stored as JSON in activity logs.</summary>
    public class LocalizableDescriptionWrapper
    {
        public LocalizableDescriptionWrapper() { }

        public LocalizableDescriptionWrapper(string key, IEnumerable<LocalizableDescriptionParameter> parameters, IEnumerable<LocalizableDescriptionWrapper> children)
        {
            Key = key;
            Parameters = parameters?.ToList() ?? new List<LocalizableDescriptionParameter>();
            Children = children?.ToList() ?? new List<LocalizableDescriptionWrapper>();
        }

        public string Key { get; set; }
        public List<LocalizableDescriptionParameter> Parameters { get; set; }
        public List<LocalizableDescriptionWrapper> Children { get; set; }
    }
}

namespace VideoOS.IM.Common.GlobalDefinitions.Utilities
{
    public static class Constants
    {
        /// <summary>Name of the incident manager in the management server's installed licence products.</summary>
        public const string IncidentManagerLicenseId = "IncidentManager";

        /// <summary>Days an incident is kept when the settings hold no retention.</summary>
        public const int DaysToKeepIncidentsDefault = 30;

        /// <summary>Identifier of the global settings row holding the incident's extended information configuration.</summary>
        public const string IncidentExtendedInformationConfigurationId = "{incidentManager-incident-extendedInformationConfiguration}";

        public static class Translations
        {
            public const string TranslationPrefix = "IM_";
        }
    }
}

namespace VideoOS.IM.Common.GlobalDefinitions.UserAccessManagement
{
    /// <summary>PropertyScopeStr values of the option records: the incident property an option is for.</summary>
    public static class DynamicalTypesAndOptionsScopeStrings
    {
        public const string IncidentDetails_Type = "Type";
        public const string IncidentDetails_Status = "Status";
        public const string IncidentDetails_Category1 = "Category1";
        public const string IncidentDetails_Category2 = "Category2";
        public const string IncidentDetails_Category3 = "Category3";
        public const string IncidentDetails_Category4 = "Category4";
        public const string IncidentDetails_Category5 = "Category5";
    }
}

namespace VideoOS.IM.Common.GlobalDefinitions.Enums.Filtering
{
    public enum EFilterTypes
    {
        EQUAL,
        NOT_EQUAL,
        CONTAINS,
        STARTS_WITH,
        ENDS_WITH,
        LESS_THEN_OR_EQUAL,
        GREATER_THEN_OR_EQUAL,
        // Other spellings the callers use for the same filters.
        LessOrEqual = LESS_THEN_OR_EQUAL,
        GreaterOrEqual = GREATER_THEN_OR_EQUAL,
    }
}

namespace VideoOS.IM.Common.GlobalDefinitions.Enums.Sorting
{
    public enum ESortTypes
    {
        ASCENDING,
        DESCENDING,
        // Short spellings the callers use for the same orders.
        ASC = ASCENDING,
        DESC = DESCENDING,
    }
}

namespace VideoOS.IM.Common.GlobalDefinitions.Configuration
{
    /// <summary>
    /// Configuration of an incident's extended properties (which are on and their titles), kept as
    /// JSON in the global settings. The JSON lists the properties in <see cref="Properties"/> by
    /// name; <see cref="ReplacePropsWithObjectsFromList"/> puts each one into its named member.
    /// </summary>
    public class IncidentProperties
    {
        public class IncidentProperty
        {
            /// <summary>Member name, e.g. "Prop_Long1" or "DropDownProp2".</summary>
            public string Name { get; set; }
            public bool IsOn { get; set; }
            public string Title { get; set; }
        }

        public List<IncidentProperty> Properties { get; set; } = new List<IncidentProperty>();

        public int? DaysToKeepIncidents { get; set; }
        public DateTime? StartingIncidentRetentionTime { get; set; }

        public IncidentProperty Prop_Long1 { get; set; }
        public IncidentProperty Prop_Long2 { get; set; }
        public IncidentProperty Prop_Long3 { get; set; }
        public IncidentProperty Prop_String1 { get; set; }
        public IncidentProperty Prop_String2 { get; set; }
        public IncidentProperty Prop_String3 { get; set; }
        public IncidentProperty Prop_Bool1 { get; set; }
        public IncidentProperty Prop_Bool2 { get; set; }
        public IncidentProperty Prop_Bool3 { get; set; }
        public IncidentProperty Prop_Decimal1 { get; set; }
        public IncidentProperty Prop_Decimal2 { get; set; }
        public IncidentProperty Prop_Decimal3 { get; set; }
        public IncidentProperty Prop_DateTime1 { get; set; }
        public IncidentProperty Prop_DateTime2 { get; set; }
        public IncidentProperty Prop_DateTime3 { get; set; }
        public IncidentProperty DropDownProp1 { get; set; }
        public IncidentProperty DropDownProp2 { get; set; }
        public IncidentProperty DropDownProp3 { get; set; }
        public IncidentProperty DropDownProp4 { get; set; }
        public IncidentProperty DropDownProp5 { get; set; }

        public void ReplacePropsWithObjectsFromList()
        {
            foreach (var property in Properties ?? Enumerable.Empty<IncidentProperty>())
            {
                var member = property?.Name == null ? null : GetType().GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
                if (member != null && member.PropertyType == typeof(IncidentProperty))
                {
                    member.SetValue(this, property);
                }
            }
        }
    }
}
