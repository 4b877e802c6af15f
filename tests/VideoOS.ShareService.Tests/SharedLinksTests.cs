/*
 * Tests the /api/sharedLinks endpoint in process through WebApplicationFactory, each client with
 * its own host whose ShareService:PublicAddress setting is overridden. A valid GET returns a list
 * holding one "Public" entry: the public address with the payload appended as a query parameter. A
 * missing, off-pattern or over-long payload gets 400, and an empty public address gets 404.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace VideoOS.ShareService.Tests
{
    public class SharedLinksTests
    {
        /// <summary>
        /// A new factory per client keeps each test's PublicAddress setting from reaching the
        /// others.
        /// </summary>
        private static HttpClient Client(string publicAddress) =>
            new WebApplicationFactory<Program>()
                .WithWebHostBuilder(builder => builder.UseSetting("ShareService:PublicAddress", publicAddress))
                .CreateClient();

        [Fact]
        public async Task GetGivesThePublicLinkWithThePayload()
        {
            var links = await Client("https://share.example.test/open").GetFromJsonAsync<List<KeyValuePair<string, string>>>("/api/sharedLinks?payload=abc_DEF-123");

            var link = Assert.Single(links);
            Assert.Equal("Public", link.Key);
            Assert.Equal("https://share.example.test/open?payload=abc_DEF-123", link.Value);
        }

        [Theory]
        [InlineData("")]
        [InlineData("?payload=bad%20payload!")]
        public async Task GetRefusesMissingOrOffPatternPayload(string query)
        {
            var response = await Client("https://share.example.test/open").GetAsync("/api/sharedLinks" + query);

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        }

        [Fact]
        public async Task GetRefusesTooLongPayload()
        {
            // All 1251 characters are letters that pass the pattern, so only the length can cause
            // the refusal.
            var response = await Client("https://share.example.test/open").GetAsync("/api/sharedLinks?payload=" + new string('a', 1251));

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        }

        [Fact]
        public async Task GetWithoutPublicAddressIsNotFound()
        {
            // With an empty public address there is no link to build, and the endpoint answers 404
            // rather than 400 even though the payload is valid.
            var response = await Client("").GetAsync("/api/sharedLinks?payload=abc");

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        }
    }
}
