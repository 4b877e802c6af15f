/*
 * Tests updater helpers: parsing tab-separated hotfix report lines and hotfix JSON, delivering an
 * XDMessaging broadcast to a channel, and reading an HTTP error response without an exception.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using QsUpdater;
using TheCodeKing.Net.Messaging;
using UpdateHotfixService;
using XDMessaging;
using Xunit;

public class QsUpdaterTests
{
    [Fact]
    public void HotfixHistory_ReadsReportLinesAndRejectsBrokenOnes()
    {
        var list = Hotfix.DeserializeFileLines(new[] { "012\t2024-03-01\tFix stampa\ta.dll, b.dll\t77", "" }, "24.1.0");
        Assert.Equal("24.1.0.012", list[0].Name);
        Assert.Equal(new DateTime(2024, 3, 1), list[0].PublishDate);
        Assert.Equal("a.dll" + Environment.NewLine + "b.dll", list[0].ChangedFilesAsString);
        // A line without tabs is rejected with FormatException.
        Assert.Throws<FormatException>(() => Hotfix.DeserializeFileLines(new[] { "013 senza tab" }, "24.1.0"));
        Assert.Equal("Fix", Hotfix.DeserializeJSON("[{\"Name\":\"24.1.0.012\",\"Description\":\"Fix\"}]")[0].Description);
    }

    [Fact]
    public void NotifyToControlPanel_BroadcastReachesTheChannel()
    {
        new XDMessaging.XDListener().Receive("QsUpdaterTestChannel");
        XDBroadcast.CreateBroadcast(XDTransportMode.HighPerformance, false).SendToChannel("QsUpdaterTestChannel", "hotfix");
        // After the send, exactly the one "hotfix" message is expected on the channel.
        Assert.Equal(new[] { "hotfix" }, new XDMessaging.XDListener().Receive("QsUpdaterTestChannel"));
    }

    [Fact]
    public void GetResponseNoException_GivesTheErrorStatusInsteadOfThrowing()
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:8083/");
        listener.Start();
        // A single request is served with 404 on a background task. WebRequest.GetResponse would
        // throw WebException for that status, whereas GetResponseNoException must return the
        // response.
        var serve = Task.Run(() => { var c = listener.GetContext(); c.Response.StatusCode = 404; c.Response.Close(); });
        var response = ((HttpWebRequest)WebRequest.Create("http://127.0.0.1:8083/File_Download/Update/24/update.txt")).GetResponseNoException();
        serve.Wait();
        listener.Stop();
        Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        // The prefix comparison ignores case, so "qsmech" matches.
        Assert.True("QsMech24_Inv2022".StartsWithInvariantCultureIgnoreCase("qsmech"));
    }
}
