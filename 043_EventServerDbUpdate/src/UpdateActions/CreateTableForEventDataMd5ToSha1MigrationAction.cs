/*
 * Serializes an EventsFipsCompliant object built from the two access-control maps into XML. It
 * passes that XML and the current UTC time to the stored procedure
 * create_table_events_fips_migration. The database version is set in the same transaction, so the
 * version change and the procedure's work are committed together or rolled back together.
 * UpdateNotification is raised with the action's name only after the commit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using EventServerDbUpdate.SqlHelpers;
using VideoOS.Utilities.Database;

namespace EventServerDbUpdate.UpdateActions
{
    public sealed class CreateTableForEventDataMd5ToSha1MigrationAction : IUpdateAction
    {
        private readonly ISqlExecuteHelper _sqlExecuteHelper;
        private readonly Version _version;
        private readonly Dictionary<string, string> _accessControlSourcesGuidHashing;
        private readonly Dictionary<Guid, Guid> _accessControlCategories;
        private const string StoredProcedureName = "[Central].[create_table_events_fips_migration]";

        public event UpdateEventHandler UpdateNotification;

        public string Name => nameof(CreateTableForEventDataMd5ToSha1MigrationAction);

        public CreateTableForEventDataMd5ToSha1MigrationAction(ISqlExecuteHelper sqlExecuteHelper, Version version, Dictionary<string, string> accessControlSourcesGuidHashing, Dictionary<Guid, Guid> accessControlCategories)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _version = version;
            _accessControlSourcesGuidHashing = accessControlSourcesGuidHashing;
            _accessControlCategories = accessControlCategories;
        }

        public void Update()
        {
            CreateTable();

            UpdateNotification?.Invoke(this, new UpdateEventArgs(Name));
        }

        private void CreateTable()
        {
            // Serialization runs before a connection is opened, so if it throws, nothing in the
            // database has changed.
            var dataSerialized = SerializeEventsFipsCompliant();
            var parameters = new[]
            {
                new DatabaseParameter("@data", SqlDbType.Xml) { Value = dataSerialized },
                new DatabaseParameter("@utcCreated", SqlDbType.DateTime) { Value = DateTime.UtcNow },
            };

            using (var dbConnection = _sqlExecuteHelper.GetSqlConnection())
            using (var transaction = dbConnection.BeginTransaction())
            {
                try
                {
                    _sqlExecuteHelper.SetVersion(_version, dbConnection, transaction);
                    using (var dbCommand = dbConnection.CreateCommand(StoredProcedureName))
                    {
                        dbCommand.CommandType = CommandType.StoredProcedure;
                        dbCommand.AddParameters(parameters);
                        dbCommand.ExecuteNonQuery();
                    }

                    transaction.Commit();
                }
                catch (Exception)
                {
                    // Any exception, from SetVersion or from the procedure, rolls back both and is
                    // rethrown unchanged to the caller of Update.
                    transaction.Rollback();

                    throw;
                }
            }
        }

        /// <summary>
        /// XmlSerializer writes into a StringWriter, so the result is the whole document as a
        /// string. Its XML declaration names UTF-16, which is the StringWriter's encoding.
        /// </summary>
        private string SerializeEventsFipsCompliant()
        {
            var events = new EventsFipsCompliant(_accessControlSourcesGuidHashing, _accessControlCategories);
            var result = string.Empty;

            var serializer = new XmlSerializer(typeof(EventsFipsCompliant));
            using (TextWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, events);
                result = writer.ToString();
            }

            return result;
        }
    }
}
