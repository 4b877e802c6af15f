/*
 * Tests the performance counter Configuration parser, which takes XML text and an error callback
 * and fills Definitions, keyed by category, when Parse runs. The first test's callback rethrows,
 * so any parse error fails it. The second test collects the error and checks that a bad counter
 * type, a nameless category or unclosed XML each reach the callback.
 */
using System;
using System.Diagnostics;
using System.Linq;
using VideoOS.Shared.PerformanceCounters;
using Xunit;

namespace VideoOS.Shared.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void ParseReadsCategoriesAndCounters()
        {
            var configuration = new Configuration(
                "<PerformanceCounters><Category Name='C' Help='h'><Counter Name='Frame Time' Type='AverageTimer32'/></Category></PerformanceCounters>",
                ex => throw ex);

            configuration.Parse();

            var category = configuration.Definitions.Single();
            Assert.Equal("C", category.Key.Name);
            Assert.Equal(PerformanceCounterType.AverageTimer32, category.Value.Single().CounterType);
        }

        [Theory]
        [InlineData("<PerformanceCounters><Category Name='C'><Counter Name='X' Type='NoSuchType'/></Category></PerformanceCounters>")]
        [InlineData("<PerformanceCounters><Category><Counter Name='X' Type='NumberOfItems32'/></Category></PerformanceCounters>")]
        [InlineData("<PerformanceCounters>")]
        public void ParseHandsErrorsToTheHandler(string xml)
        {
            Exception error = null;
            var configuration = new Configuration(xml, ex => error = ex);

            configuration.Parse();

            Assert.NotNull(error);
            // In the first case category C is valid and only its counter is wrong, yet Definitions
            // stays empty, so one bad counter drops the whole result.
            Assert.Empty(configuration.Definitions);
        }
    }
}
