/*
 * Translates between the server's repository models and the shared DTO models, in both directions,
 * for global settings, incident activity logs, comments, sequences, calls, dynamical data types
 * and options, draft sequences, incidents and paging. Every method is a static extension overload
 * named Convert, so the compiler picks the direction and shape from the static type of the
 * argument, and callers can write repoObj.Convert() or dtoResponse.Convert(). Each entity has the
 * same ladder of overloads. A single-object mapper assigns properties one by one, a list mapper
 * loops over it, and response mappers copy Message, MessageDescription and Success and pass Value
 * to the single or list mapper. No state is kept between calls, and every call with a non-null
 * argument builds new result objects.
 */
using VideoOS.IM.Common.Dto.DtoModels.Implementations.GlobalSettings;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentActivityLog;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentComment;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentSequence;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentCall;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.DynamicalDataTypesAndOptions;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.DraftSequence;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.Incident;

using VideoOS.IM.Common.Dto.DtoResponseObjectModels.GlobalSettings;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentActivityLog;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentComment;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentSequence;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.IncidentCall;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.DynamicalDataTypesAndOptions;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.DraftSequence;
using VideoOS.IM.Common.Dto.DtoResponseObjectModels.Incident;

using VideoOS.IM.Server.RepositoryModel.Model.Implementations.GlobalSettings;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentActivityLog;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentComment;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentSequence;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentCall;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DynamicalDataTypesAndOptions;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DraftSequence;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;

using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;

using System.Collections.Generic;
using System.Linq;

namespace VideoOS.IM.Server.DataMapper.CustomMapperFramework
{
  /// <summary>
  /// Has no fields. The class is static and not partial, so an unqualified Convert call inside it
  /// resolves only among the overloads written here. Adding an entity means adding its whole set of
  /// overloads with argument types distinct from the existing ones, or calls become ambiguous.
  /// </summary>
  public static class MyMapper
  {
    /// <summary>
    /// Returns null for a null repository object. Otherwise it creates a DtoGlobalSettings with Id,
    /// SystemString, the audit fields (creator and modifier ids and names, creation and
    /// modification times), the GlobalSettingsIndentificator key and the ValueJSon string, which is
    /// handed over as stored and not parsed here.
    /// </summary>
    public static DtoGlobalSettings Convert(this RepoGlobalSettings inObj)
    {
      DtoGlobalSettings res = null;
      if (inObj != null)
      {
        // The object initializer does not require every property, so a property added to both
        // models is silently left at its default until it is added here and in the reverse
        // initializer further down.
        res = new DtoGlobalSettings(){ CreatedUserName = inObj.CreatedUserName, CreatedUserId = inObj.CreatedUserId, GlobalSettingsIndentificator = inObj.GlobalSettingsIndentificator, Id = inObj.Id, ModifiedUserId = inObj.ModifiedUserId, ModifiedUserName = inObj.ModifiedUserName, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, ValueJSon = inObj.ValueJSon};

      }
      return res;
    }

    /// <summary>
    /// A null list gives null, but an empty list gives a new empty list, so callers can still tell
    /// "no list" from "no items". Null entries are dropped instead of mapped, so [a, null, b]
    /// becomes [a', b'] with b' moved to index 1. The other items keep their order.
    /// </summary>
    public static List<DtoGlobalSettings> Convert(this List<RepoGlobalSettings> inObj)
    {
      List<DtoGlobalSettings> res = null;
      if (inObj != null)
      {
        res = new List<DtoGlobalSettings>();
        // With zero items the loop is skipped and the empty list created just above is returned as
        // it is.
        if (inObj.Any())
        {
          foreach (RepoGlobalSettings item in inObj)
          {
            if (item != null)
            {
              // Binds to the single-object overload because item is statically RepoGlobalSettings,
              // so this call cannot recurse into the list overload it sits in.
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Mirrors the mapper above with the same ten properties. A DTO converted to the repository
    /// model and back holds the same values for each listed property. Id and the audit fields pass
    /// through unchanged, so whatever the DTO carries is what the repository model receives.
    /// </summary>
    public static RepoGlobalSettings Convert(this DtoGlobalSettings inObj)
    {
      RepoGlobalSettings res = null;
      if (inObj != null)
      {
        res = new RepoGlobalSettings() { CreatedUserName = inObj.CreatedUserName, CreatedUserId = inObj.CreatedUserId, GlobalSettingsIndentificator = inObj.GlobalSettingsIndentificator, Id = inObj.Id, ModifiedUserId = inObj.ModifiedUserId, ModifiedUserName = inObj.ModifiedUserName, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, ValueJSon = inObj.ValueJSon};

      }
      return res;
    }

    /// <summary>
    /// Follows the same rules as the repository-to-DTO list mapper: null gives null, empty gives
    /// empty, and null DTO entries are skipped, so a list of three with one null yields two
    /// repository objects.
    /// </summary>
    public static List<RepoGlobalSettings> Convert(this List<DtoGlobalSettings> inObj)
    {
      List<RepoGlobalSettings> res = null;
      if (inObj != null)
      {
        res = new List<RepoGlobalSettings>();
        if (inObj.Any())
        {
          foreach (DtoGlobalSettings item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Wraps a single repository result for the DTO side. The three status fields are copied as
    /// they are, and Value is mapped even when Success is false. A null Value stays null because
    /// the single-object overload returns null for it.
    /// </summary>
    public static DtoGlobalSettingsResponse Convert(this RepositoryResponseBase<RepoGlobalSettings> inObj)
    {
      DtoGlobalSettingsResponse res = null;
      if (inObj != null)
      {
        res = new DtoGlobalSettingsResponse(){ Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// The repository wrapper holds Value as an IEnumerable, but the list overloads take a List.
    /// ToList() is needed for a matching overload, and it enumerates the sequence once here. A null
    /// Value makes ?. yield a null List, and the list mapper returns null, so the DTO Value becomes
    /// null rather than empty.
    /// </summary>
    public static DtoGlobalSettingsListResponse Convert(this RepositoryResponseBase<IEnumerable<RepoGlobalSettings>> inObj)
    {
      DtoGlobalSettingsListResponse res = null;
      if (inObj != null)
      {
        // No paging object is set on this list response. Only the incident list response in this
        // class fills one.
        res = new DtoGlobalSettingsListResponse() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value?.ToList())};

      }
      return res;
    }



    /// <summary>
    /// Turns a DTO response back into the repository wrapper with the same three status fields.
    /// Value goes through the DTO-to-repository overload, so a null DTO value gives a null
    /// repository value.
    /// </summary>
    public static RepositoryResponseBase<RepoGlobalSettings> Convert(this DtoGlobalSettingsResponse inObj)
    {
      RepositoryResponseBase<RepoGlobalSettings> res = null;
      if (inObj != null)
      {
        res = new RepositoryResponseBase<RepoGlobalSettings>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Creates the wrapper with the status fields first and sets Value afterwards. The List
    /// returned by the list mapper is stored in the IEnumerable-typed Value, and null DTO entries
    /// are dropped on the way.
    /// </summary>
    public static RepositoryResponseBase<IEnumerable<RepoGlobalSettings>> Convert(this DtoGlobalSettingsListResponse inObj)
    {
      RepositoryResponseBase<IEnumerable<RepoGlobalSettings>> res = null;
      if (inObj != null)
      {
        RepositoryResponseBase<IEnumerable<RepoGlobalSettings>> resOut = new RepositoryResponseBase<IEnumerable<RepoGlobalSettings>>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success};

        // ToList() is applied whatever collection type the DTO exposes, so the list mapper always
        // receives a List of DtoGlobalSettings. A null Value goes through as null.
        resOut.Value =Convert(inObj.Value?.ToList()); 

        res = resOut;
        
      }
      return res;
    }





    /// <summary>
    /// Maps one activity-log entry. Besides Id, IncidentId and the audit fields, it carries
    /// Description, EntityId, EntityType, TimeOfActivityLog, and the JsonOldValues and
    /// JsonNewValues strings, which are passed through without being parsed or compared.
    /// </summary>
    public static DtoIncidentActivityLog Convert(this RepoIncidentActivityLog inObj)
    {
      DtoIncidentActivityLog res = null;
      if (inObj != null)
      {
        // TimeOfActivityLog is copied on its own and is not derived from TimeCreated or
        // TimeModified, so the three times can differ in the result exactly as they differ in the
        // source.
        res = new DtoIncidentActivityLog() { IncidentId = inObj.IncidentId, Id = inObj.Id, CreatedUserId = inObj.CreatedUserId, Description = inObj.Description, EntityId = inObj.EntityId, EntityType = inObj.EntityType, JsonNewValues = inObj.JsonNewValues, JsonOldValues = inObj.JsonOldValues, ModifiedUserId = inObj.ModifiedUserId, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, TimeOfActivityLog = inObj.TimeOfActivityLog, CreatedUserName = inObj.CreatedUserName, ModifiedUserName = inObj.ModifiedUserName};

      }
      return res;
    }

    /// <summary>
    /// An activity log read as [entry1, null, entry2] comes back as two DTOs in the same order. A
    /// null list comes back null, and an empty one comes back as a new empty list.
    /// </summary>
    public static List<DtoIncidentActivityLog> Convert(this List<RepoIncidentActivityLog> inObj)
    {
      List<DtoIncidentActivityLog> res = null;
      if (inObj != null)
      {
        res = new List<DtoIncidentActivityLog>();
        if (inObj.Any())
        {
          foreach (RepoIncidentActivityLog item in inObj)
          {
            if (item != null)
            {
              // Each entry is mapped independently, so one entry's JsonOldValues or JsonNewValues
              // never affects another entry.
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Reverse of the entry mapper with the same fifteen properties. The two user-name assignments
    /// appear in the opposite order, but each still reads the same-named property of inObj.
    /// </summary>
    public static RepoIncidentActivityLog Convert(this DtoIncidentActivityLog inObj)
    {
      RepoIncidentActivityLog res = null;
      if (inObj != null)
      {
        res = new RepoIncidentActivityLog() { IncidentId = inObj.IncidentId, Id = inObj.Id, CreatedUserId = inObj.CreatedUserId, Description = inObj.Description, EntityId = inObj.EntityId, EntityType = inObj.EntityType, JsonNewValues = inObj.JsonNewValues, JsonOldValues = inObj.JsonOldValues, ModifiedUserId = inObj.ModifiedUserId, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, TimeOfActivityLog = inObj.TimeOfActivityLog, ModifiedUserName = inObj.ModifiedUserName, CreatedUserName = inObj.CreatedUserName};

      }
      return res;
    }

    /// <summary>
    /// Rebuilds the repository list from DTO entries. Null entries are skipped, and the order of
    /// the remaining entries is kept.
    /// </summary>
    public static List<RepoIncidentActivityLog> Convert(this List<DtoIncidentActivityLog> inObj)
    {
      List<RepoIncidentActivityLog> res = null;
      if (inObj != null)
      {
        res = new List<RepoIncidentActivityLog>();
        if (inObj.Any())
        {
          foreach (DtoIncidentActivityLog item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// A single-entry result keeps its status fields. Its Value is null whenever the repository
    /// Value is null, regardless of Success.
    /// </summary>
    public static DtoIncidentActivityLogResponse Convert(this RepositoryResponseBase<RepoIncidentActivityLog> inObj)
    {
      DtoIncidentActivityLogResponse res = null;
      if (inObj != null)
      {
        res = new DtoIncidentActivityLogResponse(){ Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Materializes the repository sequence with ToList() before mapping. A Value of two entries
    /// yields a DTO list of two, and a null Value yields a null DTO list.
    /// </summary>
    public static DtoIncidentActivityLogListResponse Convert(this RepositoryResponseBase<IEnumerable<RepoIncidentActivityLog>> inObj)
    {
      DtoIncidentActivityLogListResponse res = null;
      if (inObj != null)
      {
        res = new DtoIncidentActivityLogListResponse() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value?.ToList())};

      }
      return res;
    }



    /// <summary>
    /// Maps the DTO response back for the repository layer. The Value entry goes through the
    /// DTO-to-repository entry mapper above.
    /// </summary>
    public static RepositoryResponseBase<RepoIncidentActivityLog> Convert(this DtoIncidentActivityLogResponse inObj)
    {
      RepositoryResponseBase<RepoIncidentActivityLog> res = null;
      if (inObj != null)
      {
        res = new RepositoryResponseBase<RepoIncidentActivityLog>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Status fields are set in the initializer and Value in a separate statement. The resulting
    /// Value is a List, stored behind the IEnumerable type.
    /// </summary>
    public static RepositoryResponseBase<IEnumerable<RepoIncidentActivityLog>> Convert(this DtoIncidentActivityLogListResponse inObj)
    {
      RepositoryResponseBase<IEnumerable<RepoIncidentActivityLog>> res = null;
      if (inObj != null)
      {
        RepositoryResponseBase<IEnumerable<RepoIncidentActivityLog>> resOut = new RepositoryResponseBase<IEnumerable<RepoIncidentActivityLog>>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success};

        resOut.Value =Convert(inObj.Value?.ToList()); 

        res = resOut;
        
      }
      return res;
    }





    /// <summary>
    /// Maps one incident comment: Id, IncidentId, the Comment text, User and the audit fields. User
    /// is assigned directly rather than through a Convert overload, so the two models must declare
    /// assignable types for it.
    /// </summary>
    public static DtoIncidentComment Convert(this RepoIncidentComment inObj)
    {
      DtoIncidentComment res = null;
      if (inObj != null)
      {
        res = new DtoIncidentComment() { Id = inObj.Id, Comment = inObj.Comment, CreatedUserId = inObj.CreatedUserId, IncidentId = inObj.IncidentId, ModifiedUserId = inObj.ModifiedUserId, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, User = inObj.User, CreatedUserName = inObj.CreatedUserName, ModifiedUserName = inObj.ModifiedUserName};

      }
      return res;
    }

    /// <summary>
    /// For comment lists, a null list gives null, an empty list gives an empty list, and null
    /// entries disappear from the result.
    /// </summary>
    public static List<DtoIncidentComment> Convert(this List<RepoIncidentComment> inObj)
    {
      List<DtoIncidentComment> res = null;
      if (inObj != null)
      {
        res = new List<DtoIncidentComment>();
        if (inObj.Any())
        {
          foreach (RepoIncidentComment item in inObj)
          {
            if (item != null)
            {
              // Resolves to the single-comment overload from the static type of item.
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Reverse comment mapper with the same eleven properties, including the directly assigned User
    /// value.
    /// </summary>
    public static RepoIncidentComment Convert(this DtoIncidentComment inObj)
    {
      RepoIncidentComment res = null;
      if (inObj != null)
      {
        res = new RepoIncidentComment() { Id = inObj.Id, Comment = inObj.Comment, CreatedUserId = inObj.CreatedUserId, IncidentId = inObj.IncidentId, ModifiedUserId = inObj.ModifiedUserId, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, User = inObj.User, ModifiedUserName = inObj.ModifiedUserName, CreatedUserName = inObj.CreatedUserName};

      }
      return res;
    }

    /// <summary>
    /// Maps DTO comments back one by one, skipping nulls. Two comments and one null in the input
    /// give two repository comments.
    /// </summary>
    public static List<RepoIncidentComment> Convert(this List<DtoIncidentComment> inObj)
    {
      List<RepoIncidentComment> res = null;
      if (inObj != null)
      {
        res = new List<RepoIncidentComment>();
        if (inObj.Any())
        {
          foreach (DtoIncidentComment item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Wraps a single comment result. Message, MessageDescription and Success are copied, and Value
    /// goes through the single-comment mapper.
    /// </summary>
    public static DtoIncidentCommentResponse Convert(this RepositoryResponseBase<RepoIncidentComment> inObj)
    {
      DtoIncidentCommentResponse res = null;
      if (inObj != null)
      {
        res = new DtoIncidentCommentResponse(){ Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// The comment list response type here is DtoIncidentEvidenceListResponse. Its Value is filled
    /// by the comment list mapper, so it holds DtoIncidentComment items, and the reverse overload
    /// below accepts the same type.
    /// </summary>
    public static DtoIncidentEvidenceListResponse Convert(this RepositoryResponseBase<IEnumerable<RepoIncidentComment>> inObj)
    {
      DtoIncidentEvidenceListResponse res = null;
      if (inObj != null)
      {
        res = new DtoIncidentEvidenceListResponse() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value?.ToList())};

      }
      return res;
    }



    /// <summary>
    /// Converts a single-comment DTO response back. A null comment inside it becomes a null
    /// repository Value.
    /// </summary>
    public static RepositoryResponseBase<RepoIncidentComment> Convert(this DtoIncidentCommentResponse inObj)
    {
      RepositoryResponseBase<RepoIncidentComment> res = null;
      if (inObj != null)
      {
        res = new RepositoryResponseBase<RepoIncidentComment>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Accepts DtoIncidentEvidenceListResponse and rebuilds a repository comment list from its
    /// Value, dropping any null entries.
    /// </summary>
    public static RepositoryResponseBase<IEnumerable<RepoIncidentComment>> Convert(this DtoIncidentEvidenceListResponse inObj)
    {
      RepositoryResponseBase<IEnumerable<RepoIncidentComment>> res = null;
      if (inObj != null)
      {
        RepositoryResponseBase<IEnumerable<RepoIncidentComment>> resOut = new RepositoryResponseBase<IEnumerable<RepoIncidentComment>>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success};

        resOut.Value =Convert(inObj.Value?.ToList()); 

        res = resOut;
        
      }
      return res;
    }





    /// <summary>
    /// Maps one incident sequence: CameraId and CameraTitle, StartTime and EndTime, OrderNumber,
    /// IncidentId, DraftSequenceId, the audit fields, and the
    /// FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog flag, which is copied
    /// in both directions like any other property.
    /// </summary>
    public static DtoIncidentSequence Convert(this RepoIncidentSequence inObj)
    {
      DtoIncidentSequence res = null;
      if (inObj != null)
      {
        // StartTime, EndTime and OrderNumber are copied as given. Their relation is not checked,
        // and nothing is renumbered here.
        res = new DtoIncidentSequence() { TimeModified = inObj.TimeModified, TimeCreated = inObj.TimeCreated, SystemString = inObj.SystemString, ModifiedUserId = inObj.ModifiedUserId, IncidentId = inObj.IncidentId, CameraId = inObj.CameraId, CameraTitle = inObj.CameraTitle, DraftSequenceId = inObj.DraftSequenceId, CreatedUserId = inObj.CreatedUserId, StartTime = inObj.StartTime, Id = inObj.Id, OrderNumber = inObj.OrderNumber, EndTime = inObj.EndTime, CreatedUserName = inObj.CreatedUserName, ModifiedUserName = inObj.ModifiedUserName, FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog = inObj.FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog};

      }
      return res;
    }

    /// <summary>
    /// Skipping null entries moves later items down. Positions in the result can therefore differ
    /// from the input, while each item's OrderNumber is copied unchanged.
    /// </summary>
    public static List<DtoIncidentSequence> Convert(this List<RepoIncidentSequence> inObj)
    {
      List<DtoIncidentSequence> res = null;
      if (inObj != null)
      {
        res = new List<DtoIncidentSequence>();
        if (inObj.Any())
        {
          foreach (RepoIncidentSequence item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Reverse sequence mapper carrying the same sixteen properties, including the FlagNoDb_ flag,
    /// back to the repository model.
    /// </summary>
    public static RepoIncidentSequence Convert(this DtoIncidentSequence inObj)
    {
      RepoIncidentSequence res = null;
      if (inObj != null)
      {
        res = new RepoIncidentSequence() { TimeModified = inObj.TimeModified, TimeCreated = inObj.TimeCreated, SystemString = inObj.SystemString, ModifiedUserId = inObj.ModifiedUserId, IncidentId = inObj.IncidentId, CameraId = inObj.CameraId, CameraTitle = inObj.CameraTitle, DraftSequenceId = inObj.DraftSequenceId, CreatedUserId = inObj.CreatedUserId, StartTime = inObj.StartTime, Id = inObj.Id, OrderNumber = inObj.OrderNumber, EndTime = inObj.EndTime, ModifiedUserName = inObj.ModifiedUserName, CreatedUserName = inObj.CreatedUserName, FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog = inObj.FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog};

      }
      return res;
    }

    /// <summary>
    /// Maps DTO sequences back in input order, leaving out nulls. Five entries with one null give
    /// four repository sequences.
    /// </summary>
    public static List<RepoIncidentSequence> Convert(this List<DtoIncidentSequence> inObj)
    {
      List<RepoIncidentSequence> res = null;
      if (inObj != null)
      {
        res = new List<RepoIncidentSequence>();
        if (inObj.Any())
        {
          foreach (DtoIncidentSequence item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Wraps one sequence result. Value is mapped even if Success is false, so a failed response
    /// can still carry a converted sequence.
    /// </summary>
    public static DtoIncidentSequenceResponse Convert(this RepositoryResponseBase<RepoIncidentSequence> inObj)
    {
      DtoIncidentSequenceResponse res = null;
      if (inObj != null)
      {
        res = new DtoIncidentSequenceResponse(){ Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// ToList() turns the repository sequence into a List for the list mapper. A null Value makes
    /// the DTO Value null, not an empty list.
    /// </summary>
    public static DtoIncidentSequenceListResponse Convert(this RepositoryResponseBase<IEnumerable<RepoIncidentSequence>> inObj)
    {
      DtoIncidentSequenceListResponse res = null;
      if (inObj != null)
      {
        res = new DtoIncidentSequenceListResponse() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value?.ToList())};

      }
      return res;
    }



    /// <summary>
    /// Converts a single-sequence DTO response back to the repository wrapper with the same status
    /// fields.
    /// </summary>
    public static RepositoryResponseBase<RepoIncidentSequence> Convert(this DtoIncidentSequenceResponse inObj)
    {
      RepositoryResponseBase<RepoIncidentSequence> res = null;
      if (inObj != null)
      {
        res = new RepositoryResponseBase<RepoIncidentSequence>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Rebuilds the repository sequence list from the DTO list. The List produced is exposed
    /// through the IEnumerable-typed Value.
    /// </summary>
    public static RepositoryResponseBase<IEnumerable<RepoIncidentSequence>> Convert(this DtoIncidentSequenceListResponse inObj)
    {
      RepositoryResponseBase<IEnumerable<RepoIncidentSequence>> res = null;
      if (inObj != null)
      {
        RepositoryResponseBase<IEnumerable<RepoIncidentSequence>> resOut = new RepositoryResponseBase<IEnumerable<RepoIncidentSequence>>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success};

        resOut.Value =Convert(inObj.Value?.ToList()); 

        res = resOut;
        
      }
      return res;
    }





    /// <summary>
    /// Maps one incident call record in thirteen assignments: the Called, Arrived and Departed
    /// values, Notes, IncidentId, Id, SystemString and the audit fields.
    /// </summary>
    public static DtoIncidentCall Convert(this RepoIncidentCall inObj)
    {
      DtoIncidentCall res = null;
      if (inObj != null)
      {
        // Called, Arrived and Departed are copied independently, with no ordering check between
        // them.
        res = new DtoIncidentCall() { Arrived = inObj.Arrived, Called = inObj.Called, CreatedUserId = inObj.CreatedUserId, Departed = inObj.Departed, Id = inObj.Id, IncidentId = inObj.IncidentId, ModifiedUserId = inObj.ModifiedUserId, Notes = inObj.Notes, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, CreatedUserName = inObj.CreatedUserName, ModifiedUserName = inObj.ModifiedUserName};

      }
      return res;
    }

    /// <summary>
    /// A null call list gives null and an empty one gives an empty list. Null call entries are left
    /// out of the result.
    /// </summary>
    public static List<DtoIncidentCall> Convert(this List<RepoIncidentCall> inObj)
    {
      List<DtoIncidentCall> res = null;
      if (inObj != null)
      {
        res = new List<DtoIncidentCall>();
        if (inObj.Any())
        {
          foreach (RepoIncidentCall item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Reverse call mapper with the same thirteen properties. Only the order of the two user-name
    /// assignments differs.
    /// </summary>
    public static RepoIncidentCall Convert(this DtoIncidentCall inObj)
    {
      RepoIncidentCall res = null;
      if (inObj != null)
      {
        res = new RepoIncidentCall() { Arrived = inObj.Arrived, Called = inObj.Called, CreatedUserId = inObj.CreatedUserId, Departed = inObj.Departed, Id = inObj.Id, IncidentId = inObj.IncidentId, ModifiedUserId = inObj.ModifiedUserId, Notes = inObj.Notes, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, ModifiedUserName = inObj.ModifiedUserName, CreatedUserName = inObj.CreatedUserName};

      }
      return res;
    }

    /// <summary>
    /// Maps DTO calls back, skipping nulls and keeping the order of the rest.
    /// </summary>
    public static List<RepoIncidentCall> Convert(this List<DtoIncidentCall> inObj)
    {
      List<RepoIncidentCall> res = null;
      if (inObj != null)
      {
        res = new List<RepoIncidentCall>();
        if (inObj.Any())
        {
          foreach (DtoIncidentCall item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Wraps a single call result, copying the status fields and mapping Value through the call
    /// mapper.
    /// </summary>
    public static DtoIncidentCallResponse Convert(this RepositoryResponseBase<RepoIncidentCall> inObj)
    {
      DtoIncidentCallResponse res = null;
      if (inObj != null)
      {
        res = new DtoIncidentCallResponse(){ Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Materializes the repository calls with ToList() and maps them. Three calls give a DTO list
    /// of three, and a null Value gives null.
    /// </summary>
    public static DtoIncidentCallListResponse Convert(this RepositoryResponseBase<IEnumerable<RepoIncidentCall>> inObj)
    {
      DtoIncidentCallListResponse res = null;
      if (inObj != null)
      {
        res = new DtoIncidentCallListResponse() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value?.ToList())};

      }
      return res;
    }



    /// <summary>
    /// Maps a single-call DTO response back for the repository layer.
    /// </summary>
    public static RepositoryResponseBase<RepoIncidentCall> Convert(this DtoIncidentCallResponse inObj)
    {
      RepositoryResponseBase<RepoIncidentCall> res = null;
      if (inObj != null)
      {
        res = new RepositoryResponseBase<RepoIncidentCall>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Builds the repository list response for calls. The status fields come first, and Value is
    /// then set from the DTO list with nulls removed.
    /// </summary>
    public static RepositoryResponseBase<IEnumerable<RepoIncidentCall>> Convert(this DtoIncidentCallListResponse inObj)
    {
      RepositoryResponseBase<IEnumerable<RepoIncidentCall>> res = null;
      if (inObj != null)
      {
        RepositoryResponseBase<IEnumerable<RepoIncidentCall>> resOut = new RepositoryResponseBase<IEnumerable<RepoIncidentCall>>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success};

        resOut.Value =Convert(inObj.Value?.ToList()); 

        res = resOut;
        
      }
      return res;
    }





    /// <summary>
    /// Maps one dynamical data type or option. It carries Name, Title and Description; ClassOfData
    /// and ClassOfDataint; TypeOfItem and TypeOfItemStr; EntityScopeStr and PropertyScopeStr;
    /// CustomAction; the value slots ValueBool, ValueDecimal, ValueInt and ValueStr; and
    /// NumberOfForeignReferences. Paired values such as TypeOfItem and TypeOfItemStr are copied
    /// separately and never recomputed from each other.
    /// </summary>
    public static DtoDynamicalDataTypesAndOptions Convert(this RepoDynamicalDataTypesAndOptions inObj)
    {
      DtoDynamicalDataTypesAndOptions res = null;
      if (inObj != null)
      {
        // All four value slots are copied whatever TypeOfItem says, so unused slots keep whatever
        // the source held.
        res = new DtoDynamicalDataTypesAndOptions() { CreatedUserId = inObj.CreatedUserId, ClassOfData = inObj.ClassOfData, ClassOfDataint = inObj.ClassOfDataint, CustomAction = inObj.CustomAction, Description = inObj.Description, EntityScopeStr = inObj.EntityScopeStr, Id = inObj.Id, ModifiedUserId = inObj.ModifiedUserId, Name = inObj.Name, PropertyScopeStr = inObj.PropertyScopeStr, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, Title = inObj.Title, TypeOfItem = inObj.TypeOfItem, TypeOfItemStr = inObj.TypeOfItemStr, ValueBool = inObj.ValueBool, ValueDecimal = inObj.ValueDecimal, ValueInt = inObj.ValueInt, ValueStr = inObj.ValueStr, CreatedUserName = inObj.CreatedUserName, ModifiedUserName = inObj.ModifiedUserName, NumberOfForeignReferences = inObj.NumberOfForeignReferences};

      }
      return res;
    }

    /// <summary>
    /// Maps a list of data types or options. Null items are skipped, and an empty input gives an
    /// empty list.
    /// </summary>
    public static List<DtoDynamicalDataTypesAndOptions> Convert(this List<RepoDynamicalDataTypesAndOptions> inObj)
    {
      List<DtoDynamicalDataTypesAndOptions> res = null;
      if (inObj != null)
      {
        res = new List<DtoDynamicalDataTypesAndOptions>();
        if (inObj.Any())
        {
          foreach (RepoDynamicalDataTypesAndOptions item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Reverse mapper with the same twenty-three properties. NumberOfForeignReferences is copied
    /// back too, so the count the DTO holds reaches the repository model unchanged.
    /// </summary>
    public static RepoDynamicalDataTypesAndOptions Convert(this DtoDynamicalDataTypesAndOptions inObj)
    {
      RepoDynamicalDataTypesAndOptions res = null;
      if (inObj != null)
      {
        res = new RepoDynamicalDataTypesAndOptions() { CreatedUserId = inObj.CreatedUserId, ClassOfData = inObj.ClassOfData, ClassOfDataint = inObj.ClassOfDataint, CustomAction = inObj.CustomAction, Description = inObj.Description, EntityScopeStr = inObj.EntityScopeStr, Id = inObj.Id, ModifiedUserId = inObj.ModifiedUserId, Name = inObj.Name, PropertyScopeStr = inObj.PropertyScopeStr, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, Title = inObj.Title, TypeOfItem = inObj.TypeOfItem, TypeOfItemStr = inObj.TypeOfItemStr, ValueBool = inObj.ValueBool, ValueDecimal = inObj.ValueDecimal, ValueInt = inObj.ValueInt, ValueStr = inObj.ValueStr, ModifiedUserName = inObj.ModifiedUserName, CreatedUserName = inObj.CreatedUserName, NumberOfForeignReferences = inObj.NumberOfForeignReferences};

      }
      return res;
    }

    /// <summary>
    /// Maps DTO data types or options back in order, dropping null entries.
    /// </summary>
    public static List<RepoDynamicalDataTypesAndOptions> Convert(this List<DtoDynamicalDataTypesAndOptions> inObj)
    {
      List<RepoDynamicalDataTypesAndOptions> res = null;
      if (inObj != null)
      {
        res = new List<RepoDynamicalDataTypesAndOptions>();
        if (inObj.Any())
        {
          foreach (DtoDynamicalDataTypesAndOptions item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Wraps a single data type or option result. Its status fields are copied as they are.
    /// </summary>
    public static DtoDynamicalDataTypesAndOptionsResponse Convert(this RepositoryResponseBase<RepoDynamicalDataTypesAndOptions> inObj)
    {
      DtoDynamicalDataTypesAndOptionsResponse res = null;
      if (inObj != null)
      {
        res = new DtoDynamicalDataTypesAndOptionsResponse(){ Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Uses ToList() on the repository sequence so that the list overload applies. A null Value
    /// maps to null.
    /// </summary>
    public static DtoDynamicalDataTypesAndOptionsListResponse Convert(this RepositoryResponseBase<IEnumerable<RepoDynamicalDataTypesAndOptions>> inObj)
    {
      DtoDynamicalDataTypesAndOptionsListResponse res = null;
      if (inObj != null)
      {
        res = new DtoDynamicalDataTypesAndOptionsListResponse() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value?.ToList())};

      }
      return res;
    }



    /// <summary>
    /// Converts a single data-type DTO response back to the repository wrapper.
    /// </summary>
    public static RepositoryResponseBase<RepoDynamicalDataTypesAndOptions> Convert(this DtoDynamicalDataTypesAndOptionsResponse inObj)
    {
      RepositoryResponseBase<RepoDynamicalDataTypesAndOptions> res = null;
      if (inObj != null)
      {
        res = new RepositoryResponseBase<RepoDynamicalDataTypesAndOptions>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Rebuilds the repository list response for data types and options. Value ends up as a List
    /// behind the IEnumerable type.
    /// </summary>
    public static RepositoryResponseBase<IEnumerable<RepoDynamicalDataTypesAndOptions>> Convert(this DtoDynamicalDataTypesAndOptionsListResponse inObj)
    {
      RepositoryResponseBase<IEnumerable<RepoDynamicalDataTypesAndOptions>> res = null;
      if (inObj != null)
      {
        RepositoryResponseBase<IEnumerable<RepoDynamicalDataTypesAndOptions>> resOut = new RepositoryResponseBase<IEnumerable<RepoDynamicalDataTypesAndOptions>>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success};

        resOut.Value =Convert(inObj.Value?.ToList()); 

        res = resOut;
        
      }
      return res;
    }





    /// <summary>
    /// Maps one draft sequence: Id, Title, Description, TimeStamp,
    /// DraftSequenceIdentificationMsUSerId and the audit fields. TimeStamp is a separate property
    /// from TimeCreated and TimeModified, and each is copied on its own.
    /// </summary>
    public static DtoDraftSequence Convert(this RepoDraftSequence inObj)
    {
      DtoDraftSequence res = null;
      if (inObj != null)
      {
        res = new DtoDraftSequence() { ModifiedUserId = inObj.ModifiedUserId, DraftSequenceIdentificationMsUSerId = inObj.DraftSequenceIdentificationMsUSerId, CreatedUserId = inObj.CreatedUserId, Description = inObj.Description, Id = inObj.Id, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, TimeStamp = inObj.TimeStamp, Title = inObj.Title, ModifiedUserName = inObj.ModifiedUserName, CreatedUserName = inObj.CreatedUserName};

      }
      return res;
    }

    /// <summary>
    /// A null draft list gives null, an empty one gives an empty list, and null drafts are skipped.
    /// </summary>
    public static List<DtoDraftSequence> Convert(this List<RepoDraftSequence> inObj)
    {
      List<DtoDraftSequence> res = null;
      if (inObj != null)
      {
        res = new List<DtoDraftSequence>();
        if (inObj.Any())
        {
          foreach (RepoDraftSequence item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Reverse draft-sequence mapper carrying the same twelve properties.
    /// </summary>
    public static RepoDraftSequence Convert(this DtoDraftSequence inObj)
    {
      RepoDraftSequence res = null;
      if (inObj != null)
      {
        res = new RepoDraftSequence() { ModifiedUserId = inObj.ModifiedUserId, DraftSequenceIdentificationMsUSerId = inObj.DraftSequenceIdentificationMsUSerId, CreatedUserId = inObj.CreatedUserId, Description = inObj.Description, Id = inObj.Id, SystemString = inObj.SystemString, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, TimeStamp = inObj.TimeStamp, Title = inObj.Title, ModifiedUserName = inObj.ModifiedUserName, CreatedUserName = inObj.CreatedUserName};

      }
      return res;
    }

    /// <summary>
    /// Maps DTO drafts back, keeping order and dropping nulls.
    /// </summary>
    public static List<RepoDraftSequence> Convert(this List<DtoDraftSequence> inObj)
    {
      List<RepoDraftSequence> res = null;
      if (inObj != null)
      {
        res = new List<RepoDraftSequence>();
        if (inObj.Any())
        {
          foreach (DtoDraftSequence item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Wraps a single draft result, with Value mapped by the draft mapper.
    /// </summary>
    public static DtoDraftSequenceResponse Convert(this RepositoryResponseBase<RepoDraftSequence> inObj)
    {
      DtoDraftSequenceResponse res = null;
      if (inObj != null)
      {
        res = new DtoDraftSequenceResponse(){ Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Materializes and maps the repository draft list. A null Value leads to a null DTO Value.
    /// </summary>
    public static DtoDraftSequenceListResponse Convert(this RepositoryResponseBase<IEnumerable<RepoDraftSequence>> inObj)
    {
      DtoDraftSequenceListResponse res = null;
      if (inObj != null)
      {
        res = new DtoDraftSequenceListResponse() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value?.ToList())};

      }
      return res;
    }



    /// <summary>
    /// Converts a single-draft DTO response back for the repository layer.
    /// </summary>
    public static RepositoryResponseBase<RepoDraftSequence> Convert(this DtoDraftSequenceResponse inObj)
    {
      RepositoryResponseBase<RepoDraftSequence> res = null;
      if (inObj != null)
      {
        res = new RepositoryResponseBase<RepoDraftSequence>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Builds the repository draft list response, with status fields first and then Value.
    /// </summary>
    public static RepositoryResponseBase<IEnumerable<RepoDraftSequence>> Convert(this DtoDraftSequenceListResponse inObj)
    {
      RepositoryResponseBase<IEnumerable<RepoDraftSequence>> res = null;
      if (inObj != null)
      {
        RepositoryResponseBase<IEnumerable<RepoDraftSequence>> resOut = new RepositoryResponseBase<IEnumerable<RepoDraftSequence>>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success};

        resOut.Value =Convert(inObj.Value?.ToList()); 

        res = resOut;
        
      }
      return res;
    }





    /// <summary>
    /// Unlike the other single-object mappers here, a null RepositoryPaging does not give null. res
    /// starts as a newly constructed DtoPaging, so a null input returns one with whatever defaults
    /// its constructor sets. A non-null input replaces it with one that carries the seven paging
    /// values.
    /// </summary>
    public static VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging.DtoPaging Convert(this VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging.RepositoryPaging inObj)
    {
      VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging.DtoPaging res = new VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging.DtoPaging();;
      if (inObj != null)
      {
        // Filters, FiltersType and Orders are assigned directly, not through a Convert call, so
        // both paging types must declare assignable types for them. TotalCount and TotalPages are
        // copied and not recomputed from CountPerPage.
        res = new VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging.DtoPaging() { CountPerPage = inObj.CountPerPage, Page = inObj.Page, TotalCount = inObj.TotalCount, TotalPages = inObj.TotalPages, Filters = inObj.Filters, FiltersType = inObj.FiltersType, Orders = inObj.Orders};

      }
      return res;
    }

    /// <summary>
    /// The reverse direction keeps the usual rule, null in and null out, so code that needs a
    /// RepositoryPaging must handle a null result itself.
    /// </summary>
    public static VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging.RepositoryPaging Convert(this VideoOS.IM.Common.Dto.DtoRequestObjectModels.Paging.DtoPaging inObj)
    {
      VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging.RepositoryPaging res = null;
      if (inObj != null)
      {
        res = new VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging.RepositoryPaging() { CountPerPage = inObj.CountPerPage, Page = inObj.Page, TotalCount = inObj.TotalCount, TotalPages = inObj.TotalPages, Filters = inObj.Filters, FiltersType = inObj.FiltersType, Orders = inObj.Orders};

      }
      return res;
    }





    /// <summary>
    /// Maps an incident together with its related lookups. Ids, dates, the Reference, Start, Status
    /// and Type strings, the audit fields, every ExtProp value with its _Desc and _Title companions
    /// (plus _Configuration for the DateTime and JSon slots) and both FlagNoDb_ flags are assigned
    /// directly. The Category1 to Category5, Type and Status objects each go through the matching
    /// single-object Convert overload of this class. Two kinds of value are derived rather than
    /// copied: SequencesCount and the DynamicLockerStatusStrDb1/Db2 pair.
    /// </summary>
    public static DtoIncident Convert(this RepoIncident inObj)
    {
      DtoIncident res = null;
      if (inObj != null)
      {
        // The Convert overload for each nested object is chosen from the static type of its
        // property, so changing one of those property types changes which mapper runs, or stops
        // compilation if none fits. SequencesCount is SequencesList?.Count ?? 0: a null list and
        // an empty list both give 0, and a list of 4 gives 4. SequencesList itself is not assigned
        // to the DTO.
        res = new DtoIncident() { 
          Category2Id = inObj.Category2Id, 
          Category2 = Convert(inObj.Category2), 
          Category4Id = inObj.Category4Id, 
          Category4 = Convert(inObj.Category4), 
          CreatedUserId = inObj.CreatedUserId, 
          Date = inObj.Date, 
          Description = inObj.Description, 
          End = inObj.End, 
          Id = inObj.Id, 
          Category3Id = inObj.Category3Id, 
          Category3 = Convert(inObj.Category3), 
          Category5Id = inObj.Category5Id, 
          Category5 = Convert(inObj.Category5), 
          ModifiedUserId = inObj.ModifiedUserId, 
          TypeId = inObj.TypeId, 
          Type = Convert(inObj.Type), 
          Reference = inObj.Reference, 
          ReferenceStr = inObj.ReferenceStr, 
          Category1Id = inObj.Category1Id, 
          Category1 = Convert(inObj.Category1), 
          Start = inObj.Start, 
          StartStr = inObj.StartStr, 
          StatusId = inObj.StatusId, 
          Status = Convert(inObj.Status), 
          StatusStr = inObj.StatusStr, 
          SequencesCount = inObj.SequencesList?.Count ?? 0, 
          SystemString = inObj.SystemString, 
          Time = inObj.Time, 
          TimeCreated = inObj.TimeCreated, 
          TimeModified = inObj.TimeModified, 
          TypeStr = inObj.TypeStr, 
          CreatedUserName = inObj.CreatedUserName, 
          ModifiedUserName = inObj.ModifiedUserName, 
          ExtendedPropsGroup1_JSonConfiguration = inObj.ExtendedPropsGroup1_JSonConfiguration, 
          ExtendedPropsGroup2_JSonConfiguration = inObj.ExtendedPropsGroup2_JSonConfiguration, 
          ExtPropBool1 = inObj.ExtPropBool1, 
          ExtPropBool1_Desc = inObj.ExtPropBool1_Desc, 
          ExtPropBool1_Title = inObj.ExtPropBool1_Title, 
          ExtPropBool2 = inObj.ExtPropBool2, 
          ExtPropBool2_Desc = inObj.ExtPropBool2_Desc, 
          ExtPropBool2_Title = inObj.ExtPropBool2_Title, 
          ExtPropBool3 = inObj.ExtPropBool3, 
          ExtPropBool3_Desc = inObj.ExtPropBool3_Desc, 
          ExtPropBool3_Title = inObj.ExtPropBool3_Title, 
          ExtPropDateTime1 = inObj.ExtPropDateTime1, 
          ExtPropDateTime1_Configuration = inObj.ExtPropDateTime1_Configuration, 
          ExtPropDateTime1_Desc = inObj.ExtPropDateTime1_Desc, 
          ExtPropDateTime1_Title = inObj.ExtPropDateTime1_Title, 
          ExtPropDateTime2 = inObj.ExtPropDateTime2, 
          ExtPropDateTime2_Configuration = inObj.ExtPropDateTime2_Configuration, 
          ExtPropDateTime2_Desc = inObj.ExtPropDateTime2_Desc, 
          ExtPropDateTime2_Title = inObj.ExtPropDateTime2_Title, 
          ExtPropDateTime3 = inObj.ExtPropDateTime3, 
          ExtPropDateTime3_Configuration = inObj.ExtPropDateTime3_Configuration, 
          ExtPropDateTime3_Desc = inObj.ExtPropDateTime3_Desc, 
          ExtPropDateTime3_Title = inObj.ExtPropDateTime3_Title, 
          ExtPropDecimal1 = inObj.ExtPropDecimal1, 
          ExtPropDecimal1_Desc = inObj.ExtPropDecimal1_Desc, 
          ExtPropDecimal1_Title = inObj.ExtPropDecimal1_Title, 
          ExtPropDecimal2 = inObj.ExtPropDecimal2, 
          ExtPropDecimal2_Desc = inObj.ExtPropDecimal2_Desc, 
          ExtPropDecimal2_Title = inObj.ExtPropDecimal2_Title, 
          ExtPropDecimal3 = inObj.ExtPropDecimal3, 
          ExtPropDecimal3_Desc = inObj.ExtPropDecimal3_Desc, 
          ExtPropDecimal3_Title = inObj.ExtPropDecimal3_Title, 
          ExtPropJSon1 = inObj.ExtPropJSon1, 
          ExtPropJSon1_Configuration = inObj.ExtPropJSon1_Configuration, 
          ExtPropJSon1_Desc = inObj.ExtPropJSon1_Desc, 
          ExtPropJSon1_Title = inObj.ExtPropJSon1_Title, 
          ExtPropJSon2 = inObj.ExtPropJSon2, 
          ExtPropJSon2_Configuration = inObj.ExtPropJSon2_Configuration, 
          ExtPropJSon2_Desc = inObj.ExtPropJSon2_Desc, 
          ExtPropJSon2_Title = inObj.ExtPropJSon2_Title, 
          ExtPropJSon3 = inObj.ExtPropJSon3, 
          ExtPropJSon3_Configuration = inObj.ExtPropJSon3_Configuration, 
          ExtPropJSon3_Desc = inObj.ExtPropJSon3_Desc, 
          ExtPropJSon3_Title = inObj.ExtPropJSon3_Title, 
          ExtPropLong1 = inObj.ExtPropLong1, 
          ExtPropLong1_Desc = inObj.ExtPropLong1_Desc, 
          ExtPropLong1_Title = inObj.ExtPropLong1_Title, 
          ExtPropLong2 = inObj.ExtPropLong2, 
          ExtPropLong2_Desc = inObj.ExtPropLong2_Desc, 
          ExtPropLong2_Title = inObj.ExtPropLong2_Title, 
          ExtPropLong3 = inObj.ExtPropLong3, 
          ExtPropLong3_Desc = inObj.ExtPropLong3_Desc, 
          ExtPropLong3_Title = inObj.ExtPropLong3_Title, 
          ExtPropString1 = inObj.ExtPropString1, 
          ExtPropString1_Desc = inObj.ExtPropString1_Desc, 
          ExtPropString1_Title = inObj.ExtPropString1_Title, 
          ExtPropString2 = inObj.ExtPropString2, 
          ExtPropString2_Desc = inObj.ExtPropString2_Desc, 
          ExtPropString2_Title = inObj.ExtPropString2_Title, 
          ExtPropString3 = inObj.ExtPropString3, 
          ExtPropString3_Desc = inObj.ExtPropString3_Desc, 
          ExtPropString3_Title = inObj.ExtPropString3_Title, 
          FlagNoDb_UserOpenedIncident = inObj.FlagNoDb_UserOpenedIncident, 
          FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog = inObj.FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog
        };
        // Both status strings follow the sequence count. A SequencesList of 3 items sets Db1 and
        // Db2 to "3 Videos in Incident", while a null or empty list sets both to "No Videos". The
        // text is fixed English built here.
        if((inObj?.SequencesList?.Count ?? 0) > 0)
        {
          // The count passed to string.Format is nullable, but the check above guarantees it is at
          // least 1 at this point, so the number always appears in the text.
          res.DynamicLockerStatusStrDb1 = string.Format("{0} Videos in Incident", (inObj?.SequencesList?.Count));
          res.DynamicLockerStatusStrDb2 = string.Format("{0} Videos in Incident", (inObj?.SequencesList?.Count));
        }
        else
        {
          res.DynamicLockerStatusStrDb1 = "No Videos";
          res.DynamicLockerStatusStrDb2 = "No Videos";
        }
      }
      return res;
    }

    /// <summary>
    /// Each incident in the list gets its own derived SequencesCount and status strings. Null
    /// incidents are skipped, and an empty input gives an empty list.
    /// </summary>
    public static List<DtoIncident> Convert(this List<RepoIncident> inObj)
    {
      List<DtoIncident> res = null;
      if (inObj != null)
      {
        res = new List<DtoIncident>();
        if (inObj.Any())
        {
          foreach (RepoIncident item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Carries the scalar fields and relation ids back, but not the nested Category1 to Category5,
    /// Type and Status objects, SequencesCount or the DynamicLockerStatusStrDb strings. A
    /// repository incident built here holds only the *Id values for those relations, and
    /// SequencesList is not assigned.
    /// </summary>
    public static RepoIncident Convert(this DtoIncident inObj)
    {
      RepoIncident res = null;
      if (inObj != null)
      {
        res = new RepoIncident() { Category2Id = inObj.Category2Id, Category4Id = inObj.Category4Id, CreatedUserId = inObj.CreatedUserId, Date = inObj.Date, Description = inObj.Description, End = inObj.End, Id = inObj.Id, Category3Id = inObj.Category3Id, Category5Id = inObj.Category5Id, ModifiedUserId = inObj.ModifiedUserId, TypeId = inObj.TypeId, Reference = inObj.Reference, ReferenceStr = inObj.ReferenceStr, Category1Id = inObj.Category1Id, Start = inObj.Start, StartStr = inObj.StartStr, StatusId = inObj.StatusId, StatusStr = inObj.StatusStr, SystemString = inObj.SystemString, Time = inObj.Time, TimeCreated = inObj.TimeCreated, TimeModified = inObj.TimeModified, TypeStr = inObj.TypeStr, ModifiedUserName = inObj.ModifiedUserName, CreatedUserName = inObj.CreatedUserName, ExtendedPropsGroup1_JSonConfiguration = inObj.ExtendedPropsGroup1_JSonConfiguration, ExtendedPropsGroup2_JSonConfiguration = inObj.ExtendedPropsGroup2_JSonConfiguration, ExtPropBool1 = inObj.ExtPropBool1, ExtPropBool1_Desc = inObj.ExtPropBool1_Desc, ExtPropBool1_Title = inObj.ExtPropBool1_Title, ExtPropBool2 = inObj.ExtPropBool2, ExtPropBool2_Desc = inObj.ExtPropBool2_Desc, ExtPropBool2_Title = inObj.ExtPropBool2_Title, ExtPropBool3 = inObj.ExtPropBool3, ExtPropBool3_Desc = inObj.ExtPropBool3_Desc, ExtPropBool3_Title = inObj.ExtPropBool3_Title, ExtPropDateTime1 = inObj.ExtPropDateTime1, ExtPropDateTime1_Configuration = inObj.ExtPropDateTime1_Configuration, ExtPropDateTime1_Desc = inObj.ExtPropDateTime1_Desc, ExtPropDateTime1_Title = inObj.ExtPropDateTime1_Title, ExtPropDateTime2 = inObj.ExtPropDateTime2, ExtPropDateTime2_Configuration = inObj.ExtPropDateTime2_Configuration, ExtPropDateTime2_Desc = inObj.ExtPropDateTime2_Desc, ExtPropDateTime2_Title = inObj.ExtPropDateTime2_Title, ExtPropDateTime3 = inObj.ExtPropDateTime3, ExtPropDateTime3_Configuration = inObj.ExtPropDateTime3_Configuration, ExtPropDateTime3_Desc = inObj.ExtPropDateTime3_Desc, ExtPropDateTime3_Title = inObj.ExtPropDateTime3_Title, ExtPropDecimal1 = inObj.ExtPropDecimal1, ExtPropDecimal1_Desc = inObj.ExtPropDecimal1_Desc, ExtPropDecimal1_Title = inObj.ExtPropDecimal1_Title, ExtPropDecimal2 = inObj.ExtPropDecimal2, ExtPropDecimal2_Desc = inObj.ExtPropDecimal2_Desc, ExtPropDecimal2_Title = inObj.ExtPropDecimal2_Title, ExtPropDecimal3 = inObj.ExtPropDecimal3, ExtPropDecimal3_Desc = inObj.ExtPropDecimal3_Desc, ExtPropDecimal3_Title = inObj.ExtPropDecimal3_Title, ExtPropJSon1 = inObj.ExtPropJSon1, ExtPropJSon1_Configuration = inObj.ExtPropJSon1_Configuration, ExtPropJSon1_Desc = inObj.ExtPropJSon1_Desc, ExtPropJSon1_Title = inObj.ExtPropJSon1_Title, ExtPropJSon2 = inObj.ExtPropJSon2, ExtPropJSon2_Configuration = inObj.ExtPropJSon2_Configuration, ExtPropJSon2_Desc = inObj.ExtPropJSon2_Desc, ExtPropJSon2_Title = inObj.ExtPropJSon2_Title, ExtPropJSon3 = inObj.ExtPropJSon3, ExtPropJSon3_Configuration = inObj.ExtPropJSon3_Configuration, ExtPropJSon3_Desc = inObj.ExtPropJSon3_Desc, ExtPropJSon3_Title = inObj.ExtPropJSon3_Title, ExtPropLong1 = inObj.ExtPropLong1, ExtPropLong1_Desc = inObj.ExtPropLong1_Desc, ExtPropLong1_Title = inObj.ExtPropLong1_Title, ExtPropLong2 = inObj.ExtPropLong2, ExtPropLong2_Desc = inObj.ExtPropLong2_Desc, ExtPropLong2_Title = inObj.ExtPropLong2_Title, ExtPropLong3 = inObj.ExtPropLong3, ExtPropLong3_Desc = inObj.ExtPropLong3_Desc, ExtPropLong3_Title = inObj.ExtPropLong3_Title, ExtPropString1 = inObj.ExtPropString1, ExtPropString1_Desc = inObj.ExtPropString1_Desc, ExtPropString1_Title = inObj.ExtPropString1_Title, ExtPropString2 = inObj.ExtPropString2, ExtPropString2_Desc = inObj.ExtPropString2_Desc, ExtPropString2_Title = inObj.ExtPropString2_Title, ExtPropString3 = inObj.ExtPropString3, ExtPropString3_Desc = inObj.ExtPropString3_Desc, ExtPropString3_Title = inObj.ExtPropString3_Title, FlagNoDb_UserOpenedIncident = inObj.FlagNoDb_UserOpenedIncident, FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog = inObj.FlagNoDb_ResavingUpdateingInSingleActivityLogNoNewOperatorActivityLog};

      }
      return res;
    }

    /// <summary>
    /// Maps DTO incidents back in order, dropping nulls. Each element passes through the reverse
    /// incident mapper above, so nested lookup objects are not carried over.
    /// </summary>
    public static List<RepoIncident> Convert(this List<DtoIncident> inObj)
    {
      List<RepoIncident> res = null;
      if (inObj != null)
      {
        res = new List<RepoIncident>();
        if (inObj.Any())
        {
          foreach (DtoIncident item in inObj)
          {
            if (item != null)
            {
              res.Add(Convert(item));
            }
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Wraps a single incident result. Value goes through the incident mapper, so the DTO gets its
    /// nested lookups, sequence count and status strings.
    /// </summary>
    public static DtoIncidentResponse Convert(this RepositoryResponseBase<RepoIncident> inObj)
    {
      DtoIncidentResponse res = null;
      if (inObj != null)
      {
        res = new DtoIncidentResponse(){ Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// PagingObject is converted alongside Value, so page numbers, totals, filters and orders from
    /// the repository reach the caller. This is the only list response in this class that fills a
    /// paging object.
    /// </summary>
    public static DtoIncidentListResponse Convert(this RepositoryResponseBase<IEnumerable<RepoIncident>> inObj)
    {
      DtoIncidentListResponse res = null;
      if (inObj != null)
      {
        res = new DtoIncidentListResponse() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value?.ToList()), PagingObject = Convert(inObj.PagingObject)};

      }
      return res;
    }



    /// <summary>
    /// Converts a single-incident DTO response back. The incident inside loses its nested objects
    /// and derived values, as described for the reverse incident mapper.
    /// </summary>
    public static RepositoryResponseBase<RepoIncident> Convert(this DtoIncidentResponse inObj)
    {
      RepositoryResponseBase<RepoIncident> res = null;
      if (inObj != null)
      {
        res = new RepositoryResponseBase<RepoIncident>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success, Value = Convert(inObj.Value)};

      }
      return res;
    }

    /// <summary>
    /// Carries Message, MessageDescription, Success and Value back, but no paging object, so paging
    /// data on the DTO side does not reach the repository wrapper through this method.
    /// </summary>
    public static RepositoryResponseBase<IEnumerable<RepoIncident>> Convert(this DtoIncidentListResponse inObj)
    {
      RepositoryResponseBase<IEnumerable<RepoIncident>> res = null;
      if (inObj != null)
      {
        RepositoryResponseBase<IEnumerable<RepoIncident>> resOut = new RepositoryResponseBase<IEnumerable<RepoIncident>>() { Message = inObj.Message, MessageDescription = inObj.MessageDescription, Success = inObj.Success};

        resOut.Value =Convert(inObj.Value?.ToList()); 

        res = resOut;
        
      }
      return res;
    }

  }
}
