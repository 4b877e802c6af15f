/*
 * Loads event-type rule definitions from dbo.Rules as RuleXDocument objects and writes back only
 * those flagged as modified. Get selects rules whose definition text contains the event rule-type
 * marker and parses each one, and it fails the whole load if any definition cannot be parsed. Save
 * updates the definition and LastModified of each modified rule by its ID and stamps the version
 * in one transaction. Get and Save keep no state between them; the Modified flag on each document
 * carries what changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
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
    /// DatabaseRulesDocumentRepository
    /// </summary>
    public sealed class DatabaseRulesDocumentRepository : IDocumentRepository
    {
        private readonly ISqlExecuteHelper _sqlExecuteHelper;
        private readonly Version _version;

        private const int UnlimitedCommandTimeout = 0; // Indefinite

        /// <inheritdoc />
        public string UpdateMessage => GetType().Name;

        /// <summary>
        /// DatabaseRulesDocumentRepository constructor
        /// </summary>
        /// <param name="sqlExecuteHelper">ISqlExecuteHelper</param>
        /// <param name="version">Version</param>
        public DatabaseRulesDocumentRepository(ISqlExecuteHelper sqlExecuteHelper, Version version)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _version = version;
        }

        public IEnumerable<XDocument> Get()
        {
            // Keyed by rule ID, so a second row with the same ID makes Add throw.
            var strList = new Dictionary<Guid, string>();
            using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                // The LIKE match casts the XML column to text and looks for the attribute exactly
                // as written, so the same attribute with other spacing or quoting is not matched.
                const string SELECT_FROM = "SELECT [IDRule], [Definition] FROM [dbo].[Rules] WHERE CAST([Definition] AS NVARCHAR(max)) LIKE '%RuleType type=\"Event\"%'";
                using (var cmd = databaseConnection.CreateCommand(SELECT_FROM))
                {
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            Guid key;
                            // IDRule is read as a string and parsed, so a value that is not GUID
                            // text throws and stops the read.
                            if (!rdr.IsDBNull(rdr.GetOrdinal("IDRule")))
                                key = Guid.Parse(rdr.GetString(rdr.GetOrdinal("IDRule")));
                            else
                                throw new Exception( "IDRule is not present");
                            string value;
                            if (!rdr.IsDBNull(rdr.GetOrdinal("Definition")))
                                 value = rdr.GetString(rdr.GetOrdinal("Definition"));
                            else
                                throw new Exception( "Definition is not present");
                            strList.Add(key, value);
                        }
                    }
                }
            }

            // Parsing happens after the connection is disposed, so the reader is not held open
            // during the XML work.
            var rulesDocuments = new List<RuleXDocument>();
            foreach (var strPair in strList)
            {
                try
                {
                    var doc = RuleXDocument.Parse(strPair.Key, strPair.Value);
                    rulesDocuments.Add(doc);
                }
                catch
                {
                    // The parse error is replaced by an ArgumentException that names the rule ID;
                    // the original exception is not kept as an inner exception.
                    throw new ArgumentException(string.Format("Failed to parse document with IDRule {0}", strPair.Key));
                }
            }
            // A list of RuleXDocument is returned as an enumerable of XDocument, which compiles
            // only because RuleXDocument derives from XDocument.
            return rulesDocuments;
        }

        public void Save(params IEnumerable<XDocument>[] documents)
        {
            // Documents of other types and unmodified rules are dropped. The ?. chain yields null
            // only when documents[0] is null, which the next check rejects. An empty result still
            // stamps the version.
            var rulesDocuments = documents[0]?.OfType<RuleXDocument>()?.Where(x => x.Modified)?.ToList();
            rulesDocuments.NullCheck("");
            using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                using (var databaseTransaction = databaseConnection.BeginTransaction())
                {
                    try
                    {
                        const string EXECUTE_Update_RULE = "UPDATE [dbo].[Rules] SET [Definition] = @Definition, [LastModified] = GETUTCDATE() WHERE [IDRule] = @IDRule";
                        using (var updateCommand = databaseConnection.CreateCommand(EXECUTE_Update_RULE))
                        {
                            updateCommand.CommandType = CommandType.Text;
                            updateCommand.CommandTimeout = UnlimitedCommandTimeout;
                            var parameters = new[]
                            {
                                new DatabaseParameter("@IDRule", SqlDbType.Char, 36),
                                new DatabaseParameter("@Definition", SqlDbType.Xml),
                            };
                            // Parameters are attached once, and the loop only changes their values
                            // for each rule.
                            updateCommand.AddParameters(parameters);
                            foreach (var document in rulesDocuments)
                            {
                                parameters[0].Value = document.Identifier.ToString();
                                // The definition text of document.Document is encoded as UTF-8 and
                                // wrapped in SqlXml for the Xml parameter.
                                parameters[1].Value = new SqlXml(new MemoryStream(Encoding.UTF8.GetBytes(document.Document.ToString())));
                                // Only a count of -1 throws, so a rule ID that updates no row does
                                // not stop the loop.
                                if (updateCommand.ExecuteNonQuery() == -1)
                                    throw new Exception(string.Format("Failed to save document with IDRule {0}", document.Identifier));
                            }
                            // The version is stamped after all rules and in the same transaction,
                            // so it commits only with the definitions.
                            _sqlExecuteHelper.SetVersion(_version, databaseConnection, databaseTransaction);
                            databaseTransaction.Commit();
                        }
                    }
                    catch (Exception)
                    {
                        databaseTransaction.Rollback();
                        throw;
                    }
                }
            }
        }
    }
}
