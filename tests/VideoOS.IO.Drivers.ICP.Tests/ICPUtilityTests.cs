using System;
using System.Net;
using VideoOS.Common.Integration.Rule;
using VideoOS.IO.Drivers;
using Xunit;

public class ICPUtilityTests
{
    private static readonly Uri Server = new Uri("http://127.0.0.1/icp");

    [Fact]
    public void DomainUserGetsWindowsCredentialAndOthersBasicForTheServerOnly()
    {
        var windows = (NetworkCredential)ICPUtility.CreateCredentials(Server, "CORP\\op", "pw");
        Assert.Equal(("CORP", "op"), (windows.Domain, windows.UserName));

        var basic = ICPUtility.CreateCredentials(Server, "op", "pw");
        Assert.IsType<CredentialCache>(basic);
        Assert.Equal("op", basic.GetCredential(Server, "Basic").UserName);
        // Another host gets no credential, so the Basic password is offered only to the given
        // server.
        Assert.Null(basic.GetCredential(new Uri("http://127.0.0.2/"), "Basic"));
    }

    [Fact]
    public void MissingCredentialPartsAreRejected()
    {
        Assert.Throws<ArgumentNullException>(() => ICPUtility.CreateCredentials(null, "op", "pw"));
        Assert.Throws<ArgumentNullException>(() => ICPUtility.CreateCredentials(Server, "", "pw"));
        Assert.Throws<ArgumentNullException>(() => ICPUtility.CreateCredentials(Server, "op", null));
    }

    [Fact]
    public void TriggerTimeIsRoundTripText()
    {
        // The single added tick shows that the text keeps all seven fractional digits and the Z of
        // a UTC kind.
        var metadata = ICPUtility.CreateTriggerTimeMetadata(new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc).AddTicks(1));
        Assert.Equal("2024-05-06T07:08:09.0000001Z", metadata[WellKnownMetaDataNames.DriverEventTimestamp]);
    }
}
