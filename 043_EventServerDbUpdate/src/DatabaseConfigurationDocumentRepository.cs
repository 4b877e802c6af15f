/*
 * Loads the configuration XML and its timestamp through the LoadConfiguration stored procedure,
 * and writes one edited document back through SaveConfiguration. The two methods share
 * _oldTimestamp: Get records the timestamp of the row it read, and Save does nothing unless that
 * field has been set, so Get must run before Save on the same instance. Save serializes the
 * document, calls the procedure with the remembered timestamp, checks its output code and stamps
 * the version, all in one transaction that is rolled back on any exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using EventServerDbUpdate.SqlHelpers;
using EventServerInstallerCommon.ExtensionMethod;
using EventServerInstallerCommon.XmlDocument;
using VideoOS.Utilities.Database;
using VideoOS.Utilities.Validation;

namespace EventServerDbUpdate
{
    /// <summary>
    /// DatabaseConfigurationDocumentRepository
    /// </summary>
    public sealed class DatabaseConfigurationDocumentRepository : IDocumentRepository
    {
        /// <summary>
        /// MinValue marks that Get has not yet read a row, and Save tests for exactly this value.
        /// </summary>
        private DateTime _oldTimestamp = DateTime.MinValue;

        private readonly ISqlExecuteHelper _sqlExecuteHelper;
        /// <summary>
        /// Stays null when the one-argument constructor is used, and Save passes that null to
        /// SetVersion.
        /// </summary>
        private readonly Version _version;

        private const int UnlimitedCommandTimeout = 0; // Indefinite

        /// <inheritdoc />
        public string UpdateMessage => GetType().Name;

        /// <summary>
        /// DatabaseConfigurationDocumentRepository constructor
        /// </summary>
        /// <param name="sqlExecuteHelper">ISqlExecuteHelper</param>
        public DatabaseConfigurationDocumentRepository(ISqlExecuteHelper sqlExecuteHelper)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
        }

        /// <summary>
        /// DatabaseConfigurationDocumentRepository constructor
        /// </summary>
        /// <param name="sqlExecuteHelper">ISqlExecuteHelper</param>
        /// <param name="version">Version</param>
        public DatabaseConfigurationDocumentRepository(ISqlExecuteHelper sqlExecuteHelper, Version version)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _version = version;
        }

        /// <inheritdoc />
        public IEnumerable<XDocument> Get()
        {
            // Stays null when the procedure returns no rows, and Get then returns a list holding a
            // single null.
            XDocument configurationDocument = null;
            using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                using (var cmd = databaseConnection.CreateCommand("[Central].[LoadConfiguration]"))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    using (var reader = cmd.ExecuteReader())
                    {
                        // When several rows come back, each one overwrites the document and the
                        // timestamp, so the last row wins.
                        while (reader.Read())
                        {
                            string data;
                            if (!reader.IsDBNull(reader.GetOrdinal("Data")))
                                data = reader.GetString(reader.GetOrdinal("Data"));
                            else
                                throw new Exception( "Configuration data is not present");
                            // The timestamp is stored before the XML is parsed, so a parse failure
                            // still leaves _oldTimestamp set from this row.
                            if (!reader.IsDBNull(reader.GetOrdinal("Timestamp")))
                                _oldTimestamp = reader.GetDateTime(reader.GetOrdinal("Timestamp"));
                            else
                                throw new Exception("Configuration timestamp is not present");
                            // XDocument.Parse throws on malformed XML, which ends Get without
                            // returning a list.
                            configurationDocument = XDocument.Parse(data);
                        }
                    }
                }
            }
            return new List<XDocument>() { configurationDocument };
        }

        /// <inheritdoc />
        public void Save(params IEnumerable<XDocument>[] configurationDocuments)
        {
            configurationDocuments.NullCheck("");
            // Only the first document of the first enumerable is saved. An empty first enumerable
            // gives null, which the next check rejects.
            var configurationDocument = configurationDocuments[0].FirstOrDefault();
            configurationDocument.NullCheck("");
            // Without a prior Get the timestamp is still MinValue, and the method returns with no
            // write and no version stamp.
            if (_oldTimestamp != DateTime.MinValue)
            {
                // The document is written through a StringWriter into this builder, and the
                // resulting text is what gets sent as @configuration.
                var data = new StringBuilder();
                using (TextWriter writer = new StringWriter(data))
                {
                    configurationDocument.Save(writer);
                }

                using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
                {
                    using (var databaseTransaction = databaseConnection.BeginTransaction())
                    {
                        try
                        {
                            using (var cmd = databaseConnection.CreateCommand("[Central].[SaveConfiguration]"))
                            {
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.CommandTimeout = UnlimitedCommandTimeout;
                                var parameters = new[]
                                {
                                    new DatabaseParameter("@configuration", SqlDbType.NVarChar),
                                    new DatabaseParameter("@oldtimestamp", SqlDbType.DateTime),
                                    new DatabaseParameter("@newtimestamp", SqlDbType.DateTime),
                                    new DatabaseParameter("@dataxml", SqlDbType.Xml),
                                    new DatabaseParameter("@removeddataxml", SqlDbType.Xml),
                                    new DatabaseParameter("@result", SqlDbType.TinyInt)
                                };
                                parameters[0].Value = data.ToString();
                                // Both timestamp parameters carry the value that Get read.
                                parameters[1].Value = _oldTimestamp;
                                parameters[2].Value = _oldTimestamp;
                                // The two XML parameters are sent as empty strings.
                                parameters[3].Value = string.Empty;
                                parameters[4].Value = string.Empty;
                                parameters[5].Direction = ParameterDirection.Output;
                                cmd.AddParameters(parameters);
                                // The reader is disposed before @result is parsed, since in
                                // ADO.NET output parameter values are filled in only once the
                                // reader is closed.
                                using (var rdr = cmd.ExecuteReader())
                                {
                                    // A returned row whose Timestamp is NULL aborts the save, but
                                    // a call that returns no row at all is accepted.
                                    if (rdr.Read() && rdr.IsDBNull(rdr.GetOrdinal("Timestamp")))
                                        throw new Exception("Configuration timestamp is not present");
                                }
                                // @result is declared as TinyInt and is parsed from its string
                                // form with the invariant culture.
                                if (int.Parse(parameters[5].Value.ToString(), CultureInfo.InvariantCulture) != 0)
                                {
                                    // A nonzero result throws, so the transaction is rolled back
                                    // and no version is stamped.
                                    throw new Exception("Configuration could not be saved");
                                }
                                // SetVersion uses the same connection and transaction, so the
                                // stamp commits or rolls back together with the configuration.
                                _sqlExecuteHelper.SetVersion(_version, databaseConnection, databaseTransaction);
                                databaseTransaction.Commit();
                            }
                        }
                        catch (Exception)
                        {
                            // Rollback followed by a bare throw keeps the original exception for
                            // the caller.
                            databaseTransaction.Rollback();
                            throw;
                        }
                    }
                }
            }
        }
    }
}
