/*
 * Declares the message watch store, reached through GenericDataMgr.GetMessageWatchDataMgr, which
 * returns a new MessageWatchData or the in-memory AppData.Current. Each watch pairs a session Guid
 * with a message type name, and its match expressions are created and deleted separately.
 */
namespace VideoOS.SCH.Services.DataAccess
{
    using System;
    using System.Collections.Generic;

    using VideoOS.SCH.Services.Business.Definitions.Custom;

    /// <summary>
    /// Data manager for any message watch writes, deletes
    /// </summary>
    public interface IMessageWatchDataMgr
    {
        void CreateMessageWatch(Guid sessionID, string messageTypeName);
        bool DeleteMessageWatch(Guid sessionID, string messageTypeName);
        int CreateMatchExpressions(MessageWatch messageWatch);
        void DeleteMatchExpressions(MessageWatch messageWatch);
        bool DeleteMessageWatchers(Guid sessionID);
        bool DeleteMessageWatchOrphans();
        Dictionary<string, MatchOperator> GetAllMatchOperators(bool includeDescriptions);
        List<MessageWatch> GetMessageWatchers();
        /// <summary>
        /// This overload narrows the parameterless version to one message type name.
        /// </summary>
        List<MessageWatch> GetMessageWatchers(string messageTypeName);
    }
}
