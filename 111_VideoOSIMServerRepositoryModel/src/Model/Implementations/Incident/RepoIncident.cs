using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;
using VideoOS.IM.Common.GlobalDefinitions.Configuration;
using VideoOS.IM.Common.GlobalDefinitions.Localization;
using VideoOS.IM.Common.GlobalDefinitions.Utilities;
using VideoOS.IM.Server.RepositoryModel.CommonCode;
using VideoOS.IM.Server.RepositoryModel.Model.Abstractions.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DynamicalDataTypesAndOptions;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentActivityLog;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentCall;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentComment;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentSequence;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Common;
using VideoOS.IM.Server.RepositoryModel.Model.Interfaces.Incident;

namespace VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident
{
    /// <summary>
    /// This is database representation of the business entity Incident
    /// </summary>
    public class RepoIncident : ARepoBaseEntity, IRepoIncident, IRepoBaseEntity, ILoggingMultilineProvider
    {
        /// <summary>
        /// Reference number of the incident
        /// </summary>
        public long Reference { get; set; }

        /// <summary>
        /// Used to search Incident by Reference/LegalReferenceNumber
        /// </summary>
        public string ReferenceStr { get; set; }

        /// <summary>
        /// Used to search Incident by Type
        /// </summary>
        public string TypeStr { get; set; }

        /// <summary>
        /// reference to many-to-one replationship type
        /// </summary>
        public long? TypeId { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        public virtual RepoDynamicalDataTypesAndOptions Type { get; set; }

        /// <summary>
        /// Used to search Incident by Status
        /// </summary>
        public string StatusStr { get; set; }

        /// <summary>
        /// reference to many-to-one replationship status
        /// </summary>
        public long? StatusId { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        public virtual RepoDynamicalDataTypesAndOptions Status { get; set; }

        /// <summary>
        /// Used to search Incident by Start
        /// </summary>
        public DateTime? Start { get; set; }

        /// <summary>
        /// Used to search Incident by Start
        /// </summary>
        public string StartStr { get; set; }

        /// <summary>
        /// End of the incident
        /// </summary>
        public DateTime? End { get; set; }

        /// <summary>
        /// Holds local time of the record creation
        /// </summary>
        public TimeSpan? Time { get; set; }

        /// <summary>
        /// Holds local date of the record creation
        /// </summary>
        public DateTime? Date { get; set; }

        /// <summary>
        /// Description of the incident
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Long property no. 1
        /// </summary>
        public long ExtPropLong1 { get; set; }

        /// <summary>
        /// Long property no. 1 title
        /// </summary>
        public string ExtPropLong1_Title { get; set; }

        /// <summary>
        /// Long property no. 1 description
        /// </summary>
        public string ExtPropLong1_Desc { get; set; }

        /// <summary>
        /// Long property no. 2
        /// </summary>
        public long ExtPropLong2 { get; set; }

        /// <summary>
        /// Long property no. 2 title
        /// </summary>
        public string ExtPropLong2_Title { get; set; }

        /// <summary>
        /// Long property no. 2 description
        /// </summary>
        public string ExtPropLong2_Desc { get; set; }

        /// <summary>
        /// Long property no. 3
        /// </summary>
        public long ExtPropLong3 { get; set; }

        /// <summary>
        /// Long property no. 3 title
        /// </summary>
        public string ExtPropLong3_Title { get; set; }

        /// <summary>
        /// Long property no. 3 description
        /// </summary>
        public string ExtPropLong3_Desc { get; set; }

        /// <summary>
        /// String property no. 1
        /// </summary>
        public string ExtPropString1 { get; set; }

        /// <summary>
        /// String property no. 1 title
        /// </summary>
        public string ExtPropString1_Title { get; set; }

        /// <summary>
        /// String property no. 1 description
        /// </summary>
        public string ExtPropString1_Desc { get; set; }

        /// <summary>
        /// String property no. 2
        /// </summary>
        public string ExtPropString2 { get; set; }

        /// <summary>
        /// String property no. 2 title
        /// </summary>
        public string ExtPropString2_Title { get; set; }

        /// <summary>
        /// String property no. 2 description
        /// </summary>
        public string ExtPropString2_Desc { get; set; }

        /// <summary>
        /// String property no. 3
        /// </summary>
        public string ExtPropString3 { get; set; }

        /// <summary>
        /// String property no. 3 title
        /// </summary>
        public string ExtPropString3_Title { get; set; }

        /// <summary>
        /// String property no. 3 description
        /// </summary>
        public string ExtPropString3_Desc { get; set; }

        /// <summary>
        /// Bool property no. 1
        /// </summary>
        public bool ExtPropBool1 { get; set; }

        /// <summary>
        /// Bool property no. 1 title
        /// </summary>
        public string ExtPropBool1_Title { get; set; }

        /// <summary>
        /// Bool property no. 1 description
        /// </summary>
        public string ExtPropBool1_Desc { get; set; }

        /// <summary>
        /// Bool property no. 2
        /// </summary>
        public bool ExtPropBool2 { get; set; }

        /// <summary>
        /// Bool property no. 2 title
        /// </summary>
        public string ExtPropBool2_Title { get; set; }

        /// <summary>
        /// Bool property no. 2 description
        /// </summary>
        public string ExtPropBool2_Desc { get; set; }

        /// <summary>
        /// Bool property no. 3
        /// </summary>
        public bool ExtPropBool3 { get; set; }

        /// <summary>
        /// Bool property no. 3 title
        /// </summary>
        public string ExtPropBool3_Title { get; set; }

        /// <summary>
        /// Bool property no. 3 description
        /// </summary>
        public string ExtPropBool3_Desc { get; set; }


        /// <summary>
        /// Decimal property no. 1
        /// </summary>
        public decimal ExtPropDecimal1 { get; set; }

        /// <summary>
        /// Decimal property no. 1 title
        /// </summary>
        public string ExtPropDecimal1_Title { get; set; }

        /// <summary>
        /// Decimal property no. 1 description
        /// </summary>
        public string ExtPropDecimal1_Desc { get; set; }

        /// <summary>
        /// Decimal property no. 2
        /// </summary>
        public decimal ExtPropDecimal2 { get; set; }

        /// <summary>
        /// Decimal property no. 2 title
        /// </summary>
        public string ExtPropDecimal2_Title { get; set; }

        /// <summary>
        /// Decimal property no. 2 description
        /// </summary>
        public string ExtPropDecimal2_Desc { get; set; }

        /// <summary>
        /// Decimal property no. 3
        /// </summary>
        public decimal ExtPropDecimal3 { get; set; }

        /// <summary>
        /// Decimal property no. 3 title
        /// </summary>
        public string ExtPropDecimal3_Title { get; set; }

        /// <summary>
        /// Decimal property no. 3 description
        /// </summary>
        public string ExtPropDecimal3_Desc { get; set; }


        /// <summary>
        /// DateTime property no. 1
        /// </summary>
        public DateTime? ExtPropDateTime1 { get; set; }

        /// <summary>
        /// DateTime property no. 1 title
        /// </summary>
        public string ExtPropDateTime1_Title { get; set; }
        /// <summary>
        /// DateTime property no. 1 description
        /// </summary>
        public string ExtPropDateTime1_Desc { get; set; }

        /// <summary>
        /// DateTime property no. 1 configuration
        /// </summary>
        public string ExtPropDateTime1_Configuration { get; set; }

        /// <summary>
        /// DateTime property no. 2
        /// </summary>
        public DateTime? ExtPropDateTime2 { get; set; }

        /// <summary>
        /// DateTime property no. 2 title
        /// </summary>
        public string ExtPropDateTime2_Title { get; set; }

        /// <summary>
        /// DateTime property no. 2 description
        /// </summary>
        public string ExtPropDateTime2_Desc { get; set; }

        /// <summary>
        /// DateTime property no. 2 configuration
        /// </summary>
        public string ExtPropDateTime2_Configuration { get; set; }

        /// <summary>
        /// DateTime property no. 3 
        /// </summary>
        public DateTime? ExtPropDateTime3 { get; set; }

        /// <summary>
        /// DateTime property no. 3 title
        /// </summary>
        public string ExtPropDateTime3_Title { get; set; }

        /// <summary>
        /// DateTime property no. 3 description
        /// </summary>
        public string ExtPropDateTime3_Desc { get; set; }

        /// <summary>
        /// DateTime property no. 3 configuration
        /// </summary>
        public string ExtPropDateTime3_Configuration { get; set; }


        /// <summary>
        /// Json property #1 - serialized as string
        /// </summary>
        public string ExtPropJSon1 { get; set; }

        /// <summary>
        /// Json property no. 1 title
        /// </summary>
        public string ExtPropJSon1_Title { get; set; }

        /// <summary>
        /// Json property no. 1 description
        /// </summary>
        public string ExtPropJSon1_Desc { get; set; }

        /// <summary>
        /// Json property no. 1 configuration
        /// </summary>
        public string ExtPropJSon1_Configuration { get; set; }

        /// <summary>
        /// Json property #2 - serialized as string
        /// </summary>
        public string ExtPropJSon2 { get; set; }

        /// <summary>
        /// Json property no. 2 title
        /// </summary>
        public string ExtPropJSon2_Title { get; set; }

        /// <summary>
        /// Json property no. 2 description
        /// </summary>
        public string ExtPropJSon2_Desc { get; set; }

        /// <summary>
        /// Json property no. 2 configuration
        /// </summary>
        public string ExtPropJSon2_Configuration { get; set; }

        /// <summary>
        /// Json property #3 - serialized as string
        /// </summary>
        public string ExtPropJSon3 { get; set; }

        /// <summary>
        /// Json property no. 3 title
        /// </summary>
        public string ExtPropJSon3_Title { get; set; }

        /// <summary>
        /// Json property no. 3 description
        /// </summary>
        public string ExtPropJSon3_Desc { get; set; }

        /// <summary>
        /// Json property no. 3 configuration
        /// </summary>
        public string ExtPropJSon3_Configuration { get; set; }

        /// <summary>
        /// Extended properties group 1 configuration in json
        /// </summary>
        public string ExtendedPropsGroup1_JSonConfiguration { get; set; }

        /// <summary>
        /// Extended properties group 2 configuration in json
        /// </summary>
        public string ExtendedPropsGroup2_JSonConfiguration { get; set; }

        /// <summary>
        /// Configuration object that allows to have IncidentProperties object renderable from 
        /// data existing in columns extendedPropsGroup1_JSonConfiguration and extendedPropsGroup2_JSonConfiguration
        /// </summary>
        [NotMapped]
        public virtual IncidentProperties IncidentProperties { get; set; }


        /// <summary>
        /// Drop down 1 - Optional reference to dynamical data type and options drop down 1 (Category)
        /// </summary>
        public long? Category1Id { get; set; }

        /// <summary>
        /// Drop down 1 - Optional reference to dynamical data type and options drop down 1 (Category)
        /// </summary>
        public virtual RepoDynamicalDataTypesAndOptions Category1 { get; set; }

        /// <summary>
        /// Drop down 2 - Optional reference to dynamical data type and options drop down 2 (Vehicle type)
        /// </summary>
        public long? Category2Id { get; set; }

        /// <summary>
        /// Drop down 2 - Optional reference to dynamical data type and options drop down 2 (Vehicle type)
        /// </summary>
        public virtual RepoDynamicalDataTypesAndOptions Category2 { get; set; }

        /// <summary>
        /// Drop down 3 - Optional reference to dynamical data type and options drop down 3 (Vehicle color)
        /// </summary>
        public long? Category3Id { get; set; }

        /// <summary>
        /// Drop down 3 - Optional reference to dynamical data type and options drop down 3 (Vehicle color)
        /// </summary>
        public virtual RepoDynamicalDataTypesAndOptions Category3 { get; set; }

        /// <summary>
        /// Drop down 4 - Optional reference to dynamical data type and options drop down 4 (Vehicle model)
        /// </summary>
        public long? Category4Id { get; set; }

        /// <summary>
        /// Drop down 4 - Optional reference to dynamical data type and options drop down 4 (Vehicle model)
        /// </summary>
        public virtual RepoDynamicalDataTypesAndOptions Category4 { get; set; }

        /// <summary>
        /// Drop down 5 - Optional reference to dynamical data type and options drop down X (Vehicle license plate)
        /// </summary>
        public long? Category5Id { get; set; }

        /// <summary>
        /// Drop down 5 - Optional reference to dynamical data type and options drop down X (Vehicle license plate)
        /// </summary>
        public virtual RepoDynamicalDataTypesAndOptions Category5 { get; set; }


        /// <summary>
        /// Collection of comments related to the incident
        /// </summary>
        public virtual List<RepoIncidentComment> IncidentCommentsList { get; set; }

        /// <summary>
        /// Collection of calls related to the incident
        /// </summary>
        public virtual List<RepoIncidentCall> IncidentCallsList { get; set; }

        /// <summary>
        /// Collection of incident sequences related to the incident
        /// </summary>
        public virtual List<RepoIncidentSequence> SequencesList { get; set; }

        /// <summary>
        /// Collection of activity logs related to the incident
        /// </summary>
        public virtual List<RepoIncidentActivityLog> ActivityLogsList { get; set; }



        /// <summary>
        /// Describes the current state of a record with no previous values. Entries appear in a
        /// fixed order: description, type title, type description, status title, status
        /// description.
        /// </summary>
        public IEnumerable<LocalizableDescriptionWrapper> GetChildEntries()
        {
            var entries = new List<LocalizableDescriptionWrapper>();
            // This entry is always added. A null description is logged as an empty string, and a
            // long one is cut to 100 characters.
            entries.Add(new LocalizableDescriptionWrapper(Constants.Translations.TranslationPrefix + $"NewDescription", 
                new List<LocalizableDescriptionParameter>
                {
                    new LocalizableDescriptionParameter("Description", typeof(string), Description?.Truncate(100, true) ?? string.Empty),
                }, null));

            // Type entries depend on the loaded Type navigation, not on TypeId. A record with only
            // TypeId set produces no type entries.
            if (Type != null)
            {
                // Type.Title must not be null here, because its runtime type is read for the
                // parameter.
                entries.Add(new LocalizableDescriptionWrapper(Constants.Translations.TranslationPrefix + $"NewTypeTitle",
                    new List<LocalizableDescriptionParameter>
                    {
                        new LocalizableDescriptionParameter("Title", Type.Title.GetType(), Type.Title)
                    }, null));

                // Only a null description is skipped; an empty one still produces an entry.
                if (Type.Description != null)
                {
                    entries.Add(new LocalizableDescriptionWrapper(Constants.Translations.TranslationPrefix + $"NewTypeDescription",
                        new List<LocalizableDescriptionParameter>
                        {
                            new LocalizableDescriptionParameter("Description", Type.Description.GetType(), Type.Description.Truncate(100, true))
                        }, null));
                }
            }
            // Status entries depend on the loaded Status navigation, not on StatusId.
            if (Status != null)
            {
                // Status.Title must not be null here, because its runtime type is read for the
                // parameter.
                entries.Add(new LocalizableDescriptionWrapper(Constants.Translations.TranslationPrefix + $"NewStatusTitle",
                    new List<LocalizableDescriptionParameter>
                    {
                        new LocalizableDescriptionParameter("Title", Status.Title.GetType(), Status.Title)
                    }, null));

                if (Status.Description != null)
                {
                    entries.Add(new LocalizableDescriptionWrapper(Constants.Translations.TranslationPrefix + $"NewStatusDescription",
                        new List<LocalizableDescriptionParameter>
                        {
                            new LocalizableDescriptionParameter("Description", Status.Description.GetType(), Status.Description.Truncate(100, true))
                        }, null));
                }
            }

            return entries;
        }

        /// <summary>
        /// Lists only what changed compared with previousValues. Entries keep the order of the
        /// checks below.
        /// </summary>
        public IEnumerable<LocalizableDescriptionWrapper> GetChildEntries(IRepoBaseEntity previousValues)
        {
            // A null or differently typed previous value makes the pattern fail. The method then
            // falls back to the full listing, as for a new record.
            if (!(previousValues is RepoIncident oldValues))
            {
                // The full listing contains description, type and status only. Extended properties
                // are never listed on this path, even when set.
                return GetChildEntries();
            }

            var entries = new List<LocalizableDescriptionWrapper>();
            // Static Equals treats two nulls as equal but null and an empty string as different.
            // So clearing the description is logged with an empty value.
            if (!Equals(oldValues.Description, Description))
            {
                entries.Add(new LocalizableDescriptionWrapper(Constants.Translations.TranslationPrefix + $"NewDescription",
                    new List<LocalizableDescriptionParameter>
                    {
                        new LocalizableDescriptionParameter("Description", typeof(string), Description?.Truncate(100, true) ?? string.Empty),
                    }, null));
            }

            // The change is detected by TypeId, but the entry is built from the Type navigation. A
            // TypeId cleared to null, or a changed TypeId whose Type is not loaded, adds no entry
            // at all.
            if (Type != null && !Equals(oldValues.TypeId, TypeId))
            {
                entries.Add(new LocalizableDescriptionWrapper(Constants.Translations.TranslationPrefix + $"NewTypeTitle",
                    new List<LocalizableDescriptionParameter>
                    {
                        new LocalizableDescriptionParameter("Title", Type.Title.GetType(), Type.Title)
                    }, null));
                // The type description entry is added only together with a type title entry, never
                // on its own.
                if (Type.Description != null)
                {
                    entries.Add(new LocalizableDescriptionWrapper(Constants.Translations.TranslationPrefix + $"NewTypeDescription",
                        new List<LocalizableDescriptionParameter>
                        {
                            new LocalizableDescriptionParameter("Description", Type.Description.GetType(), Type.Description.Truncate(100, true))
                        }, null));
                }
            }

            // As with Type, the change is detected by StatusId but needs the Status navigation to
            // be present. A status cleared to null adds no entry.
            if (Status != null && !Equals(oldValues.StatusId, StatusId))
            {
                entries.Add(new LocalizableDescriptionWrapper(Constants.Translations.TranslationPrefix + $"NewStatusTitle",
                    new List<LocalizableDescriptionParameter>
                    {
                        new LocalizableDescriptionParameter("Title", Status.Title.GetType(), Status.Title)
                    }, null));
                // The status description entry is added only together with a status title entry,
                // never on its own.
                if (Status.Description != null)
                {
                    entries.Add(new LocalizableDescriptionWrapper(Constants.Translations.TranslationPrefix + $"NewStatusDescription",
                        new List<LocalizableDescriptionParameter>
                        {
                            new LocalizableDescriptionParameter("Description", Status.Description.GetType(), Status.Description.Truncate(100, true))
                        }, null));
                }
            }

            // IncidentProperties is NotMapped, so Entity Framework never loads it from the
            // database; the caller has to set it. Without it only description, type and status
            // changes are reported, and every extended property and drop-down change is silently
            // left out.
            if (IncidentProperties == null)
            {
                return entries;
            }

            // Invariant culture keeps the logged text independent of the server culture. For
            // example, decimal 1234.5 becomes "1234.5", never "1234,5", and a bool becomes "True"
            // or "False".
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_Long1, oldValues.ExtPropLong1, ExtPropLong1, ExtPropLong1.ToString(CultureInfo.InvariantCulture));
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_Long2, oldValues.ExtPropLong2, ExtPropLong2, ExtPropLong2.ToString(CultureInfo.InvariantCulture));
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_Long3, oldValues.ExtPropLong3, ExtPropLong3, ExtPropLong3.ToString(CultureInfo.InvariantCulture));

            // For strings the compared value and the displayed value are the same; a null string
            // is passed on unchanged as the display value.
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_String1, oldValues.ExtPropString1, ExtPropString1, ExtPropString1);
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_String2, oldValues.ExtPropString2, ExtPropString2, ExtPropString2);
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_String3, oldValues.ExtPropString3, ExtPropString3, ExtPropString3);

            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_Bool1, oldValues.ExtPropBool1, ExtPropBool1, ExtPropBool1.ToString(CultureInfo.InvariantCulture));
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_Bool2, oldValues.ExtPropBool2, ExtPropBool2, ExtPropBool2.ToString(CultureInfo.InvariantCulture));
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_Bool3, oldValues.ExtPropBool3, ExtPropBool3, ExtPropBool3.ToString(CultureInfo.InvariantCulture));

            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_Decimal1, oldValues.ExtPropDecimal1, ExtPropDecimal1, ExtPropDecimal1.ToString(CultureInfo.InvariantCulture));
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_Decimal2, oldValues.ExtPropDecimal2, ExtPropDecimal2, ExtPropDecimal2.ToString(CultureInfo.InvariantCulture));
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_Decimal3, oldValues.ExtPropDecimal3, ExtPropDecimal3, ExtPropDecimal3.ToString(CultureInfo.InvariantCulture));

            // A null date is shown as an empty string. A set date uses the invariant general
            // pattern MM/dd/yyyy HH:mm:ss.
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_DateTime1, oldValues.ExtPropDateTime1, ExtPropDateTime1, ExtPropDateTime1?.ToString(CultureInfo.InvariantCulture) ?? string.Empty);
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_DateTime2, oldValues.ExtPropDateTime2, ExtPropDateTime2, ExtPropDateTime2?.ToString(CultureInfo.InvariantCulture) ?? string.Empty);
            GetEntryFromDynamicProperty(entries, IncidentProperties.Prop_DateTime3, oldValues.ExtPropDateTime3, ExtPropDateTime3, ExtPropDateTime3?.ToString(CultureInfo.InvariantCulture) ?? string.Empty);

            // Drop-downs are compared by their id but shown by the title of the selected option,
            // so the declared value type is string rather than long?. If the id changed but the
            // Category navigation is not loaded, the entry shows an empty string.
            GetEntryFromDynamicProperty<long?, string>(entries, IncidentProperties.DropDownProp1, oldValues.Category1Id, Category1Id, Category1?.Title ?? string.Empty);
            GetEntryFromDynamicProperty<long?, string>(entries, IncidentProperties.DropDownProp2, oldValues.Category2Id, Category2Id, Category2?.Title ?? string.Empty);
            GetEntryFromDynamicProperty<long?, string>(entries, IncidentProperties.DropDownProp3, oldValues.Category3Id, Category3Id, Category3?.Title ?? string.Empty);
            GetEntryFromDynamicProperty<long?, string>(entries, IncidentProperties.DropDownProp4, oldValues.Category4Id, Category4Id, Category4?.Title ?? string.Empty);
            GetEntryFromDynamicProperty<long?, string>(entries, IncidentProperties.DropDownProp5, oldValues.Category5Id, Category5Id, Category5?.Title ?? string.Empty);

            return entries;
        }

        /// <summary>
        /// Overload for properties whose displayed value has the same type as the compared value.
        /// </summary>
        private void GetEntryFromDynamicProperty<T>(List<LocalizableDescriptionWrapper> entries, IncidentProperties.IncidentProperty incidentProperty, T oldValue, T newValue, string newValueString)
        {
            GetEntryFromDynamicProperty<T, T>(entries, incidentProperty, oldValue, newValue, newValueString);
        }
        /// <summary>
        /// TValues is the type the old and new values are compared in. TCasting is only the type
        /// declared for the "Value" parameter. The comparison always uses the raw values;
        /// newValueString is used for display alone.
        /// </summary>
        private void GetEntryFromDynamicProperty<TValues, TCasting>(List<LocalizableDescriptionWrapper> entries, IncidentProperties.IncidentProperty incidentProperty, TValues oldValue, TValues newValue, string newValueString)
        {
            // An entry is added only when the property is configured, switched on and its value
            // really changed. Values of a disabled or unconfigured slot are never logged, even
            // when they differ.
            if (incidentProperty != null && incidentProperty.IsOn && !Equals(oldValue, newValue))
            {
                // The property Title must not be null, because its runtime type is read for the
                // "Key" parameter.
                entries.Add(new LocalizableDescriptionWrapper(Constants.Translations.TranslationPrefix + $"NewDynamicData",
                    new List<LocalizableDescriptionParameter>
                    {
                        new LocalizableDescriptionParameter("Key", incidentProperty.Title.GetType(), incidentProperty.Title),
                        new LocalizableDescriptionParameter("Value", typeof(TCasting), newValueString),
                    }, null));
            }
        }
    }
}
