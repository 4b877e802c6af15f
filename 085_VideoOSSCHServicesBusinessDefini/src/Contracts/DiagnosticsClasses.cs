/*
 * Declares the response and payload types of the diagnostics service for the data contract
 * serializer, all in the diagnostics XML namespace. Every MsgOut class pairs an OperationStatus
 * named CurrentStatus with its result. The Diag classes mirror business-layer types such as
 * Session, Message and BatchJobStatus in serializable form, using arrays and strings where those
 * types use lists, dictionaries, sets and Guids. Members set no Order or Name, so the serializer
 * writes them under their field names in alphabetical order. Renaming a field, or changing the
 * namespace, therefore changes the wire format that clients see.
 */
using System;
using System.Runtime.Serialization;


//----------------------------------------------------------------------
// DIAGNOSTICS (urn:videoos:contracts:servicechannel:diagnostics) NAMESPACE CLASSES
//----------------------------------------------------------------------

namespace VideoOS.SCH.Services.Business.Definitions.Custom.Contracts
{
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class GetServerInfoMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      [DataMember]
      public DateTime ServerUtcDateTime;
      [DataMember]
      public String ServerTimeZone;
      [DataMember]
      public String ServerName;
      /// <summary>
      /// These two lower-case field names are serialized as written, so the XML elements are named
      /// osVersion and clrRuntimeVersion.
      /// </summary>
      [DataMember]
      public String osVersion;
      [DataMember]
      public String clrRuntimeVersion;
      /// <summary>
      /// Holds free-form extra details as key/value strings. DiagSimpleKVPair is reused below for
      /// identities, process details and config settings.
      /// </summary>
      [DataMember]
      public DiagSimpleKVPair[] InfoDetails;
   }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class GetIdentitiesMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      [DataMember]
      public DiagSimpleKVPair[] Identities;
   }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class GetServerAppDataMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      [DataMember]
      public DiagServerAppData AppData;
   }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class GetIdentityTokenCacheDataMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      [DataMember]
      public DiagIdentityTokenCacheData CacheData;
   }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class GetSessionMsgIndicatorDataMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;

      /// <summary>
      /// This member is named CacheData, like the one in GetIdentityTokenCacheDataMsgOut, though it
      /// holds session message indicator data.
      /// </summary>
      [DataMember]
      public DiagSessionMsgIndicatorData CacheData;
   }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class GetProcessDetailsMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      [DataMember]
      public DiagSimpleKVPair[] ProcessDetails;
   }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class GetConfigSettingsMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      [DataMember]
      public DiagSimpleKVPair[] ConfigSettings;
   }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class TestTextLoggerMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      /// <summary>
      /// Success and ResultDetails travel beside CurrentStatus, and nothing in the type ties
      /// Success to the status value.
      /// </summary>
      [DataMember]
      public bool Success;
      [DataMember]
      public string[] ResultDetails;
   }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class TestWindowsEventLoggerMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      [DataMember]
      public bool Success;
      [DataMember]
      public string[] ResultDetails;
   }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class PingMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      [DataMember]
      public String PingText;
    }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class GetAssemblyInfoMsgOut
   {
      [DataMember]
      public OperationStatus CurrentStatus;
      [DataMember]
      public DiagAssemblyInfo[] AssemblyInfoArray;
   }

   /// <summary>
   /// Snapshot of stored application data: messages, sessions, watches, match operators and batch
   /// job states, plus LastMessageID.
   /// </summary>
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagServerAppData
   {
      /// <summary>
      /// This is the same int type as DiagMessage.ID and the entries of DiagSession.MessageIDs.
      /// </summary>
      [DataMember]
      public int LastMessageID;

      [DataMember]
      public DiagMessage[] Messages;

      [DataMember]
      public DiagSession[] Sessions;

      [DataMember]
      public DiagMessageWatch[] MessageWatchItems;

      [DataMember]
      public DiagMatchOperator[] MatchOperators;

      [DataMember]
      public DiagBatchJobStatus[] BatchJobStatusArray;
   }    

   /// <summary>
   /// Mirrors Message, with the Data dictionary carried as an array of key/value pairs, so the type
   /// no longer enforces unique keys.
   /// </summary>
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagMessage
   {
      [DataMember]
      public int ID;

      [DataMember]
      public string MessageTypeName;

      [DataMember]
      public DateTime Created;

      [DataMember]
      public DiagSimpleKVPair[] Data;
   }

   /// <summary>
   /// Mirrors MessageWatch, with the Guid SessionID carried as a string.
   /// </summary>
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagMessageWatch
   {
      [DataMember]
      public string SessionID;

      [DataMember]
      public string MessageTypeName;

      [DataMember]
      public DiagMatchExpression[] Expressions;
   }

   /// <summary>
   /// Mirrors MatchExpression: Data takes the place of MessageData, and OperatorName stays a plain
   /// name string.
   /// </summary>
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagMatchExpression
   {
      [DataMember]
      public DiagSimpleKVPair Data;

      [DataMember]
      public string OperatorName;
   }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagMatchOperator
   {
      [DataMember]
      public string Name;

      [DataMember]
      public string Description;
   }

   /// <summary>
   /// Mirrors Session, except that ID is a string instead of a Guid and MessageIDs is an int array
   /// instead of a List&lt;int&gt;.
   /// </summary>
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagSession
   {
      [DataMember]
      public string ID;

      [DataMember]
      public int[] MessageIDs;

      [DataMember]
      public string ClientName;

      [DataMember]
      public string ClientUserName;

      [DataMember]
      public DateTime ExpiryTime;
   }

   /// <summary>
   /// Has the same five members as BatchJobStatus, as serializable fields.
   /// </summary>
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagBatchJobStatus
   {
      [DataMember]
      public String BatchJobID;

      [DataMember]
      public int Status;

      [DataMember]
      public int NoofFailedStarts;

      [DataMember]
      public DateTime LastSuccess;

      [DataMember]
      public String LastJobMessage;
   }

   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagSimpleKVPair
   {
      [DataMember]
      public string Key;

      [DataMember]
      public string Value;
   }

   /// <summary>
   /// Holds the last purge time plus the cached entries. Each entry carries a token string directly
   /// and again inside TokenInfo.
   /// </summary>
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagIdentityTokenCacheData
   {
      [DataMember]
      public DateTime LastPurgeTime;

      [DataMember]
      public DiagIdentityTokenCacheEntry[] CachedEntries;
   }

   /// <summary>
   /// ExpiryTime and LatestIdleTime are separate DateTimes, and ValidToken and PendingUpdate are
   /// separate flags; the type sets no rule between them.
   /// </summary>
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagIdentityTokenCacheEntry
   {
      [DataMember]
      public bool ValidToken;

      [DataMember]
      public string IdentityToken;

      [DataMember]
      public DiagIdentityTokenInfo TokenInfo;

      [DataMember]
      public bool PendingUpdate;

      [DataMember]
      public DateTime ExpiryTime;

      [DataMember]
      public DateTime LatestIdleTime;
   }

   /// <summary>
   /// Has the same four string members as IdentityTokenInfo.
   /// </summary>
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagIdentityTokenInfo
   {
      [DataMember]
      public string IdentityToken;

      [DataMember]
      public string AccountName;

      [DataMember]
      public string DomainName;
      
      [DataMember]
      public string Sid;

   }

   /// <summary>
   /// Mirrors SessionMsgIndicatorData, with the HashSet&lt;Guid&gt; of sessions carried as a string
   /// array.
   /// </summary>
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagSessionMsgIndicatorData
   {
      [DataMember]
      public int TotalMsgCount;

      [DataMember]
      public DateTime LatestMsgCreateTime;

      [DataMember]
      public string[] SessionIdsWithMessages;

   }

   /// <summary>
   /// Holds the name, version, code base and location strings for one assembly, listed by
   /// GetAssemblyInfoMsgOut.
   /// </summary>
   [DataContract(Namespace = SCHServices.DiagnosticsNamespace)]
   public class DiagAssemblyInfo
   {
      [DataMember]
      public string Name;

      [DataMember]
      public string Version;

      [DataMember]
      public string CodeBase;

      [DataMember]
      public string Location;
   }
}
