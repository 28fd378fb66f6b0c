/*
 * Drives whole runs through Host: each test seeds a stage number and two JSON fragments with
 * Start, then gives Run a script of waits, taps and looks. It checks the look text in Out and
 * LastLook, the audio log in Err and the files read back with Saved.
 */
using Xunit;

public class RunTests
{
    /// <summary>
    /// Hero and Done are the two fragments most runs share: Hero goes in the first slot and Done in
    /// the second.
    /// </summary>
    const string Hero = "\"Gold\":0";
    const string Done = "\"TutrialCheck\":35";

    [Fact]
    public void RunFightsLevelsUpAndClearsTheFirstStage()
    {
        var host = new Host().Start(1, Hero, Done).Run("wait 1", "tap StageSelect.Onclick_MainGO", "wait 5", "look", "wait 40", "look");
        Assert.Contains("Ob_Enemy.dmg: 4", host.Out);
        Assert.Contains("PlayerAnimation.exp: ", host.Out);
        Assert.DoesNotContain("Display.lv: LV1", host.LastLook);
        Assert.Contains("ResultMgr.ex: はじまりの草原を冒険し20mまで到達した", host.LastLook);
        // Index 1 of Stagelist is the second stage, and its s_pop must read 1 once the first stage
        // is cleared.
        Assert.Equal(1, (int)host.Saved("S_Stage.json")["Stagelist"][1]["s_pop"]);
        Assert.Contains("audio: play Sounds/BGM/Clear", host.Err);
    }

    [Fact]
    public void TapBeforeContactDoublesTheHit()
    {
        // The tap lands at 2.6 s, before contact, and the hit read 0.9 s later must be 8, twice
        // the 4 of the untouched run.
        var host = new Host().Start(1, Hero, Done).Run("wait 1", "tap StageSelect.Onclick_MainGO", "wait 2.6", "tap MainMgr.Onclick", "wait 0.9", "look");
        Assert.Contains("Ob_Enemy.dmg: 8", host.LastLook);
    }

    [Fact]
    public void HealItemRestoresHpAndEmptiesTheSlot()
    {
        var host = new Host().Start(1, "\"Equip\":[-1,-1,-1,-1,-1,-1,0,-1,-1,-1]", Done)
            .Run("wait 1", "tap StageSelect.Onclick_MainGO", "wait 0.5", "look", "tap MainMgr.OnClickHeal", "wait 0.5", "look");
        Assert.Contains("MainMgr.ItemIconText: 傷薬", host.Out);
        Assert.Contains("MainMgr.ItemIconText: なし", host.LastLook);
        Assert.Contains("Display.Hp: HP  60/30", host.LastLook);
    }

    [Fact]
    public void BossComesAtItsDistance()
    {
        var host = new Host().Start(2, "\"AT\":30,\"DE\":20,\"SP\":10", Done).Run("wait 1", "tap selectBtn.Onclick 2", "tap StageSelect.Onclick_MainGO", "wait 19", "look", "wait 1", "look");
        Assert.Contains("Bosseffect.Bar: BOSS", host.Out);
    }

    [Fact]
    public void ZeroHpIsGameOver()
    {
        var host = new Host().Start(21, Hero, Done).Run("wait 1", "tap selectBtn.Onclick 21", "tap StageSelect.Onclick_MainGO", "wait 20", "look");
        Assert.Contains("mで力尽きた", host.LastLook);
        Assert.Contains("audio: play Sounds/BGM/Over", host.Err);
    }

    [Fact]
    public void ReturnAsksAndNoGoesOn()
    {
        var host = new Host().Start(1, Hero, Done).Run("wait 1", "tap StageSelect.Onclick_MainGO", "wait 2", "tap MainMgr.Tab22", "look",
            "tap YNCanvas.BtN", "wait 1", "look", "tap MainMgr.Tab22", "tap YNCanvas.BtY", "wait 1", "look");
        Assert.Contains("YNCanvas.title: 冒険から帰還", host.Out);
        Assert.Contains("mで帰還した", host.LastLook);
        // Out holds the looks separated by blank lines. The second look, taken after No, must
        // still offer the battle tap, so the run went on.
        Assert.Contains("[MainMgr.Onclick]", host.Out.Split("\n\n")[1]);
    }
}

public class ResultTests
{
    [Fact]
    public void ResultLeadsBackToTheMapWithTheNewStage()
    {
        var host = new Host().Start(1, "\"Gold\":0", "\"TutrialCheck\":35").Run("wait 1", "tap StageSelect.Onclick_MainGO", "wait 45", "look", "tap ResultMgr.Onclick", "wait 1", "look");
        Assert.Contains("ResultMgr.Gold: ", host.Out);
        Assert.Contains("Display.distance: 0m地点", host.LastLook);
        Assert.Contains("New: NEW", host.LastLook);
        // Splitting on the button tag and subtracting one counts its uses, so two buttons mean
        // clearing the first stage opened a second.
        Assert.Equal(2, host.LastLook.Split("[selectBtn.Onclick]").Length - 1);
    }
}

public class LevelTests
{
    [Fact]
    public void EachKillGivesAtMostOneLevel()
    {
        var host = new Host().Start(1, "\"exp\":5000", "\"TutrialCheck\":35").Run("wait 1", "tap StageSelect.Onclick_MainGO", "wait 8");
        int kills = (int)host.Saved("S_system.json")["sumpEnemydeath"];
        Assert.True(kills > 1);
        // Even with 5000 exp seeded, the level must equal one plus the saved kill count. Requiring
        // more than one kill keeps this from passing on a single kill.
        Assert.Equal(1 + kills, (int)host.Saved("S_Play.json")["lv"]);
    }
}
