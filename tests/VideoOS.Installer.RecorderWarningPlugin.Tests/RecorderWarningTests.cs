/*
 * Tests when the recorder warning pages are shown, with each case set up only through GlobalData
 * values.
 */
using System.Collections.Generic;
using VideoOS.Installer.Common;
using VideoOS.Installer.RecorderWarningPlugin;
using Xunit;

public class RecorderWarningTests
{
    /// <summary>
    /// Clears GlobalData, stores the arguments as name and value pairs, and asks a new page action
    /// whether to show; an odd count throws on the last name.
    /// </summary>
    private static bool PageShown(params string[] globals)
    {
        GlobalData.Clear();
        for (int i = 0; i < globals.Length; i += 2)
            GlobalData.SetValue(globals[i], globals[i + 1], "test");
        return new RecorderWarningPageActions().BeforeActivatePage(new Dictionary<string, string>());
    }

    [Fact]
    public void SecurityPatchPageShowsOnlyForAnUpgradeThatKeepsItsData()
    {
        Assert.True(PageShown());                                   // no configuration database to ask: warn
        Assert.False(PageShown("SQL-KEEP-DATA", "no"));
        Assert.False(PageShown("SQL-CREATE-DATABASE", "YES"));
        // A configuration database that cannot be read gives no warning (the version check fails first).
        Assert.False(PageShown("SQL_CONNECTION_STRING_MS", "Server=127.0.0.1,1;Database=Surveillance;User Id=sa;Password=x;Connect Timeout=2"));
    }

    [Fact]
    public void EvidenceLockWarningNeedsAnUpgradeAndAnEvidenceLockLicence()
    {
        var subscriber = new EvidenceLocksUnsupportedWarningPageSubscriber();
        GlobalData.Clear();
        // Not an upgrade, so no evidence lock warning.
        Assert.False(subscriber.BeforeActivate(new Dictionary<string, string>()));
        GlobalData.SetValue("IS_UPGRADE", "true", "test");
        Assert.False(subscriber.BeforeActivate(new Dictionary<string, string>()));   // the licence has no evidence-lock feature
        // Even when hidden, the page content is still built with its heading.
        Assert.Equal("Warning", subscriber.GetContent().Heading);
        GlobalData.Clear();
    }
}
