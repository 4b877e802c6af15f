/*
 * Covers the command-line help of CommandsManager and a verb it does not know, the conversion of
 * minutes to timer milliseconds, and FormLogs opening and closing while its log folder does not
 * exist.
 */
using QsControlPanel.Core;
using Xunit;

public class QsControlPanelTests
{
    [Fact]
    public void CommandLineVerbs_AreListedAndUnknownOnesIgnored()
    {
        var commands = new CommandsManager();
        string help = commands.GetCommandsHelp();
        foreach (var verb in new[] { "/openticket:", "/runsupremo:", "/runteamviewer:", "/runqsupdater:", "/showlogform:", "/help:" })
            Assert.Contains(verb, help);
        // An unknown verb only has to return without throwing. No other assertion follows.
        commands.Run("/nonexistent");
    }

    [Fact]
    public void TimeLapse_MinutesBecomeTimerMilliseconds()
    {
        // 240 minutes × 60 s × 1000 ms = 14,400,000 ms.
        Assert.Equal(240 * 60 * 1000, QsControlPanel.Utility.ConvertMinuteToMillisecond(240));
    }
}

public class FormLogsTests
{
    /// <summary>Needs an X display (DISPLAY).</summary>
    [Fact]
    public void TheLogFormOpensAndClosesBeforeAnyLogFolderExists()
    {
        // A random name under the temp path gives a folder that does not exist yet.
        string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
        QsControlPanel.Forms.FormLogs.LogFilesFolder = folder;
        var errors = new System.Collections.Generic.List<System.Exception>();
        System.Threading.ThreadExceptionEventHandler record = (s, e) => errors.Add(e.Exception);
        // Exceptions thrown in WinForms handlers while DoEvents pumps messages reach
        // Application.ThreadException once a handler is attached. They are recorded so the test
        // can fail on them, and the handler is removed in finally.
        System.Windows.Forms.Application.ThreadException += record;
        try
        {
            using (var form = new QsControlPanel.Forms.FormLogs())
            {
                form.Show();
                System.Windows.Forms.Application.DoEvents();
                form.Close();
            }
        }
        finally
        {
            System.Windows.Forms.Application.ThreadException -= record;
        }
        Assert.Empty(errors);
        // Showing and closing the form must not create the log folder.
        Assert.False(System.IO.Directory.Exists(folder));
    }
}
