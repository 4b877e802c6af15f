/*
 * Tests the event server SQL selection page. Its provider hands out the page only by its name,
 * prefills it from the connection string stored in the registry, and returns that string as the
 * event server parameter.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using EventServerSQLSelectWizardPage;
using Microsoft.Win32;
using Xunit;

namespace EventServerSQLSelectWizardPage.Tests
{
    public class SQLSelectWizardPageTests
    {
        [Fact]
        public void Page_PrefillsFromTheStoredConnectionString_AndHandsItOnAsTheEventServerParameter()
        {
            // Mono keeps the registry in files: point it at a folder of this test before the first registry access.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\VideoOS\Database"))
                key.SetValue("EventServerConnectionString", "Data Source=127.0.0.1;Initial Catalog=Surveillance_ES;Integrated Security=True");

            var provider = new EventServerSQLWizardPageProvider();
            Assert.Null(provider.CreateInstance("OtherPage"));
            var page = (SQLSelectWizardPage)provider.CreateInstance("SQLSelectWizardPage");
            // The instance created by name is the same object the provider lists first.
            Assert.Same(page, provider.GetWizardPages()[0]);

            // The returned string is parsed so that its parts are compared rather than its exact
            // text.
            var collected = new SqlConnectionStringBuilder(page.CollectParameters()[SQLSelectWizardPageParameterKeys.SQL_CONNECTION_STRING_ES]);
            Assert.Equal("127.0.0.1", collected.DataSource);
            Assert.Equal("Surveillance_ES", collected.InitialCatalog);
        }
    }
}
