/*
 * Tests SQL connection string helpers and the master key helper. SqlConnectionModifiedStorage
 * wraps an existing storage to point at a server with no database while keeping its SQL login.
 * KeyManagementHelper first runs in setup mode to create keys behind a system password, then in
 * update mode over the same in-memory IKeyStorage to check the password and read the keys back.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using VideoOS.Utilities.Database;
using VideoOS.Utilities.KeyManagement;
using Xunit;

namespace VideoOS.Utilities.Database.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void ModifiedStorage_KeepsCredentialsAndPointsAtServerWithoutDatabase()
        {
            var storage = new SqlConnectionInMemoryStorage("Data Source=127.0.0.1;Initial Catalog=Surveillance;User ID=sa;Password=pw");
            var manager = new SqlConnectionManager(storage);
            Assert.Equal("127.0.0.1", manager.ServerName);
            Assert.Equal("Surveillance", manager.DatabaseName);

            // Wrapping the storage with the server name and a null database points the connection
            // at the server alone.
            var master = new SqlConnectionManager(new SqlConnectionModifiedStorage(storage, manager.ServerName, null));
            // Parsing the resulting connection string shows the user and password were carried
            // over.
            var builder = new SqlConnectionStringBuilder(master.GetSqlConnection().ConnectionString);
            Assert.Null(master.DatabaseName);
            Assert.Equal("sa", builder.UserID);
            Assert.Equal("pw", builder.Password);

            var generated = SqlConnectionUtilities.GenerateConnectionString("127.0.0.1", "Events");
            // A generated connection string uses integrated security rather than a SQL login.
            Assert.True(generated.IntegratedSecurity);
            Assert.Equal("Events", generated.InitialCatalog);
            Assert.Throws<ArgumentException>(() => new SqlConnectionInMemoryStorage(""));
        }

        [Fact]
        public void KeyManagementHelper_KeepsMasterKeysBehindTheSystemPassword()
        {
            var storage = new MemoryKeyStorage();
            // Created with false, the helper accepts the password it is given; the one created
            // with true below refuses a wrong one.
            var setup = new KeyManagementHelper(storage, false, null);
            setup.EnsureSystemPassword("system-pw", "NT AUTHORITY\\NETWORK SERVICE");
            var (masterKey, masterKeyV2) = setup.ObtainMasterKeys();
            Assert.Equal(32, masterKey.Length);
            // The master key is 32 bytes, and the second key differs from it.
            Assert.NotEqual(masterKey, masterKeyV2);

            var update = new KeyManagementHelper(storage, true, null);
            Assert.Throws<UnauthorizedAccessException>(() => update.EnsureSystemPassword("wrong", "account"));
            // The right password is accepted although the account name differs from the one given
            // at setup.
            update.EnsureSystemPassword("system-pw", "account");
            // The same storage yields the same master key after the update run.
            Assert.Equal(masterKey, update.ObtainMasterKeys().masterKey);
        }

        /// <summary>
        /// Keeps keys in a dictionary: reading an unknown name gives null, and writing replaces any
        /// existing value.
        /// </summary>
        private sealed class MemoryKeyStorage : IKeyStorage
        {
            private readonly Dictionary<string, byte[]> _keys = new Dictionary<string, byte[]>();

            public byte[] ReadKey(string keyName) => _keys.TryGetValue(keyName, out var value) ? value : null;

            public void WriteKey(string keyName, byte[] value) => _keys[keyName] = value;
        }
    }
}
