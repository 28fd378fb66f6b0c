/*
 * Covers options, stamina, ads, saving and the HUD through scripted Host runs, reading looks from
 * Out and LastLook, the audio and ad log from Err and saved JSON through Saved. Stamina is read by
 * counting Display.StaminaBox lines. Where time away matters, StopTime is seeded in whole seconds
 * taken from DateTime.Now ticks.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

public class OptionTests
{
    /// <summary>
    /// Takes the digits before "m" after the distance label, so "Display.distance: 20m地点" gives 20.
    /// </summary>
    static int Distance(string look)
    {
        return int.Parse(Regex.Match(look, @"Display.distance: (\d+)m").Groups[1].Value);
    }

    [Fact]
    public void OptionsPauseTimeSetVolumesAndSpeed()
    {
        var host = new Host().Start(1, "\"Gold\":0", "\"TutrialCheck\":35").Run("wait 1", "tap StageSelect.Onclick_MainGO", "wait 1", "tap Option.onclic", "wait 0.5", "look",
            "slide OptionCanvas.BGMVolume 1.5", "slide OptionCanvas.SEVolume 0.4", "tap OptionCanvas.doublesp", "wait 3", "look", "tap OptionCanvas.Destroythis", "wait 3", "look");
        // looks[0] is taken with the option window just opened, looks[1] 3 s later with it still
        // open, and looks[2] after closing it. Equal first two distances show that time stood
        // still.
        var looks = host.Out.Split("\n\n");
        Assert.Equal(Distance(looks[0]), Distance(looks[1]));
        Assert.True(Distance(looks[2]) > Distance(looks[1]));
        Assert.Contains("audio: once Sounds/SE/zan at 0.4", host.Err);
        var system = host.Saved("S_system.json");
        // The BGM slider was moved to 1.5, but the saved volume must be 1.
        Assert.Equal(1, (double)system["BGMvolume"]);
        Assert.Equal(2, (int)system["speedchk"]);
    }

    [Fact]
    public void DoubleSpeedRunsFarther()
    {
        string[] run = { "wait 1", "tap StageSelect.Onclick_MainGO", "wait 4", "look" };
        var normal = new Host().Start(1, "\"AT\":300", "\"TutrialCheck\":35").Run(run);
        var fast = new Host().Start(1, "\"AT\":300", "\"TutrialCheck\":35,\"speedchk\":2").Run(run);
        // Fast must reach 1.5 times the normal distance in integer math, so a normal 7 m needs at
        // least 10 m. The fast look is passed as the failure message.
        Assert.True(Distance(fast.LastLook) >= Distance(normal.LastLook) * 3 / 2, fast.LastLook);
    }
}

public class StaminaTests
{
    [Fact]
    public void RunCostsStaminaThatComesBackWithTime()
    {
        var host = new Host().Start(1, "\"Gold\":0", "\"TutrialCheck\":35").Run("wait 1", "tap StageSelect.Onclick_MainGO", "wait 1", "look",
            "tap MainMgr.Tab22", "tap YNCanvas.BtY", "wait 185", "look");
        var looks = host.Out.Split("\n\n");
        // One second into the run there are six boxes and a 2:59 countdown. After returning and
        // waiting 185 s there are seven, so the spent stamina came back.
        Assert.Equal(6, Regex.Matches(looks[0], "Display.StaminaBox").Count);
        Assert.Contains("Display.Stamina:  0:02:59", looks[0]);
        Assert.Equal(7, Regex.Matches(looks[1], "Display.StaminaBox").Count);
    }

    [Fact]
    public void NoStaminaAlertsAndACrystalRefills()
    {
        // Ticks divided by TicksPerSecond gives whole seconds since year one, which is the unit
        // StopTime is seeded in. Subtracting 10 marks only a short time away.
        long away = DateTime.Now.Ticks / TimeSpan.TicksPerSecond - 10;
        var host = new Host().Start(1, "\"Stamina\":0,\"StaminaHealTime\":1260,\"Crystal\":1", "\"TutrialCheck\":35,\"StopTime\":" + away)
            .Run("wait 1", "tap StageSelect.Onclick_MainGO", "wait 0.5", "look", "tap AlertView.OnclickHealStamina", "wait 1", "resume", "wait 0.5", "look");
        Assert.Contains("AlertView.title: スタミナが足りません", host.Out.Split("\n\n")[0]);
        Assert.Contains("Display.Crystal: 0 C", host.LastLook);
        // After the crystal refill, the look must show five boxes and no crystals left.
        Assert.Equal(5, Regex.Matches(host.LastLook, "Display.StaminaBox").Count);
    }

    [Fact]
    public void PauseStoresTheStopTime()
    {
        var host = new Host().Start(1, "\"Gold\":0", "\"TutrialCheck\":35").Run("wait 1", "pause");
        // The saved StopTime, in the same seconds unit, must fall within the last 60 s.
        Assert.InRange((long)host.Saved("S_system.json")["StopTime"], DateTime.Now.Ticks / TimeSpan.TicksPerSecond - 60, DateTime.Now.Ticks / TimeSpan.TicksPerSecond);
    }

    [Fact]
    public void StartRefillsForTheTimeAway()
    {
        long away = DateTime.Now.Ticks / TimeSpan.TicksPerSecond - 500;
        // Seeded with two stamina and 500 s away, the look must already show four boxes.
        var host = new Host().Start(1, "\"Stamina\":2,\"StaminaHealTime\":900", "\"TutrialCheck\":35,\"StopTime\":" + away).Run("wait 0.5", "look");
        Assert.Equal(4, Regex.Matches(host.LastLook, "Display.StaminaBox").Count);
    }
}

public class AdTests
{
    [Fact]
    public void VideoRefillsStaminaAndLoadsAgain()
    {
        var host = new Host().Start(1, "\"Stamina\":0,\"StaminaHealTime\":1260", "\"TutrialCheck\":35").Run("wait 1", "tap StageSelect.Onclick_MainGO", "wait 0.5",
            "tap AlertView.admovie", "wait 1", "look");
        Assert.Contains("ad: banner YOUR_BANNER_AD_UNIT_ID loaded", host.Err);
        Assert.Contains("AlertView.ex: 視聴完了しました.スタミナを回復します", host.LastLook);
        Assert.Equal(7, Regex.Matches(host.LastLook, "Display.StaminaBox").Count);
        // Two video loads are expected, so another video loads after the one that was watched.
        Assert.Equal(2, Regex.Matches(host.Err, "ad: video loaded").Count);
    }

    [Fact]
    public void FailedLoadAlertsAndRetriesAfterThirtySeconds()
    {
        var host = new Host().Start(1, "\"Gold\":0", "\"TutrialCheck\":35").Run("network off", "wait 1", "look", "network on", "wait 31");
        Assert.Contains("AlertView.ex: ロードに失敗しました.通信環境の良いところでやり直してください", host.Out);
        // The failure logged while the network was off must come before the single load that
        // follows the 31 s wait.
        Assert.True(host.Err.IndexOf("ad: video failed to load") < host.Err.IndexOf("ad: video loaded"));
        Assert.Single(Regex.Matches(host.Err, "ad: video loaded"));
        // A fresh Host waiting only 28 s after the network returns must log no load, so no retry
        // comes that early.
        Assert.DoesNotContain("ad: video loaded", new Host().Run("network off", "wait 1", "network on", "wait 28").Err);
        // A second failure, forced by tapping the video button with the network off, must also be
        // retried, giving two failures and two loads.
        var again = new Host().Start(1, "\"Gold\":0", "\"TutrialCheck\":35").Run("network off", "wait 1", "network on", "wait 31", "tap StageSelect.Onclick_MainGO",
            "network off", "tap MainMgr.admovie", "wait 1", "network on", "wait 31");
        Assert.Equal(2, Regex.Matches(again.Err, "ad: video failed to load").Count);
        Assert.Equal(2, Regex.Matches(again.Err, "ad: video loaded").Count);
    }

    [Fact]
    public void EveryFourthGameOverShowsTheVideo()
    {
        // Seeded with overAd 2, the game over on stage 21 must play the video, leave 7 stamina and
        // save overAd as 3.
        var host = new Host().Start(21, "\"Stamina\":3,\"StaminaHealTime\":700", "\"TutrialCheck\":35,\"overAd\":2").Run("wait 1", "tap selectBtn.Onclick 21", "tap StageSelect.Onclick_MainGO", "wait 20");
        Assert.Contains("ad: video played", host.Err);
        Assert.Equal(7, (int)host.Saved("S_Play.json")["Stamina"]);
        Assert.Equal(3, (int)host.Saved("S_system.json")["overAd"]);
    }
}

public class SaveTests
{
    [Fact]
    public void RestartBringsBackTheGame()
    {
        var host = new Host().Run("wait 1", "tap StageOpening.talknext", "type 勇者", "tap StageOpening.inputOK",
            "tap StageOpening.talknext", "tap StageOpening.talknext", "tap StageOpening.talknext", "tap StageOpening.talknext", "wait 1");
        foreach (var file in new[] { "S_Enemy.json", "S_Play.json", "S_Stage.json", "S_Item.json", "S_system.json" })
        {
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(host.SaveDir, file)), file);
        }
        // A new player's item list is saved as null.
        Assert.Null(host.Saved("S_Item.json")["Itemlist"]);
        // Running the same host further must show the entered name and no talk line.
        host.Run("wait 1", "look");
        Assert.Contains("Display.name: 勇者", host.LastLook);
        Assert.DoesNotContain("Talk:", host.LastLook);
    }
}

public class SaveOnDemandTests
{
    [Fact]
    public void LoadBringsBackWhatWasLastSaved()
    {
        // Each buy costs 100 here. Savepub runs at 400 and the second buy leaves 300 in the first
        // look, so loadpub must bring back 400.
        var host = new Host().Start(2, "\"Gold\":500", "\"TutrialCheck\":35").Run("wait 1", "tap StoreLV.Tab", "tap BuyMgr.Onclick1", "wait 0.1",
            "tap BuyBar.Onclick", "tap BuyMgr.OnclickBuyButton", "tap SaveLoad.savepub", "tap BuyBar.Onclick", "tap BuyMgr.OnclickBuyButton", "wait 0.5", "look",
            "tap SaveLoad.loadpub", "tap MainMgr.Tab2", "tap selectBtn.Onclick 2", "wait 0.5", "look");
        Assert.Contains("Display.Gold: 300 G", host.Out.Split("\n\n")[0]);
        Assert.Contains("Display.Gold: 400 G", host.LastLook);
        Assert.Contains("selectBtn.t_StageName: 東の森", host.LastLook);
    }
}

public class HudTests
{
    [Fact]
    public void HudMusicSoundsTickerAndFades()
    {
        var host = new Host().Start(1, "\"Gold\":12,\"Crystal\":2", "\"TutrialCheck\":35").Run("wait 1", "look", "tap Status.Tab", "tap MainMgr.Tab2",
            "tap StageSelect.Onclick_MainGO", "wait 4", "look");
        Assert.Contains("Display.Gold: 12 G", host.Out);
        Assert.Contains("Display.Crystal: 2 C", host.Out);
        Assert.Contains("Display.lv: LV1", host.Out);
        Assert.Contains("MoveText.Originalob: ", host.Out);
        // Only the first look, on the map, shows 0 m. After 4 s of the run the distance must have
        // moved.
        Assert.Contains("Display.distance: 0m地点", host.Out.Split("\n\n")[0]);
        Assert.DoesNotContain("Display.distance: 0m地点", host.LastLook);
        Assert.Contains("audio: once Sounds/SE/select", host.Err);
        Assert.Contains("audio: play Sounds/BGM/Battle", host.Err);
        Assert.Contains("audio: once Sounds/SE/zan", host.Err);
        Assert.Contains("fade: MainMgr.FadeCanvas covered", host.Err);
        Assert.Contains("fade: MainMgr.FadeCanvas uncovered", host.Err);
    }
}
