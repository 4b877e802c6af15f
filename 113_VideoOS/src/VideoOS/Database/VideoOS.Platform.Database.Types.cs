/*
 * Defines the exception types and plain data carriers shared by a database layer, plus two
 * exceptions used when a module fails to load. DatabaseException is the root of the database
 * exceptions, and GetCompleteErrorDescription walks the inner-exception chain to build one
 * multi-line message. The Multi* exceptions sit under MultiClientException, so a handler can catch
 * them as a group or together with every other DatabaseException. The structs and classes only
 * hold values set by their constructors, and bool parameters marked MarshalAs U1 are marshaled as
 * one byte. ModuleLoadExceptionHandlerException keeps a second, nested exception next to the
 * primary one, writes it out in GetObjectData and reads it back in its serialization constructor.
 */
#pragma warning disable 1591

namespace VideoOS.Database
{
	/// <summary>
	/// Root of the database exception family: a catch for DatabaseException also catches every
	/// subclass below, including the Multi* group.
	/// </summary>
	[System.Serializable()]
	public class DatabaseException : System.ApplicationException {
		/// <summary>
		/// Serialization constructor that rebuilds the base exception state from SerializationInfo;
		/// each subclass forwards to it so the whole hierarchy can be deserialized.
		/// </summary>
		protected DatabaseException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public DatabaseException (string message, System.Exception exception) : base (message, exception) {}
		public DatabaseException (string message) : base (message) {}
		public DatabaseException () {}

		/// <summary>
		/// Joins this Message with the description of each inner exception, one per line, recursing
		/// while the inner exception is a DatabaseException. For example, DatabaseException("A")
		/// wrapping ConnectionException("B") wrapping an IOException("C") gives "A\nB\nC". A
		/// non-database inner exception ends the chain, and only its own Message is used, not the
		/// messages of its inner exceptions. With no inner exception the result is Message alone.
		/// </summary>
		public string GetCompleteErrorDescription() {

			if (InnerException != null) {
				DatabaseException innerDatabaseException = InnerException as DatabaseException;
				// The recursive call returns the full chain below the inner exception, so nesting
				// of any depth is flattened here.
				string innerDescription = innerDatabaseException != null ? innerDatabaseException.GetCompleteErrorDescription() : InnerException.Message;
				string result = Message + "\n" + innerDescription;
				// GC.KeepAlive only keeps this instance reachable until this point and does not
				// change the returned text.
				System.GC.KeepAlive(this);
				return result;
			}
			System.GC.KeepAlive(this);
			return Message;
		}
	}

	/// <summary>
	/// This subclass and the ones after it only forward the four standard exception constructors
	/// and add no state; they differ by type alone, so callers can catch one category of failure.
	/// </summary>
	[System.Serializable()]
	public class AddRecordsException : DatabaseException {
		protected AddRecordsException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public AddRecordsException (string message, System.Exception exception) : base (message, exception) {}
		public AddRecordsException (string message) : base (message) {}
		public AddRecordsException () {}
	}

	[System.Serializable()]
	public class ServerException : DatabaseException {
		protected ServerException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public ServerException (string message, System.Exception exception) : base (message, exception) {}
		public ServerException (string message) : base (message) {}
		public ServerException () {}
	}

	[System.Serializable()]
	public class ConnectionException : DatabaseException {
		protected ConnectionException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public ConnectionException (string message, System.Exception exception) : base (message, exception) {}
		public ConnectionException (string message) : base (message) {}
		public ConnectionException () {}
	}

	[System.Serializable()]
	public class TableDumpReaderException : DatabaseException {
		protected TableDumpReaderException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public TableDumpReaderException (string message, System.Exception exception) : base (message, exception) {}
		public TableDumpReaderException (string message) : base (message) {}
		public TableDumpReaderException () {}
	}

	[System.Serializable()]
	public class TableDumpWriterException : DatabaseException {
		protected TableDumpWriterException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public TableDumpWriterException (string message, System.Exception exception) : base (message, exception) {}
		public TableDumpWriterException (string message) : base (message) {}
		public TableDumpWriterException () {}
	}

	[System.Serializable()]
	public class TableException : DatabaseException {
		protected TableException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public TableException (string message, System.Exception exception) : base (message, exception) {}
		public TableException (string message) : base (message) {}
		public TableException () {}
	}

	[System.Serializable()]
	public class RecordException : DatabaseException {
		protected RecordException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public RecordException (string message, System.Exception exception) : base (message, exception) {}
		public RecordException (string message) : base (message) {}
		public RecordException () {}
	}

	[System.Serializable()]
	public class ReadCursorException : DatabaseException {
		protected ReadCursorException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public ReadCursorException (string message, System.Exception exception) : base (message, exception) {}
		public ReadCursorException (string message) : base (message) {}
		public ReadCursorException () {}
	}

	[System.Serializable()]
	public class WriteCursorException : DatabaseException {
		protected WriteCursorException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public WriteCursorException (string message, System.Exception exception) : base (message, exception) {}
		public WriteCursorException (string message) : base (message) {}
		public WriteCursorException () {}
	}

	[System.Serializable()]
	public class TableReadCursorException : DatabaseException {
		protected TableReadCursorException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public TableReadCursorException (string message, System.Exception exception) : base (message, exception) {}
		public TableReadCursorException (string message) : base (message) {}
		public TableReadCursorException () {}
	}

	[System.Serializable()]
	public class TableWriteCursorException : DatabaseException {
		protected TableWriteCursorException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public TableWriteCursorException (string message, System.Exception exception) : base (message, exception) {}
		public TableWriteCursorException (string message) : base (message) {}
		public TableWriteCursorException () {}
	}

	/// <summary>
	/// Intermediate base for TableException-like failures in the multi-client group:
	/// MultiTableException, MultiTableReadCursorException and MultiProxyException derive from it.
	/// </summary>
	[System.Serializable()]
	public class MultiClientException : DatabaseException {
		protected MultiClientException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public MultiClientException (string message, System.Exception exception) : base (message, exception) {}
		public MultiClientException (string message) : base (message) {}
		public MultiClientException () {}
	}

	[System.Serializable()]
	public class MultiTableException : MultiClientException {
		protected MultiTableException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public MultiTableException (string message, System.Exception exception) : base (message, exception) {}
		public MultiTableException (string message) : base (message) {}
		public MultiTableException () {}
	}

	[System.Serializable()]
	public class MultiTableReadCursorException : MultiClientException {
		protected MultiTableReadCursorException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public MultiTableReadCursorException (string message, System.Exception exception) : base (message, exception) {}
		public MultiTableReadCursorException (string message) : base (message) {}
		public MultiTableReadCursorException () {}
	}

	[System.Serializable()]
	public class MultiProxyException : MultiClientException {
		protected MultiProxyException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public MultiProxyException (string message, System.Exception exception) : base (message, exception) {}
		public MultiProxyException (string message) : base (message) {}
		public MultiProxyException () {}
	}

	/// <summary>
	/// Three unsigned space counters. Because this is a struct with public fields, assignment
	/// copies it, and changing a copy leaves the original as it was.
	/// </summary>
	public struct DiskUsage2 {
		public ulong UsedSpace;
		public ulong AvailableSpace;
		public ulong LockedSpace;

		public DiskUsage2 (ulong usedSpace, ulong availableSpace, ulong lockedSpace) {
			UsedSpace = usedSpace;
			AvailableSpace = availableSpace;
			LockedSpace = lockedSpace;
		}
	}

	/// <summary>
	/// Space counters and a path for one server, keyed by ServerID; RetrievedOK is a separate flag,
	/// and the constructor stores every value without checking it against that flag.
	/// </summary>
	public struct ServerBankInfo {
		public string ServerID;
		public bool RetrievedOK;
		public ulong UsedSpace;
		public ulong AvailableSpace;
		public ulong LockedSpace;
		public string Path;

		/// <summary>
		/// The U1 marshaling on retrievedOK makes the bool cross an interop boundary as a single
		/// byte rather than the default four-byte form.
		/// </summary>
		public ServerBankInfo (string serverID, [System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)] bool retrievedOK, ulong usedSpace, ulong availableSpace, ulong lockedSpace, string path) {
			ServerID = serverID;
			RetrievedOK = retrievedOK;
			UsedSpace = usedSpace;
			AvailableSpace = availableSpace;
			LockedSpace = lockedSpace;
			Path = path;
		}
	}

	/// <summary>
	/// Holds media space (used, available, locked) separately from whole-drive figures (used and
	/// total) for one path; nothing here checks that the media values fit within the drive values.
	/// </summary>
	public struct FilesystemDiskUsage {
		public ulong UsedMediaSpace;
		public ulong AvailableMediaSpace;
		public ulong LockedMediaSpace;
		public ulong UsedDriveSpace;
		public ulong TotalDriveSpace;
		public string Path;

		public FilesystemDiskUsage (ulong usedMediaSpace, ulong availableMediaSpace, ulong lockedMediaSpace, ulong usedDriveSpace, ulong totalDriveSpace, string path) {
			UsedMediaSpace = usedMediaSpace;
			AvailableMediaSpace = availableMediaSpace;
			LockedMediaSpace = lockedMediaSpace;
			UsedDriveSpace = usedDriveSpace;
			TotalDriveSpace = totalDriveSpace;
			Path = path;
		}
	}

	/// <summary>
	/// Unlike the surrounding structs this is a class, so every holder of a reference sees changes
	/// made to Signing, Encryption or SizeToEncrypt through any other reference.
	/// </summary>
	public class TableConfiguration	{
		public SigningAlgorithm Signing;
		public EncryptionAlgorithm Encryption;
		public ulong SizeToEncrypt;

		public TableConfiguration (SigningAlgorithm signing, EncryptionAlgorithm encryption, ulong sizeToEncrypt) {
			Signing = signing;
			Encryption = encryption;
			SizeToEncrypt = sizeToEncrypt;
		}
	}

	/// <summary>
	/// Status flags for one bank at Path; the flags are stored independently, so any combination,
	/// such as IsOnline together with HasError, can be built.
	/// </summary>
	public struct BankStatus {
		public string Path;
		public string AlternateId;
		public bool IsRebuilding;
		public bool IsRepairing;
		public bool IsOnline;
		public bool HasError;
		public bool AddAttempted;

		public BankStatus (string path, string alternateId, [System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)] bool isRebuilding, [System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)] bool isRepairing, [System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)] bool isOnline, [System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)] bool hasError, [System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)] bool addAttempted) {
			Path = path;
			AlternateId = alternateId;
			IsRebuilding = isRebuilding;
			IsRepairing = isRepairing;
			IsOnline = isOnline;
			HasError = hasError;
			AddAttempted = addAttempted;
		}
	}

	/// <summary>
	/// Start and end of a column's time range plus a live flag; the constructor does not check that
	/// StartTime is before EndTime.
	/// </summary>
	public struct ColumnTimeRange {
		public System.DateTime StartTime;
		public System.DateTime EndTime;
		public bool IsLive;

		public ColumnTimeRange (System.DateTime startTime, System.DateTime endTime, [System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)] bool isLive) {
			StartTime = startTime;
			EndTime = endTime;
			IsLive = isLive;
		}
	}

	/// <summary>
	/// Has the same layout as ColumnTimeRange but is a distinct type, so values of one cannot be
	/// assigned to the other without copying the fields.
	/// </summary>
	public struct TableTimeRange {
		public System.DateTime StartTime;
		public System.DateTime EndTime;
		public bool IsLive;

		public TableTimeRange (System.DateTime startTime, System.DateTime endTime, [System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)] bool isLive) {
			StartTime = startTime;
			EndTime = endTime;
			IsLive = isLive;
		}
	}

	/// <summary>
	/// A time-stamped slice of data whose fields are set only in the constructor; callers can read
	/// them but not change them, while the virtual getters let a subclass supply other values.
	/// </summary>
	public class SubRecord {
		private System.DateTime _beginTimeStamp;
		private System.DateTime _endTimeStamp;
		private VideoOS.Platform.Primitives.ReadOnlySharedBuffer _data;

		/// <summary>
		/// No null or ordering checks are made, so an end timestamp earlier than the begin
		/// timestamp or a null data argument is stored as given.
		/// </summary>
		public SubRecord (System.DateTime beginTimeStamp, System.DateTime endTimeStamp, VideoOS.Platform.Primitives.ReadOnlySharedBuffer data) {
			_beginTimeStamp = beginTimeStamp;
			_endTimeStamp = endTimeStamp;
			_data = data;
		}

		public virtual System.DateTime BeginTimestamp {
			get {return _beginTimeStamp;}
		}
		public virtual System.DateTime EndTimestamp {
			get {return _endTimeStamp;}
		}
		public virtual VideoOS.Platform.Primitives.ReadOnlySharedBuffer Data {
			get {return _data;}
		}
	}

	/// <summary>
	/// Write side of a table cursor: GetColumnId maps a column name to an int id, and AddRecords
	/// takes an array of such ids together with the records to write.
	/// </summary>
	public interface ITableWriteCursor {
		int GetColumnId(string columnName);
		void AddRecords(int[] columnIds, RecordInfo[] records);

		/// <summary>
		/// Pairs one IRecord with an inSequence flag for AddRecords; both fields are public and
		/// mutable after construction.
		/// </summary>
		public class RecordInfo {
			public IRecord record;
			public bool inSequence;
			public RecordInfo(IRecord record, [System.Runtime.InteropServices.MarshalAs (System.Runtime.InteropServices.UnmanagedType.U1)] bool inSequence) {
				this.record = record;
				this.inSequence = inSequence;
			}
		}
	}
}
namespace ModuleLoading {
	/// <summary>
	/// Base exception for module load failures; it is internal, so it is visible only inside this
	/// assembly.
	/// </summary>
	[System.Serializable()]
	internal class ModuleLoadException : System.Exception {
		protected ModuleLoadException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {}
		public ModuleLoadException (string message, System.Exception innerException) : base (message, innerException) {}
		public ModuleLoadException (string message) : base (message) {}
		/// <summary>
		/// Fixed message text for the case where a second exception follows the one that stopped
		/// the C++ module from loading.
		/// </summary>
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
	}

	/// <summary>
	/// Carries two exceptions: InnerException holds the primary failure and NestedException holds
	/// one raised afterwards, and both appear in ToString.
	/// </summary>
	[System.Serializable()]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException {
		protected ModuleLoadExceptionHandlerException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base (info, context) {
			// Reads back the value stored under the "NestedException" key in GetObjectData;
			// GetValue throws SerializationException when that key is missing, so the two key
			// strings must stay identical.
			NestedException = (System.Exception)info.GetValue ("NestedException", typeof (System.Exception));
			System.GC.KeepAlive(this);
		}

		public ModuleLoadExceptionHandlerException (string message, System.Exception innerException, System.Exception nestedException) : base (message, innerException) {
			NestedException = nestedException;
		}

		public System.Exception NestedException {get; set;}
		/// <summary>
		/// Placeholders are filled in ToString: {0} the runtime type, {1} the message, {2} the
		/// primary (inner) exception text and {3} the nested exception text.
		/// </summary>
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		/// <summary>
		/// The SecurityCritical attribute matches the security level of the base GetObjectData that
		/// this override replaces.
		/// </summary>
		[System.Security.SecurityCritical]
		public override void GetObjectData (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			base.GetObjectData (info, context);
			// Writes NestedException under the key the serialization constructor reads, typed as
			// System.Exception so a null value can also be stored.
			info.AddValue ("NestedException", NestedException, typeof (System.Exception));
			System.GC.KeepAlive(this);
		}

		/// <summary>
		/// A null InnerException or NestedException becomes an empty string, so its section still
		/// prints with empty content between the markers. For example, with message "load failed",
		/// no inner exception and a nested exception X, the output has an empty primary block
		/// followed by X.ToString() in the nested block.
		/// </summary>
		public override string ToString () {
			string innerExceptionString = InnerException != null
				? InnerException.ToString ()
				: string.Empty;
			string nestedExceptionString = NestedException != null
				? NestedException.ToString ()
				: string.Empty;
			// A null Message is replaced with an empty string before formatting, so the header
			// line reads as the type name followed by ": ".
			string str = string.Format (formatString, GetType (), (Message != null) ? Message : string.Empty, (innerExceptionString != null) ? innerExceptionString : string.Empty, (nestedExceptionString != null) ? nestedExceptionString : string.Empty);
			System.GC.KeepAlive(this);
			return str;
		}
	}
}

#pragma warning restore
