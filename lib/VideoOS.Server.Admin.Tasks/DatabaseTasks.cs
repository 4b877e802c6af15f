// The management server's configuration tasks (VideoOS.Server.Admin.Tasks), written from the server configurator's
// calls (part 125): the database steps. Each works on the database a connection storage names, through the database
// tool's engine (part 063) where it creates or upgrades a database.
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Security.Cryptography;
using VideoOS.Tools.DBUpdate;
using VideoOS.Utilities.Database;

namespace VideoOS.Server.Admin.Tasks
{
    /// <summary>Base of the tasks: the log and a connection to the stored database.</summary>
    public abstract class ConfigurationTaskBase
    {
        protected ConfigurationTaskBase(ILog log)
        {
            Log = log;
        }

        protected ILog Log { get; }

        /// <summary>
        /// Each call opens a new connection from the stored connection string; the caller owns and
        /// disposes it.
        /// </summary>
        protected static DatabaseConnection Open(ISqlConnectionSecureStorage storage) =>
            new DatabaseConnection(storage.RetrieveConnectionString());

        protected static void Execute(ISqlConnectionSecureStorage storage, string sql, params (string Name, object Value)[] parameters)
        {
            using (var connection = Open(storage))
            using (var command = connection.CreateCommand(sql))
            {
                foreach (var (name, value) in parameters)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = name;
                    // A null value is sent as DBNull, because a parameter whose Value is null is
                    // treated by ADO.NET as not supplied.
                    parameter.Value = value ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }
                command.ExecuteNonQuery();
            }
        }
    }

    /// <summary>Creates (or reuses) the management, identity-provider and incident-manager databases and runs the update scripts.</summary>
    public class SetupDatabaseTask : ConfigurationTaskBase
    {
        public SetupDatabaseTask(ILog log) : base(log)
        {
        }

        public void Install(ISqlConnectionSecureStorage managementServer, ISqlConnectionSecureStorage identityProvider, ISqlConnectionSecureStorage incidentManager,
            string scriptsFolder, string productSku, byte[] masterKey, byte[] masterKeyV2, Version currentVersion, bool isExternallyManaged, bool createDatabase)
        {
            string ms = managementServer.RetrieveConnectionString();
            string idp = identityProvider.RetrieveConnectionString();
            string im = incidentManager.RetrieveConnectionString();
            // Databases are created only when asked for and not externally managed. In every case
            // the scripts below then run against the existing or new database.
            if (createDatabase && !isExternallyManaged)
            {
                foreach (var connectionString in new[] { ms, idp, im })
                {
                    var builder = new SqlConnectionStringBuilder(connectionString);
                    string databaseName = builder.InitialCatalog;
                    // CREATE DATABASE has to run against master because the target does not exist
                    // yet; the original catalog name is kept in databaseName for the call.
                    builder.InitialCatalog = "master";
                    Log.WriteDebugLog("Creating database " + databaseName);
                    SqlTools.CreateDatabase(builder.ConnectionString, databaseName, true);
                }
            }
            else
            {
                Log.WriteDebugLog(string.Format(CultureInfo.InvariantCulture, "Upgrading the existing database from version {0}", currentVersion?.ToString() ?? "(unknown)"));
            }
            // A missing key is passed to the update scripts as an empty string, not as null.
            string key = masterKey == null ? string.Empty : Convert.ToBase64String(masterKey);
            string keyV2 = masterKeyV2 == null ? string.Empty : Convert.ToBase64String(masterKeyV2);
            var scriptTools = new ScriptTools();
            string updatedTo = SqlTools.UpdateDatabase(ms, scriptsFolder, null, null, key, keyV2, scriptTools);
            Log.WriteDebugLog("Management server database updated to " + (string.IsNullOrEmpty(updatedTo) ? "(no updates)" : updatedTo));
            // The database type is set only after the scripts have run, from the product SKU
            // string.
            SqlTools.SetDatabaseType(ms, (DatabaseType)SqlTools.GetDatabaseTypeFromString(productSku));
            SqlTools.UpdateAndMigrateIdpTables(idp, scriptsFolder, key, keyV2, scriptTools);
        }
    }

    /// <summary>Stores whether usage data may be collected (the privacy page's choice).</summary>
    public class SetPrivacyPolicyTask : ConfigurationTaskBase
    {
        public SetPrivacyPolicyTask(ILog log) : base(log)
        {
        }

        public void Create(ISqlConnectionSecureStorage storage, string collectUsageData)
        {
            // Only "true" and "yes" (any case) and "1" mean true; anything else, null included,
            // stores false.
            bool collect = string.Equals(collectUsageData, "true", StringComparison.OrdinalIgnoreCase) || collectUsageData == "1" || string.Equals(collectUsageData, "yes", StringComparison.OrdinalIgnoreCase);
            Log.WriteDebugLog("Usage data collection: " + collect);
            // There is no WHERE clause, so every row of System gets the value.
            Execute(storage, "UPDATE [dbo].[System] SET [CollectUsageData] = @collect", ("@collect", collect));
        }
    }

    /// <summary>Creates the key pair licences are signed against; the private key is stored encrypted with the master key.</summary>
    public class CreateLicenseAsymmetricKeyTask : ConfigurationTaskBase
    {
        public CreateLicenseAsymmetricKeyTask(ILog log) : base(log)
        {
        }

        public void Create(ISqlConnectionSecureStorage storage, byte[] masterKey)
        {
            // An empty or missing key is rejected before any key pair is generated.
            if (masterKey == null || masterKey.Length == 0)
                throw new ArgumentException("The master key is empty.", nameof(masterKey));
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                // ExportCspBlob(true) includes the private key, which is encrypted before it
                // reaches the database; the public blob (false) is stored as is.
                byte[] privateKey = EncryptWithKey(rsa.ExportCspBlob(true), masterKey);
                Log.WriteDebugLog("Storing the licence key pair");
                // IF NOT EXISTS keeps an existing pair, so on a repeat run the newly generated
                // pair is discarded and the stored one stays.
                Execute(storage, "IF NOT EXISTS (SELECT 1 FROM [dbo].[LicenseKey]) INSERT INTO [dbo].[LicenseKey] ([PublicKey], [EncryptedPrivateKey]) VALUES (@publicKey, @privateKey)",
                    ("@publicKey", rsa.ExportCspBlob(false)), ("@privateKey", privateKey));
            }
        }

        /// <summary>AES with a key derived from the master key; the IV leads the result.</summary>
        internal static byte[] EncryptWithKey(byte[] data, byte[] masterKey)
        {
            using (var sha = SHA256.Create())
            using (var aes = Aes.Create())
            {
                // SHA-256 always yields 32 bytes, so a master key of any length gives an AES-256
                // key.
                aes.Key = sha.ComputeHash(masterKey);
                // A fresh random IV is used per call and stored in front of the cipher text. With
                // the default CBC and PKCS7 padding, 100 bytes of data give a 16-byte IV plus 112
                // bytes of cipher, 128 bytes in all.
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                {
                    byte[] cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
                    byte[] result = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                    return result;
                }
            }
        }
    }

    /// <summary>Has the certificate issuer tool issue the media database certificate and stores it.</summary>
    public class CreateMediaDatabaseCertificateTask : ConfigurationTaskBase
    {
        public CreateMediaDatabaseCertificateTask(ILog log) : base(log)
        {
        }

        public void Create(ISqlConnectionSecureStorage storage, string certificateIssuerPath, string publicKeyPath, byte[] masterKey)
        {
            if (!System.IO.File.Exists(certificateIssuerPath))
                throw new System.IO.FileNotFoundException("The certificate issuer was not found.", certificateIssuerPath);
            // The path is quoted so a path with spaces reaches the issuer as a single argument.
            var startInfo = new System.Diagnostics.ProcessStartInfo(certificateIssuerPath, "\"" + publicKeyPath + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            string certificate;
            using (var process = System.Diagnostics.Process.Start(startInfo))
            {
                // Output is read to the end before WaitForExit. Waiting first can block when the
                // child fills the redirected output pipe.
                certificate = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                // Empty output counts as failure even when the exit code is 0.
                if (process.ExitCode != 0 || certificate.Length == 0)
                    throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The certificate issuer failed with exit code {0}.", process.ExitCode));
            }
            Log.WriteDebugLog("Storing the media database certificate");
            // Delete and insert run in one batch so the table holds a single certificate. It is
            // encrypted with the same scheme as the licence private key.
            Execute(storage, "DELETE FROM [dbo].[MediaDatabaseCertificate]; INSERT INTO [dbo].[MediaDatabaseCertificate] ([Certificate]) VALUES (@certificate)",
                ("@certificate", CreateLicenseAsymmetricKeyTask.EncryptWithKey(System.Text.Encoding.UTF8.GetBytes(certificate), masterKey)));
        }
    }

    /// <summary>Registers a service (report server, incident manager ...) in the management server's service registration.</summary>
    public class RegisterServiceTask : ConfigurationTaskBase
    {
        public RegisterServiceTask(ILog log) : base(log)
        {
        }

        public void Register(ISqlConnectionSecureStorage storage, Guid serviceType, string name, Uri uri)
        {
            Log.WriteDebugLog(string.Format(CultureInfo.InvariantCulture, "Registering {0} ({1}) at {2}", name, serviceType, uri));
            // This is an upsert keyed on ServiceType, so there is one row per service type. A new
            // Id is made only on insert, and re-registering keeps the row's Id.
            Execute(storage,
                "IF EXISTS (SELECT 1 FROM [dbo].[RegisteredServer] WHERE [ServiceType] = @type) UPDATE [dbo].[RegisteredServer] SET [Name] = @name, [Uri] = @uri WHERE [ServiceType] = @type "
                + "ELSE INSERT INTO [dbo].[RegisteredServer] ([Id], [ServiceType], [Name], [Uri]) VALUES (NEWID(), @type, @name, @uri)",
                ("@type", serviceType), ("@name", name), ("@uri", uri.ToString()));
        }
    }
}
