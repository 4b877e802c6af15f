/*
 * Reads every row of Central.ConfigurationData as pairs of a GUID string and a data string, and
 * writes such pairs back one at a time through the SaveConfigurationDataById stored procedure. Get
 * and Save share no state, so either can be called alone, and each opens its own connection from
 * the injected helper. Save runs all writes and the version stamp in one transaction, so a failure
 * on any pair rolls back every earlier pair and leaves the version unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using EventServerDbUpdate.SqlHelpers;
using EventServerInstallerCommon.ExtensionMethod;
using EventServerInstallerCommon.Helper;
using EventServerInstallerCommon.XmlDocument;
using VideoOS.Utilities.Database;
using VideoOS.Utilities.Validation;

namespace EventServerDbUpdate
{
    /// <summary>
    /// DatabaseConfigurationDataRepository
    /// </summary>
    public class DatabaseConfigurationDataRepository : IKeyValueRepository
    {
        /// <summary>
        /// Stays null when the one-argument constructor is used, and Save passes that null to
        /// SetVersion.
        /// </summary>
        private readonly Version _version;
        private readonly ISqlExecuteHelper _sqlExecuteHelper;

        private const int UnlimitedCommandTimeout = 0; // Indefinite

        /// <inheritdoc />
        public string UpdateMessage => GetType().Name;

        /// <summary>
        /// DatabaseConfigurationDataRepository constructor
        /// </summary>
        /// <param name="sqlExecuteHelper">ISqlExecuteHelper</param>
        public DatabaseConfigurationDataRepository(ISqlExecuteHelper sqlExecuteHelper)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
        }

        /// <summary>
        /// DatabaseConfigurationDataRepository constructor
        /// </summary>
        /// <param name="sqlExecuteHelper">ISqlExecuteHelper</param>
        /// <param name="version">Version</param>
        public DatabaseConfigurationDataRepository(ISqlExecuteHelper sqlExecuteHelper, Version version)
        {
            _sqlExecuteHelper = sqlExecuteHelper;
            _version = version;
        }

        /// <inheritdoc />
        public IEnumerable<KeyValuePair<string, string>> Get()
        {
            // Rows are kept in read order, and a list rather than a dictionary is built, so
            // nothing is merged or deduplicated here.
            var strList = new List<KeyValuePair<string, string>>();
            using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                const string SELECT_FROM = "SELECT * FROM [Central].[ConfigurationData]";
                using (var cmd = databaseConnection.CreateCommand(SELECT_FROM))
                {
                    cmd.CommandType = CommandType.Text;
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            string key;
                            // A NULL ID or Data column aborts the whole read with an exception
                            // instead of skipping the row, so the caller gets either every row or
                            // none.
                            if (!rdr.IsDBNull(rdr.GetOrdinal("ID")))
                                key = rdr.GetGuid(rdr.GetOrdinal("ID")).ToString();
                            else
                                throw new Exception("ID is not present");
                            string value;
                            if (!rdr.IsDBNull(rdr.GetOrdinal("Data")))
                                value = rdr.GetString(rdr.GetOrdinal("Data"));
                            else
                                throw new Exception("Configuration data is not present");
                            strList.Add(new KeyValuePair<string, string>(key, value));
                        }
                    }
                }
            }

            // An empty table yields an empty list, not null.
            return strList;
        }


        /// <inheritdoc />
        public void Save(params IEnumerable<KeyValuePair<string, string>>[] configurationDocumentsParams)
        {
            configurationDocumentsParams.NullCheck("");
            // Only the first enumerable of the params array is used, and any further ones are
            // ignored. FirstOrDefault gives null for an empty array, which the next check rejects.
            var configurationDocumentsParam = configurationDocumentsParams.FirstOrDefault()?.ToList();
            configurationDocumentsParam.NullCheck("");
            using (var databaseConnection = _sqlExecuteHelper.GetSqlConnection())
            {
                using (var databaseTransaction = databaseConnection.BeginTransaction())
                {
                    try
                    {
                        // An empty list still reaches SetVersion and Commit, so the version is
                        // stamped even when no data is written.
                        foreach (var configurationDocumentsParam1 in configurationDocumentsParam)
                        {
                            // A new command and a new parameter set are built for each pair.
                            using (var cmd = databaseConnection.CreateCommand("[Central].[SaveConfigurationDataById]"))
                            {
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.CommandTimeout = UnlimitedCommandTimeout;
                                var parameters = new[]
                                {
                                    new DatabaseParameter("@configurationDataId", SqlDbType.UniqueIdentifier),
                                    new DatabaseParameter("@dataxml", SqlDbType.NVarChar),
                                    new DatabaseParameter("@result", SqlDbType.Int)
                                };
                                // A key that is not a GUID makes Guid.Parse throw, which rolls
                                // back the pairs already saved.
                                parameters[0].Value = Guid.Parse(configurationDocumentsParam1.Key);
                                parameters[1].Value = configurationDocumentsParam1.Value;
                                // @result is read back after execution, and its value decides
                                // whether this pair counts as saved.
                                parameters[2].Direction = ParameterDirection.Output;
                                cmd.AddParameters(parameters);
                                cmd.ExecuteNonQuery();
                                // Any result below 1, for example 0, throws and rolls back the
                                // transaction; 1 or more passes.
                                if (int.Parse(parameters[2].Value.ToString(), CultureInfo.InvariantCulture) < 1)
                                    throw new Exception("ConfigurationData " + configurationDocumentsParam1.Key + " cannot be saved");
                            }
                        }

                        // The version is stamped inside the same transaction and after all pairs,
                        // so it commits only together with the data.
                        _sqlExecuteHelper.SetVersion(_version, databaseConnection, databaseTransaction);
                        databaseTransaction.Commit();
                    }
                    catch (Exception)
                    {
                        // Rollback followed by a bare throw keeps the original exception and its
                        // stack for the caller.
                        databaseTransaction.Rollback();
                        throw;
                    }
                }
            }
        }
    }
}
