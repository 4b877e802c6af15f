/*
 * Declares the message store, reached through GenericDataMgr.GetMessageDataMgr, which returns a
 * new SQLServer.MessageData or the same in-memory AppData.Current that also serves sessions,
 * watches and batch jobs. A message is created from a type name, named MessageData values and the
 * Guids of interested sessions.
 */
namespace VideoOS.SCH.Services.DataAccess
{
    using System;
    using System.Collections.Generic;
    using VideoOS.SCH.Services.Business.Definitions.Custom;

    /// <summary>
    /// Data manager for any message writes, deletes
    /// </summary>
    public interface IMessageDataMgr
    {
        int CreateMessage(string messageTypeName, Dictionary<string, MessageData> messageData, List<Guid> interestedSessions);
        /// <summary>
        /// Like GetMessages, this caps the result at returnMaxSize and reports the moreMsgsToRet
        /// flag through an out parameter.
        /// </summary>
        Dictionary<int, Message> GetAndDeleteSessionMessages(Guid sessionID, int returnMaxSize, out bool moreMsgsToRet);
        Dictionary<int, CreatedSessionMessageItem> GetSessionMessagesLaterThan(DateTime createTime);
        bool DeleteNonSessionMessages();

        int GetLastMessageID();
        List<Message> GetMessages(int returnMaxSize, out bool moreMsgsToRet);

        bool GetTotalSessionMsgInfo(out int totalMsgCount, out DateTime latestMsgCreateTime);

        List<SessionMsgInfo> GetSessionMsgInfoList();
    }
}
