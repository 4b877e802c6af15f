/*
 * Loads every public static string property of the resource class through a ResourceManager by its
 * own name under the invariant culture, and fails if any comes back null or empty. It also formats
 * one audit message requested for a Danish culture.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using VideoOS.IM.Server.Localization.Resources;
using Xunit;

namespace VideoOS.IM.Server.Localization.Tests
{
    public class StringsTests
    {
        [Fact]
        public void AuditLogMessagesLoadByNameAsTheAuditLoggerReadsThem()
        {
            // The IM server's audit log reader builds this ResourceManager and asks for "AuditLogMessage" + name.
            var resource = new ResourceManager(typeof(Strings));
            var missing = typeof(Strings).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(string) && string.IsNullOrEmpty(resource.GetString(p.Name, CultureInfo.InvariantCulture)))
                .Select(p => p.Name);
            Assert.Empty(missing);
            // The da-DK request still yields English text here, and the three placeholders take
            // type, name and position in that order.
            Assert.Equal("printed (Incident Type: Fire, Name: Hall, Position: 3)",
                string.Format(resource.GetString("AuditLogMessageReportPrinted", new CultureInfo("da-DK")), "Fire", "Hall", 3));
            Assert.Equal("SUCCESSFULLY RETREIVED TEST STRING", Strings.TestString);
        }
    }
}
