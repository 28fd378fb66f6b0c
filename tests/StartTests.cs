/*
 * Starts a Host with no seed and checks that the first look shows the opening talk, a level-one
 * HUD with no gold and the first stage, and that S_Play.json exists.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsFirstTalkHudAndMap()
    {
        var host = new Host().Run("wait 1", "look");
        Assert.Contains("Talk: 最初に名前を入力してね", host.Out);
        Assert.Contains("Display.lv: LV1", host.Out);
        Assert.Contains("Display.Gold: 0 G", host.Out);
        Assert.Contains("selectBtn.t_StageName: はじまりの草原", host.Out);
        Assert.Contains("20m 東の森", host.Out);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(host.SaveDir, "S_Play.json")));
    }
}
