/*
 * Checks the opening talk and the tutorials, mostly through Host scripts. One test builds a talk
 * bar hierarchy by hand and drives a StageOpening directly through talknext and Engine.Frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TalkTests
{
    [Fact]
    public void NameEntryAndStepsEndAtTutorialTen()
    {
        var host = new Host().Run("wait 1", "tap StageOpening.talknext", "type 勇者", "tap StageOpening.inputOK",
            "tap StageOpening.talknext", "tap StageOpening.talknext", "tap StageOpening.talknext", "tap StageOpening.talknext", "wait 1", "look");
        Assert.Contains("Display.name: 勇者", host.Out);
        Assert.DoesNotContain("Talk:", host.LastLook);
        Assert.Equal(10, (int)host.Saved("S_system.json")["TutrialCheck"]);
    }

    [Fact]
    public void SecondStepAsksForTheNameAndThenExplains()
    {
        var host = new Host().Run("wait 1", "tap StageOpening.talknext", "look", "type 勇者", "tap StageOpening.inputOK", "wait 0.5", "look");
        Assert.Contains("[StageOpening.inputOK]", host.Out);
        Assert.Contains("Talk: 遊び方をぱぱっと説明するよ", host.LastLook);
        Assert.Contains("Display.name: 勇者", host.LastLook);
    }

    [Fact]
    public void BlacksmithTalkShowsOneBarAStepThenEnds()
    {
        // The TalkBar's first child holds the Face image and its second holds the Talk text. The
        // bar sits under a TalkList whose child count is checked below.
        var list = new GameObject("TalkList").transform;
        var bar = new GameObject("TalkBar");
        bar.transform.SetParent(list, false);
        new GameObject("FaceFrame").transform.SetParent(bar.transform, false);
        new GameObject("Balloon").transform.SetParent(bar.transform, false);
        new GameObject("Face").AddComponent<Image>().transform.SetParent(bar.transform.GetChild(0), false);
        new GameObject("Talk").AddComponent<Text>().transform.SetParent(bar.transform.GetChild(1), false);
        var talk = new GameObject("TalkWindow").AddComponent<StageOpening>();
        talk.TalkBar = bar;
        talk.talkstep = 80;
        Engine.Frame(1f / 60);
        for (int step = 81; step <= 86; step++)
        {
            // The template bar is one child, so at step 81 one extra bar must exist, at 82 two,
            // and so on up to six.
            Assert.Equal(step - 80, list.childCount - 1);
            talk.talknext();
        }
        Engine.Frame(1f / 60);
        // Unity's == reports a destroyed object as null, so this checks that the window removed
        // itself after the sixth talknext and one more frame.
        Assert.True(talk == null);
    }

    [Fact]
    public void DebugNameGivesGold()
    {
        var host = new Host().Run("wait 1", "tap StageOpening.talknext", "type あああでばっぐ", "tap StageOpening.inputOK", "wait 1", "look");
        // The name typed here must set gold to 1000000.
        Assert.Contains("Display.Gold: 1000000 G", host.LastLook);
    }

    [Fact]
    public void HelpOpensItsTutorialAndItsButtonClosesIt()
    {
        var host = new Host().Run("wait 1", "tap Help.Onclick2", "wait 0.1", "look", "tap Tutrial.Onclick", "wait 0.1", "look");
        Assert.Contains("Tutrial.Text: ショップの使い方", host.Out);
        // Tapping the tutorial's own button must remove its text from the last look.
        Assert.DoesNotContain("Tutrial.Text", host.LastLook);
    }
}
