/*
 * Calls the game's rules in process on tables loaded once for the class: table parsing, battle
 * formulas, experience, drops, stage unlocking, stats, stamina, store level, JSON saving and
 * decorations. All tests share the static Data state, so several reset the fields they change, and
 * the assembly attribute in PoolTests stops tests from running in parallel.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The game's rules, called in process on the loaded tables.</summary>
public class RuleTests
{
    static RuleTests()
    {
        // HOME is set before Data is created so that saves, such as the S_Stage.json checked
        // later, go to a fresh folder.
        Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("game-rules").FullName);
        // Creating the Data component loads the tables that the tests read through Data's static
        // fields.
        new GameObject("Data").AddComponent<Data>();
    }

    [Fact]
    public void TablesLandInTheirFields()
    {
        var mushroom = Data.D_Enemy.Enlist[3];
        Assert.Equal("キノコ", mushroom.name);
        Assert.Equal(1, mushroom.DropItem1No);
        Assert.Equal(new[] { 0, 0, 0, 1, 0, 0 }, mushroom.ElementAttack);
        Assert.Equal(new[] { -1, 0, 0, 0, 1, 0 }, mushroom.ElementResist);
        Assert.Equal(-1, Data.D_Enemy.Enlist[2].DropItem1No);

        var forest = Data.D_Stage.Stagelist[1];
        Assert.Equal(2, forest.nextnum);
        // nextId and ClearDist pair up by index: stage 2 needs 30 m and stage 3 needs 45 m.
        Assert.Equal(new[] { 2, 3 }, forest.nextId[..2]);
        Assert.Equal(new[] { 30, 45 }, forest.ClearDist[..2]);
        Assert.Equal(new[] { 0, 1, 2 }, forest.MonsterList[..forest.monsnum]);
        Assert.Equal((4, 25), (forest.BossMonsterNo, forest.BossDist));
        // Stage 0 has no boss, so both boss fields are 0.
        Assert.Equal((0, 0), (Data.D_Stage.Stagelist[0].BossMonsterNo, Data.D_Stage.Stagelist[0].BossDist));

        Assert.Equal(It.type.TOOL, Data.D_Item.Itemlist[0].itype);
        Assert.Equal(("木の剣", It.type.WEPON, It.wetype.ZAN), (Data.D_Item.Itemlist[30].name, Data.D_Item.Itemlist[30].itype, Data.D_Item.Itemlist[30].iwetype));
        Assert.Equal(1, Data.D_Item.Itemlist[37].ElementAttack[(int)ELEMENT.FIRE]);
        Assert.Equal(1, Data.D_Item.Itemlist[43].SkillAttack[(int)SKILL.HEAL]);
        Assert.Equal(("木の盾", It.type.SHIELD), (Data.D_Item.Itemlist[100].name, Data.D_Item.Itemlist[100].itype));
        Assert.Equal((1, -1), (Data.D_Item.Itemlist[106].ElementResist[(int)ELEMENT.FIRE], Data.D_Item.Itemlist[106].ElementResist[(int)ELEMENT.EARTH]));

        // The number of rows loaded in each table.
        Assert.Equal(40, Enemy.InstanceNo);
        Assert.Equal(27, Stage.InstanceNo);
        Assert.Equal(146, Item.InstanceNo);

        var culture = CultureInfo.CurrentCulture;
        // German culture uses a comma as the decimal mark. Reloading under it must still read the
        // enemy SP as 1.5, so table numbers do not depend on the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Data.D_Item = new Item();
        Data.instanceHd.InitDataload();
        CultureInfo.CurrentCulture = culture;
        Assert.Equal(1.5, Data.D_Enemy.Enlist[0].SP);
    }

    [Fact]
    public void BattleFormulas()
    {
        // Checked to one decimal place; a larger third argument gives a smaller result.
        Assert.Equal(6.0, BattleCalc.atcalc(10, 5, 5), 1);
        Assert.True(BattleCalc.atcalc(10, 5, 1) > BattleCalc.atcalc(10, 5, 8));
        Assert.Equal(0.0, BattleCalc.hitcalc(4, 3, 0));
        Assert.Equal(0.2, BattleCalc.hitcalc(2, 0, 4), 3);
        // hitcalc can go below zero.
        Assert.True(BattleCalc.hitcalc(4, 3, 1.5) < 0);
    }

    [Fact]
    public void OnlyConditionSkillsCanBeCancelled()
    {
        BattleCalc.PL.IT = 3;
        var en = new user { IT = 10 };
        // With the player's IT at 3 and the enemy's at 10, skills 2 and 5 give 1, while skills 0
        // and 6 give 0.
        Assert.Equal(1, BattleCalc.skillch(en, 2));
        Assert.Equal(1, BattleCalc.skillch(en, 5));
        Assert.Equal(0, BattleCalc.skillch(en, 0));
        Assert.Equal(0, BattleCalc.skillch(en, 6));
    }

    [Fact]
    public void ExpNeededGrowsWithLevel()
    {
        Data.D_Play.lv = 1;
        // Level 1 needs 71 experience, and level 10 needs 205.
        Assert.Equal(71, MainMgr.calExp());
        Data.D_Play.lv = 10;
        Assert.Equal(205, MainMgr.calExp());
    }

    [Fact]
    public void DropsFillTheFirstFreeSlots()
    {
        var mgr = new GameObject("MainMgr").AddComponent<MainMgr>();
        Data.D_Play.HaveList = new int[Player.HaveMax];
        Array.Fill(Data.D_Play.HaveList, -1);
        Data.D_Play.HaveList[0] = 30;
        Data.D_Play.HaveList[2] = 31;
        // Two pending drops, items 0 and 4, fill the free slots 1 and 3, skipping the held items
        // at 0 and 2.
        mgr.tmpDroplist[0] = 0;
        mgr.tmpDroplist[1] = 4;
        mgr.tmpdropno = 2;
        mgr.GetItemAddList();
        Assert.Equal(new[] { 30, 0, 31, 4, -1 }, Data.D_Play.HaveList[..5]);
        Assert.Equal(1, Data.system.LibraryItemChk[4]);
        Assert.Equal(1, Data.system.LibraryItemChk[30]);
    }

    [Fact]
    public void RunEndOpensTheStagesWhoseDistanceWasReached()
    {
        var mgr = new GameObject("MainMgr").AddComponent<MainMgr>();
        mgr.BattleBar = new GameObject("BattleBar");
        // Stage 1 leads to stage 2 at 30 m and stage 3 at 45 m. A run ending at 29 opens stage 2
        // but not stage 3.
        mgr.stNo = 1;
        Data.D_Stage.Stagelist[2].s_pop = 0;
        Data.D_Stage.Stagelist[3].s_pop = 0;
        Data.D_Stage.NowDist = 29;
        mgr.Runend();
        Assert.Equal(1, Data.D_Stage.Stagelist[2].s_pop);
        Assert.Equal(0, Data.D_Stage.Stagelist[3].s_pop);
        // Ending a run refills HP to maxHP and writes S_Stage.json.
        Assert.Equal(Data.D_Play.maxHP, Data.D_Play.HP);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "S_Stage.json")));
    }

    [Fact]
    public void StatsAddAllocatedPointsThenScaleByEquipment()
    {
        Data.D_Play.AT = 6;
        Data.D_Play.StAT = 4;
        Data.D_Play.StHP = 10;
        Data.D_Play.Equip = new[] { 30, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        var pl = new user();
        // AT 6 plus 4 allocated points is 10, which comes to 11 with item 30 worn. The 10 HP
        // points give 100 HP, and maxHP is written back to the save. 14 is the 4 plus 10 points
        // used.
        pl.calc();
        Assert.Equal(11, pl.AT, 6);
        Assert.Equal(100, pl.HP, 6);
        Assert.Equal(100, Data.D_Play.maxHP);
        Assert.Equal(1, pl.EqAT);
        Assert.Equal(14, pl.SumusedStatusPoint);
        // These are reset because later tests read the same Data.D_Play.
        Data.D_Play.StAT = 0;
        Data.D_Play.StHP = 0;
    }

    [Fact]
    public void WornItemsSetElementsSkillsAndResists()
    {
        Data.D_Play.Equip = new[] { 43, 106, -1, -1, -1, -1, 0, -1, -1, -1 };
        new GameObject("T_Equip").AddComponent<T_Equip>().SkillElChange();
        // calc runs twice and the values stay those of one item set, so a repeated calc does not
        // stack them.
        new user().calc();
        new user().calc();
        // Item 43 brings the HEAL skill; item 106 brings the fire and earth resist values that the
        // table test checks.
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, Data.D_Play.ElementAttack);
        Assert.Equal(new[] { 1, 0, -1, 0, 0, 0 }, Data.D_Play.ElementResist);
        Assert.Equal(1, Data.D_Play.SkillAttack[(int)SKILL.HEAL]);
        Data.D_Play.Equip = new[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
    }

    [Fact]
    public void VacantSlotIsTheFirstEmptyOne()
    {
        Data.D_Play.HaveList = new int[Player.HaveMax];
        Array.Fill(Data.D_Play.HaveList, 31);
        // A full backpack gives -1; otherwise the index of the first -1 slot.
        Assert.Equal(-1, BuyMgr.SearchVacant());
        Data.D_Play.HaveList[57] = -1;
        Assert.Equal(57, BuyMgr.SearchVacant());
    }

    [Fact]
    public void StoreLevelRisesPastTheSquareOfTheNextLevel()
    {
        var store = new GameObject("StoreLV").AddComponent<StoreLV>();
        // plusStoreLV writes to these slider, text and Lvup objects, so the test supplies them.
        store.Storeslider = new GameObject("slider").AddComponent<UnityEngine.UI.Slider>();
        store.StoreLVText = new GameObject("lv").AddComponent<UnityEngine.UI.Text>();
        store.StoreMoneyText = new GameObject("money").AddComponent<UnityEngine.UI.Text>();
        store.Lvup = new GameObject("Lvup");
        Data.D_Play.StoreLV = 1;
        Data.D_Play.SumSellMoney = 350;
        // From 350, adding 50 keeps level 1, and adding 1 more raises it to 2.
        store.plusStoreLV(50);
        Assert.Equal(1, Data.D_Play.StoreLV);
        store.plusStoreLV(1);
        Assert.Equal(2, Data.D_Play.StoreLV);
        Assert.Equal("店LV2", store.StoreLVText.text);
        Assert.Equal("1 /500", store.StoreMoneyText.text);
    }

    [Fact]
    public void TimeAwayRefillsStamina()
    {
        // The current time in whole seconds, the unit calcStopTime works in.
        long now = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
        Assert.Equal(0, SaveLoad.calcStopTime(0));
        Assert.Equal(0, SaveLoad.calcStopTime(now + 100));
        // 100 seconds ago counts as 100 or 101, since a second may tick between the two reads.
        Assert.InRange(SaveLoad.calcStopTime(now - 100), 100, 101);

        // A StopTime of 0 adds no time away, so stamina and heal time stay as they were.
        Data.system.StopTime = 0;
        Data.D_Play.Stamina = 2;
        Data.D_Play.StaminaHealTime = 900;
        MainMgr.StaminaHeal();
        Assert.Equal((2, 900), (Data.D_Play.Stamina, Data.D_Play.StaminaHealTime));

        // 500 seconds away takes stamina from 2 to 4 and heal time from 900 to about 400.
        Data.system.StopTime = now - 500;
        MainMgr.StaminaHeal();
        Assert.Equal(4, Data.D_Play.Stamina);
        Assert.InRange(Data.D_Play.StaminaHealTime, 399, 400);

        // 2000 seconds away gives stamina 7 and heal time 0.
        Data.system.StopTime = now - 2000;
        MainMgr.StaminaHeal();
        Assert.Equal((7, 0), (Data.D_Play.Stamina, Data.D_Play.StaminaHealTime));
    }

    [Fact]
    public void StaminaComesBackWhenTheHealTimeReachesWhatTheMissingPointsNeed()
    {
        var mgr = new GameObject("MainMgr").AddComponent<MainMgr>();
        Data.D_Play.Stamina = 5;
        Data.D_Play.StaminaHealTime = 181;
        // Engine.Send calls Update directly. At stamina 5, a heal time of 181 gives nothing, 180
        // gives one point, and 0 gives one more.
        Engine.Send(mgr, "Update");
        Assert.Equal(5, Data.D_Play.Stamina);
        Data.D_Play.StaminaHealTime = 180;
        Engine.Send(mgr, "Update");
        Assert.Equal(6, Data.D_Play.Stamina);
        Data.D_Play.StaminaHealTime = 0;
        Engine.Send(mgr, "Update");
        Assert.Equal(7, Data.D_Play.Stamina);
    }

    [Fact]
    public void SavedClassesKeepOnlyTheirSerializedFields()
    {
        Data.D_Stage.Stagelist[3].s_pop = 1;
        Data.D_Enemy.Enlist[2].s_kill = 4;
        string stage = JsonUtility.ToJson(Data.D_Stage, true);
        string enemy = JsonUtility.ToJson(Data.D_Enemy, false);
        // Table-only fields such as ClearDist, stage names, DropItem1No and HaveMax stay out of
        // the JSON, while s_pop and s_kill round-trip.
        Assert.DoesNotContain("ClearDist", stage);
        Assert.DoesNotContain("岩山のふもと", stage);
        Assert.DoesNotContain("DropItem1No", enemy);
        Assert.DoesNotContain("HaveMax", JsonUtility.ToJson(Data.D_Play, false));
        Assert.Equal(1, JsonUtility.FromJson<Stage>(stage).Stagelist[3].s_pop);
        var back = JsonUtility.FromJson<Enemy>(enemy).Enlist[2];
        Assert.Equal((4, -1), (back.s_kill, back.DropItem1No));
    }

    [Fact]
    public void DecorationsMoveEachFrame()
    {
        var parent = new GameObject("Decoration").transform;
        var bg = new GameObject("efMoveBg.Bg").AddComponent<UnityEngine.UI.Image>();
        bg.transform.SetParent(parent, false);
        // The background image is given a 1 by 1 size before the frames run.
        bg.GetComponent<RectTransform>().sizeDelta = new Vector2(1, 1);
        var moving = new GameObject("efMoveBg").AddComponent<efMoveBg>();
        moving.Bg = bg;
        var turning = new GameObject("efRotation").AddComponent<efRotation>();
        turning.angre = 2;
        var blink = new GameObject("Fadeinout").AddComponent<UnityEngine.UI.Text>();
        blink.gameObject.AddComponent<Fadeinout>();
        // Twelve frames at 1/60 s each. The rotation gains its angre of 2 per frame, reaching 24
        // degrees, and the text's alpha drops below 0.9.
        for (int i = 0; i < 12; i++) Engine.Frame(1f / 60);
        Assert.Equal(24, turning.transform.localEulerAngles.z, 3);
        Assert.True(blink.color.a < 0.9f);
        // efMoveBg adds a second image under the same parent and switches its Bg to that image.
        Assert.Equal(2, parent.childCount);
        Assert.True(moving.Bg != bg);
    }
}
