/*
 * Stores and reads queued messages in SQL Server using three tables: Messages holds one row per
 * message, MessageData holds its key/value entries, and SessionMsgs links a message to each
 * session that should receive it. CreateMessage writes all three tables in one transaction.
 * GetAndDeleteSessionMessages reads a session's messages in MsgID order, packs them up to a size
 * limit and removes only the links it returned; DeleteNonSessionMessages then removes messages
 * that no session links to any more. The other methods only read counts, times and IDs. Each
 * method opens its own connection from ConfigSettings.SQLServerConnectionString, and the three
 * writing methods roll back and rethrow on DatabaseException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using VideoOS.Utilities.Database;
using VideoOS.SCH.Services.Business.Definitions.Custom;
using VideoOS.SCH.Base;
using CustomMessageData = VideoOS.SCH.Services.Business.Definitions.Custom.MessageData;

namespace VideoOS.SCH.Services.DataAccess.SQLServer
{
	/// <summary>
	/// Has no fields, so no state is kept between calls; each method works on its own connection.
	/// </summary>
	public class MessageData : IMessageDataMgr
	{
		#region Implementations of IMessageDataMgr

		/// <summary>
		/// Returns the number of SessionMsgs rows actually inserted, not the new MsgID. A session
		/// whose insert fails is logged and skipped, so the result can be lower than
		/// interestedSessions.Count, and it is zero for an empty list.
		/// </summary>
		public int CreateMessage(string messageTypeName, Dictionary<string, CustomMessageData> messageData, List<Guid> interestedSessions)
		{
			int rVal;
			int sessionMsgsInsertedCount = 0;
			string sSql;
			VideoOS.Utilities.Database.DatabaseParameter sqlParam1, sqlParam2;

			using( DatabaseConnection dbConn = new DatabaseConnection( ConfigSettings.SQLServerConnectionString ) )
			{
				using( DatabaseTransaction objTrans = dbConn.BeginTransaction( IsolationLevel.ReadCommitted ) )
				{
					try
					{
						#region Insert message
						// SCOPE_IDENTITY in the same batch gives the identity created by this
						// insert even while other connections insert, and hands it back through
						// the @MsgID output parameter.
						sSql = "insert into Messages (MsgTypeName, Created) values (@MsgTypeName, @Created) SET @MsgID = SCOPE_IDENTITY()";		// Get MsgID of inserted row
						using( DatabaseCommand cmd = dbConn.CreateCommand( sSql ) )
						{
							// @MsgTypeName
							sqlParam1 = new DatabaseParameter("@MsgTypeName", SqlDbType.Char, 30);
							// MsgTypeName is fixed-width char(30), so stored names are
							// space-padded; the readers below strip the padding with RTRIM.
							sqlParam1.Value = messageTypeName;
							cmd.AddParameter(sqlParam1);

							// @Created
							sqlParam1 = new DatabaseParameter( "@Created", SqlDbType.DateTime );
							// Created is stored in UTC, and GetSessionMessagesLaterThan compares
							// against it, so its createTime should be UTC too.
							sqlParam1.Value = DateTime.UtcNow;
							cmd.AddParameter( sqlParam1 );

							// @MsgID
							sqlParam2 = new DatabaseParameter( "@MsgID", SqlDbType.Int );
							sqlParam2.Direction = ParameterDirection.Output;
							cmd.AddParameter( sqlParam2 );

							// Insert row and get output parameters
							cmd.ExecuteNonQuery();
							// rVal is the new MsgID, reused as the foreign key for every
							// MessageData and SessionMsgs row below.
							rVal = (int) sqlParam2.Value;
						}

						#endregion

						#region Insert message data
						sSql = "insert into MessageData (MsgID, MsgDataKey, MsgDataValue) values (@MsgID, @MsgDataKey, @MsgDataValue)";
						// Only the dictionary values are written; each value's own Key is what
						// gets stored, so the dictionary keys are not used here.
						foreach( CustomMessageData msgData in messageData.Values )
						{
							using( DatabaseCommand cmd = dbConn.CreateCommand( sSql ) )
							{
								// @MsgID
								sqlParam1 = new DatabaseParameter( "@MsgID", SqlDbType.Int );
								sqlParam1.Value = rVal;
								cmd.AddParameter( sqlParam1 );

								// @MsgDataKey
								sqlParam1 = new DatabaseParameter( "@MsgDataKey", SqlDbType.Char, 20 );
								// Keys are char(20) and stored space-padded; readers trim them
								// with RTRIM.
								sqlParam1.Value = msgData.Key;
								cmd.AddParameter( sqlParam1 );

								// @MsgDataValue
								sqlParam1 = new DatabaseParameter( "@MsgDataValue", SqlDbType.NVarChar, 50 );
								sqlParam1.Value = msgData.Value;
								cmd.AddParameter( sqlParam1 );

								// Insert row
								cmd.ExecuteNonQuery();
							}
						}
						#endregion

						#region Insert Session messages
						sSql = "insert into SessionMsgs (SessionID, MsgID) values (@SessionID, @MsgID)";
						foreach( Guid guid in interestedSessions)
						{
							using( DatabaseCommand cmd = dbConn.CreateCommand( sSql ) )
							{
								// @SessionID
								sqlParam1 = new DatabaseParameter( "@SessionID", SqlDbType.UniqueIdentifier );
								sqlParam1.Value = guid;
								cmd.AddParameter( sqlParam1 );

								// @MsgID
								sqlParam1 = new DatabaseParameter( "@MsgID", SqlDbType.Int );
								sqlParam1.Value = rVal;
								cmd.AddParameter( sqlParam1 );

								// Catching per row lets a bad session reference be logged and
								// skipped while the message and the remaining links still go ahead
								// to the commit.
								try
								{
									cmd.ExecuteNonQuery();
									sessionMsgsInsertedCount++;
								}
								catch( DatabaseException de )
								{
									ServiceContext.Current.AddErrAndLog( (int)AppDataError.RefIntegrErrBadSessRefInSessionMsg, "Referential integrity error: DatabaseException occurred during SessionMsgs insert.", de, LogType.ExceptionError );
								}
							}
						}
						#endregion

						// Reached only after all three insert groups; a DatabaseException from the
						// message or data inserts goes to the outer catch and undoes everything.
						objTrans.Commit();
					}
					catch( DatabaseException )
					{
						objTrans.Rollback();
						throw;
					}
				}
			}
			return sessionMsgsInsertedCount;
		}

		/// <summary>See IMessageMgr.GetAndDeleteSessionMessages</summary>
		public Dictionary<int, Message> GetAndDeleteSessionMessages( Guid sessionID, int returnMaxSize, out bool moreMsgsToRet )
		{
			// Keyed by MsgID, with messages added in ascending MsgID order.
			Dictionary<int, Message> retVal = new Dictionary<int, Message>();
			// The first message is built with this dictionary; each later message gets a new one,
			// created when the previous message is stored.
			Dictionary<string, CustomMessageData> tempMsgData = new Dictionary<string, CustomMessageData>();
			Message msg = null;
			string sSql;
			// Rough size estimate: 42 per message plus the character counts of its type name and
			// of every data key and value.
			int msgSize = 0;
			moreMsgsToRet = false;

			using( DatabaseConnection dbConn = new DatabaseConnection( ConfigSettings.SQLServerConnectionString ) )
			{
				using( DatabaseTransaction objTrans = dbConn.BeginTransaction( IsolationLevel.ReadCommitted ) )
				{
					try
					{
						sSql = "SELECT m.MsgID, RTRIM(m.MsgTypeName) AS MsgTypeName, m.Created, RTRIM(md.MsgDataKey) AS MsgDataKey, md.MsgDataValue ";
						sSql += "FROM SessionMsgs AS sm INNER JOIN ";
						sSql += "Messages AS m ON sm.MsgID = m.MsgID LEFT OUTER JOIN ";
						sSql += "MessageData AS md ON m.MsgID = md.MsgID ";
						sSql += "WHERE (sm.SessionID = @SessionID) ";
						sSql += "ORDER BY m.MsgID";
						using( DatabaseCommand cmd = dbConn.CreateCommand( sSql ) )
						{
							cmd.AddParameter( new DatabaseParameter( "@SessionID", sessionID ) );

							using( DatabaseDataReader rdr = cmd.ExecuteReader() )
							{
								while( rdr.Read() )
								{
									// Rows arrive one per data entry, or one row with null data
									// for a message without data. A change of MsgID marks the
									// start of the next message. This relies on rows of one
									// message being adjacent; the query orders by MsgID.
									if( msg == null || msg.ID != rdr.GetInt32( 0 ) )
									{
										if( msg != null )
										{
											// Is message size too big to fit into return package?
											if( msgSize > returnMaxSize )
											{
												moreMsgsToRet = true;
												break;
											}
											retVal.Add( msg.ID, msg );
											tempMsgData = new Dictionary<string, CustomMessageData>();
										}
										//msgSize: 7 ints (42) + msg text
										msgSize += 42;
										msgSize += rdr.GetString( 1 ).Length;
										msg = new Message( rdr.GetInt32( 0 ), rdr.GetString( 1 ), rdr.GetDateTime( 2 ), tempMsgData );
									}
									if( rdr.IsDBNull( 3 ) == false )
									{
										msgSize += rdr.GetString( 3 ).Length;
										msgSize += rdr.GetString( 4 ).Length;
										msg.Data.Add( rdr.GetString( 3 ), new CustomMessageData( rdr.GetString( 3 ), rdr.GetString( 4 ) ) );
									}
								}
								// Adds the final message when the rows ran out; after a break the
								// current message is the one held back, so it is not added.
								if( msg != null & !moreMsgsToRet )
								{
									retVal.Add( msg.ID, msg );
								}
							}
						}

						//delete rows from SessionMsgs table
						// only delete messages that were selected, could be more than returnMaxSize
						if( retVal.Count > 0 )
						{
							string idCsvList = null;
							foreach( Message m in retVal.Values )
							{
								// For IDs 5 and 7 this builds "5,7,", and the trailing comma is
								// cut on the next line.
								idCsvList = idCsvList + m.ID.ToString() + ",";
							}
							idCsvList = idCsvList.Substring( 0, idCsvList.Length - 1 );
							// Only this session's links are removed; Messages and MessageData rows
							// stay until DeleteNonSessionMessages finds no session linked to them.
							// Messages not returned keep their links and come back on the next
							// call.
							sSql = "delete from SessionMsgs where SessionID = @SessionID and MsgID in (" + idCsvList + ")";
							using( DatabaseCommand cmd = dbConn.CreateCommand( sSql ) )
							{
								cmd.AddParameter( new DatabaseParameter( "@SessionID", sessionID ) );
								cmd.ExecuteNonQuery();
							}
						}
						// Read and delete share one transaction, so if the delete fails the
						// rollback leaves every message still queued for the session.
						objTrans.Commit();
					}
					catch( DatabaseException )
					{
						objTrans.Rollback();
						throw;
					}
				}
			}
			return retVal;
		}

		/// <summary>See IMessageDataMgr.GetSessionMessagesLaterThan: per session, the queued messages created after createTime.</summary>
		public Dictionary<int, CreatedSessionMessageItem> GetSessionMessagesLaterThan( DateTime createTime )
		{
			// Keys are 0, 1, 2… in the order sessions first appear, not session or message IDs.
			Dictionary<int, CreatedSessionMessageItem> retVal = new Dictionary<int, CreatedSessionMessageItem>();
			CreatedSessionMessageItem item = null;
			// ORDER BY SessionID keeps a session's rows adjacent, so the loop builds one item per
			// session.
			string sSql = "SELECT sm.SessionID, m.MsgID, m.Created FROM SessionMsgs AS sm INNER JOIN Messages AS m ON sm.MsgID = m.MsgID WHERE (m.Created > @CreateTime) ORDER BY sm.SessionID";
			using( DatabaseConnection dbConn = new DatabaseConnection( ConfigSettings.SQLServerConnectionString ) )
			using( DatabaseCommand cmd = dbConn.CreateCommand( sSql ) )
			{
				cmd.AddParameter( new DatabaseParameter( "@CreateTime", createTime ) );
				using( DatabaseDataReader rdr = cmd.ExecuteReader() )
				{
					while( rdr.Read() )
					{
						Guid sessionID = rdr.GetGuid( 0 );
						DateTime created = rdr.GetDateTime( 2 );
						if( item == null || item.SessionID != sessionID )
						{
							// A session's first row goes into the constructor and the loop
							// continues, so the lines below handle only that session's further
							// rows.
							item = new CreatedSessionMessageItem( sessionID, rdr.GetInt32( 1 ), created );
							retVal.Add( retVal.Count, item );
							continue;
						}
						// The message ID is used as both key and value. Rows within a session are
						// not ordered by time, so the latest create time is tracked as a running
						// maximum.
						item.MessageIDs.Add( rdr.GetInt32( 1 ), rdr.GetInt32( 1 ) );
						if( created > item.LatestMessageCreateTime )
							item.LatestMessageCreateTime = created;
					}
				}
			}
			return retVal;
		}

		/// <summary>See IMessageMgr.DeleteNonSessionMessages</summary>
		public bool DeleteNonSessionMessages()
		{
			string sSql;
			List<string> msgIDs = new List<string>();

			using( DatabaseConnection dbConn = new DatabaseConnection( ConfigSettings.SQLServerConnectionString ) )
			{
				using( DatabaseTransaction objTrans = dbConn.BeginTransaction( IsolationLevel.ReadCommitted ) )
				{
					try
					{
						// The right outer join keeps every message; SessionID is null only where
						// no SessionMsgs row links the message, meaning no session still waits for
						// it.
						sSql = "SELECT Messages.MsgID ";
						sSql += "FROM SessionMsgs RIGHT OUTER JOIN ";
						sSql += "Messages ON SessionMsgs.MsgID = Messages.MsgID ";
						sSql += "WHERE (SessionMsgs.SessionID IS NULL)";

						using( DatabaseCommand cmd = dbConn.CreateCommand( sSql ) )
						{
							using( DatabaseDataReader rdr = cmd.ExecuteReader() )
							{
								while( rdr.Read() )
								{
									msgIDs.Add( rdr.GetInt32( 0 ).ToString() );
								}
							}
						}

						// Skipping an empty list avoids building an empty IN () clause, which SQL
						// Server rejects.
						if( msgIDs.Count > 0 )
						{
							string msgIDsCsv = String.Join( ",", msgIDs.ToArray() );

							//delete data rows for the messages
							sSql = "delete from MessageData where MsgID in (" + msgIDsCsv + ")";
							using( DatabaseCommand cmd = dbConn.CreateCommand( sSql ) )
							{
								cmd.ExecuteNonQuery();
							}

							//delete the messages
							sSql = "delete from Messages where MsgID in (" + msgIDsCsv + ")";
							using( DatabaseCommand cmd = dbConn.CreateCommand( sSql ) )
							{
								cmd.ExecuteNonQuery();
							}
						}
						objTrans.Commit();
					}
					catch( DatabaseException )
					{
						objTrans.Rollback();
						throw;
					}
				}
			}
			// Returns true whenever no exception escapes, including when nothing was deleted.
			return true;
		}

		/// <summary>See IMessageMgr.GetLastMessageID</summary>
		public int GetLastMessageID()
		{
			string sSql;

			using( DatabaseConnection dbConn = new DatabaseConnection( ConfigSettings.SQLServerConnectionString ) )
			{
				// IDENT_CURRENT reports the last identity generated for Messages by any
				// connection, unlike the SCOPE_IDENTITY used in CreateMessage.
				sSql = "select IDENT_CURRENT('Messages')";

				using( DatabaseCommand cmd = dbConn.CreateCommand( sSql ) )
				{
					return Convert.ToInt32( cmd.ExecuteScalar() );
				}
			}
		}

        /// <summary>
        /// Uses the same grouping and size limit as GetAndDeleteSessionMessages, but covers all
        /// messages regardless of session, runs without a transaction and deletes nothing. Results
        /// are returned as a list in MsgID order.
        /// </summary>
        public List<Message> GetMessages(int returnMaxSize, out bool moreMsgsToRet)
        {
			List<Message> retVal = new List<Message>();
			Dictionary<string, CustomMessageData> tempMsgData = new Dictionary<string, CustomMessageData>();
			Message msg = null;
			string sSql;
			int msgSize = 0;
			moreMsgsToRet = false;

			using( DatabaseConnection dbConn = new DatabaseConnection( ConfigSettings.SQLServerConnectionString ) )
			{
					sSql = "SELECT m.MsgID, RTRIM(m.MsgTypeName) AS MsgTypeName, m.Created, RTRIM(md.MsgDataKey) AS MsgDataKey, md.MsgDataValue ";
					sSql += "FROM Messages AS m LEFT OUTER JOIN ";
					sSql += "MessageData AS md ON m.MsgID = md.MsgID ";
					sSql += "ORDER BY m.MsgID ";

					using( DatabaseCommand cmd = dbConn.CreateCommand( sSql ) )
					{
						using( DatabaseDataReader rdr = cmd.ExecuteReader() )
						{
							while( rdr.Read() )
							{
								if( msg == null || msg.ID != rdr.GetInt32( 0 ) )
								{
									if( msg != null )
									{
										// Is message size too big to fit into return package?
										if( msgSize > returnMaxSize )
										{
											moreMsgsToRet = true;
											break;
										}
										retVal.Add( msg );
										tempMsgData = new Dictionary<string, CustomMessageData>();
									}
									//msgSize: 7 ints (42) + msg text
									msgSize += 42;
									msgSize += rdr.GetString( 1 ).Length;
									msg = new Message( rdr.GetInt32( 0 ), rdr.GetString( 1 ), rdr.GetDateTime( 2 ), tempMsgData );
								}
								if( rdr.IsDBNull( 3 ) == false )
								{
									msgSize += rdr.GetString( 3 ).Length;
									msgSize += rdr.GetString( 4 ).Length;
									msg.Data.Add( rdr.GetString( 3 ), new CustomMessageData( rdr.GetString( 3 ), rdr.GetString( 4 ) ) );
								}
							}
							if( msg != null & !moreMsgsToRet )
							{
								retVal.Add( msg );
							}
						}
					}
			}
			return retVal;
        }

		/// <summary>
		/// Counts session links, not distinct messages: a message queued for three sessions counts
		/// three times. With no links, COUNT gives 0 and MAX gives null, which becomes
		/// DateTime.MinValue while the method still returns true.
		/// </summary>
		public bool GetTotalSessionMsgInfo( out int totalMsgCount, out DateTime latestMsgCreateTime )
		{
			string	sql;

			using( DatabaseConnection dbConn = new DatabaseConnection( ConfigSettings.SQLServerConnectionString ) )
			{
				sql = "SELECT COUNT(SessionMsgs.MsgID) AS MsgCount, MAX(Messages.Created) AS LatestMsgTime";
				sql += " FROM SessionMsgs INNER JOIN Messages ON SessionMsgs.MsgID = Messages.MsgID";
				
				using( DatabaseCommand cmd = dbConn.CreateCommand( sql ) )
				{
					using( DatabaseDataReader rdr = cmd.ExecuteReader() )
					{
						if( rdr.Read() )
						{
							totalMsgCount = rdr.GetInt32( 0 );
							if( rdr.IsDBNull( 1 ) )
								latestMsgCreateTime = DateTime.MinValue;
							else
								latestMsgCreateTime = rdr.GetDateTime( 1 );
							return true;
						}
					}
				}
				// Note: COUNT() and MAX() functions always return 1 row, so this should never execute
				ServiceContext.Current.AddErrAndLog( (int)AppDataError.SQLSingleRowReturnFailed, "Select COUNT() and MAX() from session messages did not return any row.", LogType.ExceptionError );
				totalMsgCount = 0;
				latestMsgCreateTime = DateTime.MinValue;
				return false;
			}
		}

		/// <summary>
		/// Returns one entry per session that has at least one queued link; sessions with none do
		/// not appear.
		/// </summary>
		public List<SessionMsgInfo> GetSessionMsgInfoList()
		{
			List<SessionMsgInfo>	retVal = new List<SessionMsgInfo>();
			string					sql;

			using( DatabaseConnection dbConn = new DatabaseConnection( ConfigSettings.SQLServerConnectionString ) )
			{
				// Note: use 1 query to obtain data for all sessions (vs query per session)
				sql = "SELECT SessionMsgs.SessionID, COUNT(SessionMsgs.MsgID) AS MsgCount, MAX(Messages.Created) AS LatestMsgTime";
				sql += " FROM SessionMsgs INNER JOIN Messages ON SessionMsgs.MsgID = Messages.MsgID";
				sql += " GROUP BY SessionMsgs.SessionID";

				using( DatabaseCommand cmd = dbConn.CreateCommand( sql ) )
				{
					using( DatabaseDataReader rdr = cmd.ExecuteReader() )
					{
						while( rdr.Read() )
						{
							// Note: assume latest msg create time value IS NOT null bacause SessionID row only exists after msg added
							retVal.Add( new SessionMsgInfo( rdr.GetGuid( 0 ), rdr.GetInt32( 1 ), rdr.GetDateTime( 2 ) ) );
						}
					}
				}
			}
			return retVal;
		}

		#endregion
	}
}
