/*
 * Checks through reflection that every public static string property of Strings returns non-empty
 * text, and that one known entry reads Webhooks.
 */
using System.Linq;
using System.Reflection;
using VideoOS.Plugins.WebHooks.Localization.Resources;
using Xunit;

namespace VideoOS.Plugins.WebHooks.Localization.Tests
{
    public class StringsTests
    {
        [Fact]
        public void EveryStringPropertyLoadsFromTheEmbeddedResource()
        {
            var missing = typeof(Strings).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(string) && string.IsNullOrEmpty((string)p.GetValue(null)))
                .Select(p => p.Name);
            Assert.Empty(missing);
            // A spot check that the loaded value is the actual text, not merely non-empty.
            Assert.Equal("Webhooks", Strings.MC_WebhooksNodeName);
        }
    }
}
