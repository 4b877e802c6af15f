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
        commands.Run("/nonexistent");
    }

    [Fact]
    public void TimeLapse_MinutesBecomeTimerMilliseconds()
    {
        Assert.Equal(240 * 60 * 1000, QsControlPanel.Utility.ConvertMinuteToMillisecond(240));
    }
}
