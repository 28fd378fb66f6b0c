/*
 * Drives the built game through Host on the stage-select screen, with a save whose first stages
 * are opened, and checks the chosen stage's labels, which talk a departure opens, and what the
 * first run saves. Each case reads the last look, or the whole output when an earlier screen
 * matters.
 */
using Xunit;

public class MapTests
{
    [Fact]
    public void SelectedStageShowsNameUnlocksAndBestDistance()
    {
        // Start(2, ...) opens stages 0 and 1; the expected labels list two next stages at 30 m and
        // 45 m.
        var host = new Host().Start(2, "\"Gold\":0", "\"TutrialCheck\":35").Run("wait 1", "tap selectBtn.Onclick 2", "look");
        Assert.Contains("selectBtn.t_StageName: 東の森", host.LastLook);
        Assert.Contains("selectBtn.t_Stageexp: ステージ解放条件 / 30m 希少鉱物の洞窟 / 45m 岩山のふもと", host.LastLook);
        Assert.Contains("selectBtn.t_StageDist: 最高到達距離 / 0m", host.LastLook);
    }

    [Theory]
    [InlineData(10, 1, "Tutrial.Text: まずは行き先を選んで出発しよう")]
    [InlineData(31, 3, "Talk: そろそろ属性とスキルについて説明するね")]
    [InlineData(32, 4, "Talk: ステータスについてもう少し説明するよ")]
    public void TutorialGatesOpenTheirTalk(int tutorial, int stage, string shown)
    {
        var host = new Host().Start(5, "\"Gold\":0", "\"TutrialCheck\":" + tutorial)
            .Run("wait 1", "tap selectBtn.Onclick " + stage, "tap StageSelect.Onclick_MainGO", "wait 0.5", "look");
        Assert.Contains(shown, host.LastLook);
        // No MainMgr.Onclick line in the look means the talk is on screen and the run has not
        // begun.
        Assert.DoesNotContain("[MainMgr.Onclick]", host.LastLook);
    }

    [Fact]
    public void TutorialTalkStartsTheFirstRunWithoutStamina()
    {
        var host = new Host().Start(1, "\"Stamina\":3,\"StaminaHealTime\":700", "\"TutrialCheck\":10")
            .Run("wait 1", "tap StageSelect.Onclick_MainGO", "wait 0.2", "tap Tutrial.Onclick", "wait 0.2",
                 "tap StageOpening.talknext", "tap StageOpening.talknext", "tap StageOpening.talknext", "wait 1", "look");
        Assert.Contains("[MainMgr.Onclick]", host.LastLook);
        // The save's stamina of 3 is unchanged after this run starts, and TutrialCheck moves from
        // 10 to 20.
        Assert.Equal(3, (int)host.Saved("S_Play.json")["Stamina"]);
        Assert.Equal(20, (int)host.Saved("S_system.json")["TutrialCheck"]);
    }

    [Fact]
    public void SecretStageTalksAndThenRuns()
    {
        var host = new Host().Start(27, "\"Gold\":0", "\"TutrialCheck\":35")
            .Run("wait 1", "tap selectBtn.Onclick 27", "tap StageSelect.Onclick_MainGO", "wait 0.5", "look",
                 "tap StageOpening.talknext", "tap StageOpening.talknext", "wait 1", "look");
        // The talk shows only in the first look, before the taps pass it, so the whole output is
        // searched.
        Assert.Contains("Talk: 変なところねここ", host.Out);
        Assert.Contains("[MainMgr.Onclick]", host.LastLook);
    }
}
