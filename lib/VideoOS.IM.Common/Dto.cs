// The incident manager's client-side records (DTOs) and their response wrappers, written from
// the mapper (016), the service layer (053) and the web API (048).
using System;
using System.Collections.Generic;
using VideoOS.IM.Common.Dto.DtoModels.Abstractions.Common;
using VideoOS.IM.Common.Dto.DtoModels.Interfaces.Common;
using VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging;

namespace VideoOS.IM.Common.Dto.DtoModels.Interfaces.Common
{
    /// <summary>
    /// Marker interface with no members. ADtoBaseEntity implements it, so every record deriving
    /// from that base can be handled through this type.
    /// </summary>
    public interface IDtoBaseEntity { }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Interfaces.Incident
{
    /// <summary>
    /// Empty marker; here only ADtoIncident, and through it DtoIncident, implements it.
    /// </summary>
    public interface IDtoIncident { }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Abstractions.Common
{
    /// <summary>
    /// Common fields of every record type here (the response wrappers excepted): the numeric Id and
    /// who created and last modified the record and when. All members are settable auto-properties
    /// with no checks, so any field may be left at its default of 0, null or false.
    /// </summary>
    public abstract class ADtoBaseEntity : IDtoBaseEntity
    {
        /// <summary>
        /// Nothing here assigns it, so a new object carries 0 until it is set.
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// Nullable, so a record without a creation time stays null rather than DateTime.MinValue;
        /// TimeModified works the same way.
        /// </summary>
        public DateTime? TimeCreated { get; set; }
        /// <summary>
        /// The user id is kept as text next to the display name, and nothing checks one against the
        /// other; the modified pair below works the same way.
        /// </summary>
        public string CreatedUserId { get; set; }
        public string CreatedUserName { get; set; }
        public DateTime? TimeModified { get; set; }
        public string ModifiedUserId { get; set; }
        public string ModifiedUserName { get; set; }
        public string SystemString { get; set; }
        /// <summary>
        /// Nothing in these classes reads or sets these two flags; they travel with the object like
        /// any other property.
        /// </summary>
        public bool FlagNoDb_UserOpenedIncident { get; set; }
        public bool FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog { get; set; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Abstractions.Incident
{
    /// <summary>
    /// Adds no members. It only joins the common base with the incident marker, so DtoIncident is
    /// both an IDtoBaseEntity and an IDtoIncident.
    /// </summary>
    public abstract class ADtoIncident : ADtoBaseEntity, Interfaces.Incident.IDtoIncident { }
}

namespace VideoOS.IM.Common.Dto.DtoResponseObjectModels.Common
{
    /// <summary>Outcome of a service call: Success, messages and the value.</summary>
    public abstract class DtoResponseBase<T>
    {
        /// <summary>
        /// Defaults to false, so a response whose Success was never set reads as failed.
        /// </summary>
        public bool Success { get; set; }
        public string Message { get; set; }
        public string MessageDescription { get; set; }
        /// <summary>
        /// T is either one record or a List of records, depending on the derived class. For every
        /// derived type here it is a reference type, so a new response carries null.
        /// </summary>
        public T Value { get; set; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Implementations.GlobalSettings
{

    /// <summary>
    /// One stored settings entry: a string identifier plus its value as JSON text, which this class
    /// neither parses nor validates.
    /// </summary>
    public class DtoGlobalSettings : ADtoBaseEntity
    {
        public string GlobalSettingsIndentificator { get; set; }
        public string ValueJSon { get; set; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoResponseObjectModels.GlobalSettings
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.GlobalSettings;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Common;

    /// <summary>
    /// Wrapper for a single record; the List variant below carries several, and every concrete
    /// record type here gets such a pair.
    /// </summary>
    public class DtoGlobalSettingsResponse : DtoResponseBase<DtoGlobalSettings> { }

    public class DtoGlobalSettingsListResponse : DtoResponseBase<List<DtoGlobalSettings>> { }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentActivityLog
{

    /// <summary>
    /// One activity entry of an incident. The changed entity is named by type and id as strings,
    /// and its old and new values are kept as JSON text that this class neither builds nor
    /// compares.
    /// </summary>
    public class DtoIncidentActivityLog : ADtoBaseEntity
    {
        public DateTime? TimeOfActivityLog { get; set; }
        public string Description { get; set; }
        public string EntityType { get; set; }
        public string EntityId { get; set; }
        public string JsonOldValues { get; set; }
        public string JsonNewValues { get; set; }
        /// <summary>
        /// Non-nullable, so an entry always carries an incident id, 0 when unset.
        /// </summary>
        public long IncidentId { get; set; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentActivityLog
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentActivityLog;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Common;

    public class DtoIncidentActivityLogResponse : DtoResponseBase<DtoIncidentActivityLog> { }

    public class DtoIncidentActivityLogListResponse : DtoResponseBase<List<DtoIncidentActivityLog>> { }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentComment
{

    /// <summary>
    /// One comment on an incident. User is a free string, separate from the base's creator fields.
    /// </summary>
    public class DtoIncidentComment : ADtoBaseEntity
    {
        public string User { get; set; }
        public string Comment { get; set; }
        public long IncidentId { get; set; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentComment
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentComment;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Common;

    public class DtoIncidentCommentResponse : DtoResponseBase<DtoIncidentComment> { }

    /// <summary>
    /// Its list holds DtoIncidentComment records, the same type the single response above carries.
    /// </summary>
    public class DtoIncidentEvidenceListResponse : DtoResponseBase<List<DtoIncidentComment>> { }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentSequence
{

    /// <summary>
    /// A camera clip within an incident: the camera by Guid and title, a time range, and a position
    /// given by OrderNumber. IncidentId and DraftSequenceId are both nullable, so a clip may carry
    /// either, both or neither; nothing here enforces which.
    /// </summary>
    public class DtoIncidentSequence : ADtoBaseEntity
    {
        public Guid CameraId { get; set; }
        public string CameraTitle { get; set; }
        public DateTime? StartTime { get; set; }
        /// <summary>
        /// Either bound may be null; IsValid below is true only when both are set, and it does not
        /// compare them. For example, StartTime 10:00 with EndTime 09:00 still counts as valid.
        /// </summary>
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// A plain int; nothing here keeps it unique or gap-free among the clips of an incident.
        /// </summary>
        public int OrderNumber { get; set; }
        public long? IncidentId { get; set; }
        public long? DraftSequenceId { get; set; }

        /// <summary>A clip needs both its start and its end time.</summary>
        public bool IsValid => StartTime.HasValue && EndTime.HasValue;
    }
}

namespace VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentSequence
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentSequence;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Common;

    public class DtoIncidentSequenceResponse : DtoResponseBase<DtoIncidentSequence> { }

    public class DtoIncidentSequenceListResponse : DtoResponseBase<List<DtoIncidentSequence>> { }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentCall
{

    /// <summary>
    /// A call record of an incident: three optional times and free notes. The times are separate
    /// nullables with no order check between them.
    /// </summary>
    public class DtoIncidentCall : ADtoBaseEntity
    {
        public DateTime? Called { get; set; }
        public DateTime? Arrived { get; set; }
        public DateTime? Departed { get; set; }
        public string Notes { get; set; }
        public long? IncidentId { get; set; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentCall
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentCall;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Common;

    public class DtoIncidentCallResponse : DtoResponseBase<DtoIncidentCall> { }

    public class DtoIncidentCallListResponse : DtoResponseBase<List<DtoIncidentCall>> { }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Implementations.DynamicalDataTypesAndOptions
{

    /// <summary>
    /// The option record used for an incident's Type, Status and Category1 to Category5 (see
    /// DtoIncident). It has one value slot per kind (int, string, decimal, bool) plus naming text;
    /// nothing here marks which slot is in use, and unused value-type slots read 0 or false.
    /// </summary>
    public class DtoDynamicalDataTypesAndOptions : ADtoBaseEntity
    {
        public int ValueInt { get; set; }
        public string ValueStr { get; set; }
        public decimal ValueDecimal { get; set; }
        public bool ValueBool { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// ClassOfData and ClassOfDataint are separate string and int properties; neither is
        /// derived from the other.
        /// </summary>
        public string ClassOfData { get; set; }
        public int ClassOfDataint { get; set; }
        public string CustomAction { get; set; }
        public string TypeOfItemStr { get; set; }
        /// <summary>
        /// Holds a System.Type next to its text form TypeOfItemStr; the two are set independently,
        /// and nothing here keeps them in step.
        /// </summary>
        public Type TypeOfItem { get; set; }
        /// <summary>
        /// Nullable, so an unknown count (null) stays distinct from zero.
        /// </summary>
        public int? NumberOfForeignReferences { get; set; }
        public string EntityScopeStr { get; set; }
        public string PropertyScopeStr { get; set; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoResponseObjectModels.DynamicalDataTypesAndOptions
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.DynamicalDataTypesAndOptions;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Common;

    public class DtoDynamicalDataTypesAndOptionsResponse : DtoResponseBase<DtoDynamicalDataTypesAndOptions> { }

    public class DtoDynamicalDataTypesAndOptionsListResponse : DtoResponseBase<List<DtoDynamicalDataTypesAndOptions>> { }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Implementations.DraftSequence
{

    /// <summary>
    /// A titled draft with a time stamp, a description and a user identifier kept as a string; none
    /// of these is checked here.
    /// </summary>
    public class DtoDraftSequence : ADtoBaseEntity
    {
        public string Title { get; set; }
        public DateTime? TimeStamp { get; set; }
        public string Description { get; set; }
        public string DraftSequenceIdentificationMsUSerId { get; set; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoResponseObjectModels.DraftSequence
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.DraftSequence;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Common;

    public class DtoDraftSequenceResponse : DtoResponseBase<DtoDraftSequence> { }

    public class DtoDraftSequenceListResponse : DtoResponseBase<List<DtoDraftSequence>> { }
}

namespace VideoOS.IM.Common.Dto.DtoModels.Implementations.Incident
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.DynamicalDataTypesAndOptions;
    /// <summary>
    /// The incident record. Type, Status and Category1 to Category5 each appear as a nullable long
    /// id beside a DtoDynamicalDataTypesAndOptions object, and Type and Status also as text. These
    /// are separate settable properties, so an object can carry the id without the nested record,
    /// or the reverse.
    /// </summary>
    public class DtoIncident : VideoOS.IM.Common.Dto.DtoModels.Abstractions.Incident.ADtoIncident
    {
        /// <summary>
        /// ReferenceStr is a separate text form; neither value is derived from the other here.
        /// </summary>
        public long Reference { get; set; }
        public string ReferenceStr { get; set; }
        public string TypeStr { get; set; }
        public long? TypeId { get; set; }
        public DtoDynamicalDataTypesAndOptions Type { get; set; }
        public string StatusStr { get; set; }
        public long? StatusId { get; set; }
        public DtoDynamicalDataTypesAndOptions Status { get; set; }
        /// <summary>
        /// Start and End are nullable and unchecked against each other, and StartStr is not
        /// computed from Start. Time and Date are further separate nullables, not derived from
        /// Start or End.
        /// </summary>
        public DateTime? Start { get; set; }
        public string StartStr { get; set; }
        public DateTime? End { get; set; }
        public TimeSpan? Time { get; set; }
        public DateTime? Date { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Extension slots: three each of long, string, bool, decimal, DateTime? and JSON text,
        /// every slot with a _Title and a _Desc string; the DateTime and JSON slots also carry a
        /// _Configuration string. Unused long, bool and decimal slots read 0 or false, while unused
        /// DateTime, string and JSON slots read null.
        /// </summary>
        public long ExtPropLong1 { get; set; }
        public string ExtPropLong1_Title { get; set; }
        public string ExtPropLong1_Desc { get; set; }
        public long ExtPropLong2 { get; set; }
        public string ExtPropLong2_Title { get; set; }
        public string ExtPropLong2_Desc { get; set; }
        public long ExtPropLong3 { get; set; }
        public string ExtPropLong3_Title { get; set; }
        public string ExtPropLong3_Desc { get; set; }
        public string ExtPropString1 { get; set; }
        public string ExtPropString1_Title { get; set; }
        public string ExtPropString1_Desc { get; set; }
        public string ExtPropString2 { get; set; }
        public string ExtPropString2_Title { get; set; }
        public string ExtPropString2_Desc { get; set; }
        public string ExtPropString3 { get; set; }
        public string ExtPropString3_Title { get; set; }
        public string ExtPropString3_Desc { get; set; }
        public bool ExtPropBool1 { get; set; }
        public string ExtPropBool1_Title { get; set; }
        public string ExtPropBool1_Desc { get; set; }
        public bool ExtPropBool2 { get; set; }
        public string ExtPropBool2_Title { get; set; }
        public string ExtPropBool2_Desc { get; set; }
        public bool ExtPropBool3 { get; set; }
        public string ExtPropBool3_Title { get; set; }
        public string ExtPropBool3_Desc { get; set; }
        public decimal ExtPropDecimal1 { get; set; }
        public string ExtPropDecimal1_Title { get; set; }
        public string ExtPropDecimal1_Desc { get; set; }
        public decimal ExtPropDecimal2 { get; set; }
        public string ExtPropDecimal2_Title { get; set; }
        public string ExtPropDecimal2_Desc { get; set; }
        public decimal ExtPropDecimal3 { get; set; }
        public string ExtPropDecimal3_Title { get; set; }
        public string ExtPropDecimal3_Desc { get; set; }
        public DateTime? ExtPropDateTime1 { get; set; }
        public string ExtPropDateTime1_Title { get; set; }
        public string ExtPropDateTime1_Desc { get; set; }
        public string ExtPropDateTime1_Configuration { get; set; }
        public DateTime? ExtPropDateTime2 { get; set; }
        public string ExtPropDateTime2_Title { get; set; }
        public string ExtPropDateTime2_Desc { get; set; }
        public string ExtPropDateTime2_Configuration { get; set; }
        public DateTime? ExtPropDateTime3 { get; set; }
        public string ExtPropDateTime3_Title { get; set; }
        public string ExtPropDateTime3_Desc { get; set; }
        public string ExtPropDateTime3_Configuration { get; set; }
        public string ExtPropJSon1 { get; set; }
        public string ExtPropJSon1_Title { get; set; }
        public string ExtPropJSon1_Desc { get; set; }
        public string ExtPropJSon1_Configuration { get; set; }
        public string ExtPropJSon2 { get; set; }
        public string ExtPropJSon2_Title { get; set; }
        public string ExtPropJSon2_Desc { get; set; }
        public string ExtPropJSon2_Configuration { get; set; }
        public string ExtPropJSon3 { get; set; }
        public string ExtPropJSon3_Title { get; set; }
        public string ExtPropJSon3_Desc { get; set; }
        public string ExtPropJSon3_Configuration { get; set; }
        /// <summary>
        /// Two group-level JSON configuration strings beside the per-slot ones; nothing here parses
        /// them.
        /// </summary>
        public string ExtendedPropsGroup1_JSonConfiguration { get; set; }
        public string ExtendedPropsGroup2_JSonConfiguration { get; set; }
        public long? Category1Id { get; set; }
        public DtoDynamicalDataTypesAndOptions Category1 { get; set; }
        public long? Category2Id { get; set; }
        public DtoDynamicalDataTypesAndOptions Category2 { get; set; }
        public long? Category3Id { get; set; }
        public DtoDynamicalDataTypesAndOptions Category3 { get; set; }
        public long? Category4Id { get; set; }
        public DtoDynamicalDataTypesAndOptions Category4 { get; set; }
        public long? Category5Id { get; set; }
        public DtoDynamicalDataTypesAndOptions Category5 { get; set; }
        /// <summary>
        /// A stored count, not computed: this class holds no list of sequences for it to follow.
        /// </summary>
        public int SequencesCount { get; set; }
        public string DynamicLockerStatusStrDb1 { get; set; }
        public string DynamicLockerStatusStrDb2 { get; set; }
    }
}

namespace VideoOS.IM.Common.Dto.DtoResponseObjectModels.Incident
{
    using VideoOS.IM.Common.Dto.DtoModels.Implementations.Incident;
    using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Common;

    public class DtoIncidentResponse : DtoResponseBase<DtoIncident> { }

    /// <summary>
    /// Only the list response adds paging: PagingObject travels beside Value, while the
    /// single-incident response has none.
    /// </summary>
    public class DtoIncidentListResponse : DtoResponseBase<List<DtoIncident>> { public DtoPaging PagingObject { get; set; } }
}

