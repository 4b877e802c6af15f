/*
 * Tests the mobile server helpers by calling them directly: string validation and sanitizing, the
 * HTTP.sys certificate binding wrappers, mapping account names to SIDs, and port range checks. No
 * state is shared between the tests.
 */
using System.Security.Principal;
using VideoOS.Mobile.Helpers;
using VideoOS.Mobile.Helpers.Certificates;
using Xunit;

namespace VideoOS.Mobile.Helpers.Tests
{
    public class HelpersTests
    {
        [Fact]
        public void Sanitizer_ChecksLengthThenCharactersAndAllowsExceptions()
        {
            var sanitizer = new SanitizerWrapper();
            Assert.Equal(SanitizerError.NoError, sanitizer.ValidateString("Mobile server 1"));
            Assert.Equal(SanitizerError.InvalidCharacters, sanitizer.ValidateString("a/b"));
            // The second argument lists characters allowed on top of the default rules, so the dot
            // passes here.
            Assert.Equal(SanitizerError.NoError, sanitizer.ValidateString("a.b", "."));
            // Length is checked before characters: "abcdef/" is seven characters against a limit
            // of 5 and also holds a slash, yet the result is StringTooLong.
            Assert.Equal(SanitizerError.StringTooLong, sanitizer.ValidateString("abcdef/", null, 5));
            Assert.Equal(SanitizerError.InvalidInputString, sanitizer.ValidateString(null));
            // Each rejected character becomes exactly one underscore, so "a/b:c" keeps its five
            // characters.
            Assert.Equal("a_b_c", sanitizer.SanitizeString("a/b:c"));
            Assert.Equal("Code: _b_ 123", CharactersSanitizer.Sanitized("Code: <b> 123"));
        }

        [Fact]
        public void HttpSysBinding_FailsWithMessageWhereHttpApiIsMissing_AndHashesRoundTrip()
        {
            // Parsing accepts uppercase hex but formatting gives lowercase, so "0AFF" comes back
            // as "0aff".
            Assert.Equal("0aff", HttpApiDll.ByteArrayToString(HttpApiDll.StringToByteArray("0AFF")));
            // Where the HTTP API is missing, binding returns false with a non-empty error instead
            // of throwing.
            Assert.False(new CertificateUtilsWrapper().TryBindCertificateToPort("0.0.0.0", "8082", "0aff", "6c1e3a6e-2f2b-4a3e-9d3c-1b5c0f1a7e03", out var error));
            Assert.False(string.IsNullOrEmpty(error));
            Assert.False(HttpApiDll.TryUnbindCertificateFromPort("0.0.0.0", "port", "6c1e3a6e-2f2b-4a3e-9d3c-1b5c0f1a7e03", out error));
            // A failed hash lookup gives an empty string rather than null.
            Assert.Equal(string.Empty, HttpApiDll.GetSslCertificateHashBindedOnPort("0.0.0.0", "8082"));
            Assert.Null(new CertificateUtilsWrapper().TryFindCertificateByPort(8082));
        }

        [Fact]
        public void WellKnownAccountNames_MapToTheirSids()
        {
            Assert.Equal(WellKnownSidType.LocalSystemSid, AccountHelper.MapCommonAccountNameToSid("NT AUTHORITY\\SYSTEM"));
            Assert.Equal(WellKnownSidType.NetworkServiceSid, AccountHelper.MapCommonAccountNameToSid("Network Service"));
            // A name that is not one of the well-known accounts falls back to NullSid.
            Assert.Equal(WellKnownSidType.NullSid, AccountHelper.MapCommonAccountNameToSid(".\\MobileService"));
        }

        [Fact]
        public void Ports_AreValidFrom1To65535()
        {
            Assert.True(PortHelper.IsPortValid("8081"));
            Assert.False(PortHelper.IsPortValid("70000"));
            Assert.False(PortHelper.IsPortValid("http"));
        }
    }
}
