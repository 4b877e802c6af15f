/*
 * Refreshes SessionMsgIndicator from the database by comparing the cached total and newest
 * creation time with the database's values, and it rebuilds and replaces the cache only when
 * either differs. It returns false only if the database summary can't be read, which leaves the
 * cache unchanged.
 */
using System;
using System.Collections.Generic;
using VideoOS.SCH.Services.DataAccess.Generic;
using VideoOS.SCH.Services.DataAccess;
using VideoOS.SCH.Services.Business.Definitions.Custom;

namespace VideoOS.SCH.Services.Business.Components
{
    public class SessionMsgIndicatorUpdater
    {
        public static bool UpdateSessionMsgIndicatorData()
        {
            int totalMsgCount = SessionMsgIndicator.Current.TotalMsgCount;
            int dbTotalMsgCount;
            DateTime latestMsgCreateTime = SessionMsgIndicator.Current.LatestMsgCreateTime;
            DateTime dbLatestMsgCreateTime;

            IMessageDataMgr messageDataMgr = GenericDataMgr.GetMessageDataMgr();
            if (!messageDataMgr.GetTotalSessionMsgInfo(out dbTotalMsgCount, out dbLatestMsgCreateTime))
            {
                return false;
            }

            // For example, a cached count of 5 against 7 in the database triggers a rebuild; the
            // new count is the sum of per-session counts, and the new time is the latest across
            // sessions.
            if (totalMsgCount != dbTotalMsgCount || latestMsgCreateTime != dbLatestMsgCreateTime)
            {
                List<SessionMsgInfo> dbInfoList = messageDataMgr.GetSessionMsgInfoList();
                SessionMsgIndicatorData newData = new SessionMsgIndicatorData();
                foreach (SessionMsgInfo info in dbInfoList)
                {
                    newData.SessionsWithMessages.Add(info.SessionId);
                    newData.TotalMsgCount += info.MsgCount;
                    if (info.LatestMsgCreateTime > newData.LatestMsgCreateTime)
                    {
                        newData.LatestMsgCreateTime = info.LatestMsgCreateTime;
                    }
                }

                SessionMsgIndicator.Current.UpdateData(newData);
            }
            return true;
        }


    }

   
}
