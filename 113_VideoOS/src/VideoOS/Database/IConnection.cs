/*
 * Contract for one server connection. It covers event listening, directory and bank checks and
 * management, table creation, opening, deletion and moving, encryption and signing, dump reading
 * and writing, and sticker edits. Targets are named by directory, bank or table-name strings.
 * Tables and dump readers or writers come from the Open and Create methods and are passed back to
 * the matching Close methods.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VideoOS.Database
{
	public interface IConnection
	{
		/// <summary>
		/// Equals uint.MaxValue, the largest value that GetEvent's timeoutMilliseconds parameter
		/// can take.
		/// </summary>
		public const uint TIMEOUT_INDEFINITE = 4294967295u;

		void ServerStopping();

		void StartListeningForEvents(uint queueSize);

		void StopListeningForEvents();

		/// <summary>
		/// The timeout is in milliseconds as a uint, so TIMEOUT_INDEFINITE is within its range.
		/// </summary>
		IEvent GetEvent(uint timeoutMilliseconds);

		bool IsValid
		{
			// U1 marshals the bool as a single byte instead of the default four-byte Win32 BOOL.
			// The other U1-marked results and parameters in this interface are marshaled the same
			// way.
			[return: MarshalAs(UnmanagedType.U1)]
			get;
		}

		byte[] GetRepairInfo();

		ArchiveLinkProgress[] GetArchiveProgressInfo();

		void MakeDirectory(string directory);

		FilesystemDiskUsage[] ListFilesystemDiskUsage();

		string[] ListDirectories(string directory);

		[return: MarshalAs(UnmanagedType.U1)]
		bool VerifyDirectoryAsBank(string directory, [MarshalAs(UnmanagedType.U1)] bool writable);

		[return: MarshalAs(UnmanagedType.U1)]
		bool VerifyDirectoryAsNewBank(string directory);

		[return: MarshalAs(UnmanagedType.U1)]
		bool VerifyDirectoryExistence(string directory);

		string[] ListBanks();

		[return: MarshalAs(UnmanagedType.U1)]
		bool HasTables(string directory);

		[return: MarshalAs(UnmanagedType.U1)]
		bool BankHasData(string directory);

		void AddBank(string directory, string alternateId, string masterPassword);

		void RemoveBank(string directory, [MarshalAs(UnmanagedType.U1)] bool removeContent);

		DiskUsage2 GetDiskUsageOfBank(string directory);

		void SetMasterPasswordOfBank(string directory, string password);

		void TriggerArchivingOfBank(string directory);

		BankStatus[] ListBankStatus();

		void ApplyConfiguration(byte[] configuration);

		[return: MarshalAs(UnmanagedType.U1)]
		bool TableExists(string tableName, [MarshalAs(UnmanagedType.U1)] bool includeLocalArchives);

		[return: MarshalAs(UnmanagedType.U1)]
		bool IsBankMasterPasswordValid(string masterPassword, string bankDirectory);

		[return: MarshalAs(UnmanagedType.U1)]
		bool TableHasData(string tableName);

		TableConfiguration GetTableConfiguration(string tableName);

		string[] ListTableNames(string bankDirectory, [MarshalAs(UnmanagedType.U1)] bool includeLocalArchives);

		ITable OpenTable(string tableName);

		/// <summary>
		/// CreateTable and CreateTableExclusively take identical parameters, and both return an
		/// ITable that CloseTable accepts.
		/// </summary>
		ITable CreateTable(string tableName, string bankDirectory, string description, string group, CreateColumnOptions columnOptions, string deviceType);

		ITable CreateTableExclusively(string tableName, string bankDirectory, string description, string group, CreateColumnOptions columnOptions, string deviceType);

		void CloseTable(ITable table);

		[return: MarshalAs(UnmanagedType.U1)]
		bool DeleteTable(string tableName, TableClass tableClasses);

		/// <summary>
		/// Takes the same encryption inputs as EncryptTable (password, algorithm name as a string,
		/// int sizeToEncrypt) plus a signing flag like SignTable's, all in one call.
		/// </summary>
		void MoveTableToOtherBank(string tableName, string bankDirectory, string password, string algorithmName, int sizeToEncrypt, [MarshalAs(UnmanagedType.U1)] bool enableSigning);

		void MoveAllTablesToOtherBank(string srcBankDirectory, string dstBankDirectory);

		void EncryptTable(string tableName, string password, string algorithmName, int sizeToEncrypt);

		void SignTable(string tableName, [MarshalAs(UnmanagedType.U1)] bool enable);

		void MakeTableArchiveOfOtherTable(string tableName, string otherTableName);

		string CreateLocalArchive(string sourceTableName);

		ITableDumpReader OpenTableDumpReader(string tableName);

		ITableDumpWriter OpenTableDumpWriter(string tableName);

		void CloseTableDumpReader(ITableDumpReader tableDumpReader);

		/// <summary>
		/// Besides the writer, takes an archiveSource string and a flag that says whether to remove
		/// the table.
		/// </summary>
		void CloseTableDumpWriter(ITableDumpWriter tableDumpWriter, string archiveSource, [MarshalAs(UnmanagedType.U1)] bool removeTable);

		void CreateSticker(string tableName, IStickerData sticker);

		void UpdateSticker(string tableName, IStickerData sticker);

		void DeleteSticker(string tableName, string stickerId);

		/// <summary>
		/// Sets stickers in bulk across tables, whereas Create, Update and Delete take one table
		/// name and one sticker each.
		/// </summary>
		void SetStickers(IEnumerable<ITableStickerData> stickers);

		ulong GetStickerSize(string tableName, string stickerId);
	}
}
