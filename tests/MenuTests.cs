/*
 * Checks the menu screens: status points, equipment, shop, selling, warehouse and library. Each
 * test writes a save through Host, replays taps and looks in the built game, then reads the
 * printed looks and the saved JSON. Looks are picked out by splitting the output on blank lines,
 * so the index of each look follows the order of the "look" commands. Item names come from the
 * item table, where RuleTests shows item 30 is 木の剣 and item 100 is 木の盾.
 */
using System.Linq;
using Xunit;

public class StatusTests
{
    [Fact]
    public void PointsGoOnAndOffWithinLimits()
    {
        // Three looks: before any change, after spending, and after changing the toggle and
        // tapping again.
        var host = new Host().Start(1, "\"StatusPoint\":9", "\"TutrialCheck\":35").Run("wait 1", "tap Status.Tab", "look",
            "tap Status.OnclickChangeStatus2", "tap Status.togglechange5", "tap Status.OnclickChangeStatus0", "tap Status.OnclickChangeStatus0", "look",
            "tap Status.togglechange10", "tap Status.OnclickChangeStatus1", "look");
        var looks = host.Out.Split("\n\n");
        Assert.Contains("Status.StatusPoint: 9/9", looks[0]);
        // All nine points are spent here, and AT is one above the 6 that Start writes.
        Assert.Contains("Status.StatusPoint: 0/9", looks[1]);
        Assert.Contains("Status.AT: 攻撃:7", looks[1]);
        Assert.Contains("Value:  8P", looks[1]);
        // One point comes back, and HP stays at the 30 from Start.
        Assert.Contains("Status.StatusPoint: 8/9", looks[2]);
        Assert.Contains("Status.HP: HP:30", looks[2]);
    }

    [Fact]
    public void TutorialShowsOnceAtThirty()
    {
        // The second visit leaves Status through Tab2 and comes back after the tutorial was
        // closed.
        var host = new Host().Start(1, "\"StatusPoint\":3", "\"TutrialCheck\":30").Run("wait 1", "tap Status.Tab", "wait 0.1", "look",
            "tap Tutrial.Onclick", "tap MainMgr.Tab2", "tap Status.Tab", "wait 0.1", "look");
        Assert.Contains("Tutrial.Text: ステータスの振り方", host.Out.Split("\n\n")[0]);
        // The tutorial text does not come back on the second visit.
        Assert.DoesNotContain("Tutrial.Text", host.LastLook);
    }
}

public class EquipTests
{
    /// <summary>
    /// The system field that the tests in this class pass to Start.
    /// </summary>
    const string Done = "\"TutrialCheck\":35";

    [Fact]
    public void PreviewThenEquipSwapsWithTheBackpack()
    {
        // Bag(30, 31, 100) puts those items in backpack slots 0 to 2. The list opened for equip
        // slot 0 leaves out item 100, a shield.
        var host = new Host().Start(1, Host.Bag(30, 31, 100), Done).Run("wait 1", "tap T_Equip.Tab", "tap T_Equip.ChangeEquipViewOn0", "wait 0.1", "look",
            "tap Itembar.onclick 2", "look", "tap T_Equip.onclickOK", "wait 0.1", "look");
        var looks = host.Out.Split("\n\n");
        Assert.Contains("Itembar.itemname: こん棒", looks[0]);
        Assert.DoesNotContain("木の盾", looks[0]);
        // Tapping a row only previews it; nothing is worn until onclickOK.
        Assert.Contains("T_Equip.NextItem: 木の剣", looks[1]);
        Assert.Contains("Value: 1(1)", looks[1]);
        Assert.Contains("T_Equip.T_Equiplist: 木の剣", host.LastLook);
        Assert.Contains("T_Equip.T_AT: 攻撃:1", host.LastLook);
        // After OK, equip slot 0 holds item 30 and that item is gone from the backpack.
        Assert.Equal(30, (int)host.Saved("S_Play.json")["Equip"][0]);
        Assert.DoesNotContain(30, host.Saved("S_Play.json")["HaveList"].Select(x => (int)x));
    }

    [Fact]
    public void CancelRestoresAndAllFreeEmptiesTheSlots()
    {
        // Equip slot 0 holds 30, slot 1 holds 100 and slot 6 holds 0. A cancel after a preview
        // keeps 木の剣 worn.
        var host = new Host().Start(1, "\"Equip\":[30,100,-1,-1,-1,-1,0,-1,-1,-1]", Done).Run("wait 1", "tap T_Equip.Tab", "tap T_Equip.ChangeEquipViewOn0",
            "wait 0.1", "tap Itembar.onclick", "tap T_Equip.onclickCansel", "wait 0.1", "look", "tap T_Equip.allFree", "wait 0.1", "look");
        Assert.Contains("T_Equip.T_Equiplist: 木の剣", host.Out.Split("\n\n")[0]);
        // allFree empties slots 0 to 5, but slot 6 keeps its 0.
        Assert.Equal(new[] { -1, -1, -1, -1, -1, -1, 0 }, host.Saved("S_Play.json")["Equip"].Take(7).Select(x => (int)x));
        // The removed items 30 and 100 land in the first backpack slots.
        Assert.Equal(new[] { 30, 100 }, host.Saved("S_Play.json")["HaveList"].Take(2).Select(x => (int)x));
    }

    [Fact]
    public void BookmarkFlipsTheStar()
    {
        // Bookmarking sets the flag for backpack slot 0 in HaveBookM.
        var host = new Host().Start(1, Host.Bag(30), Done).Run("wait 1", "tap T_Equip.Tab", "tap T_Equip.ChangeEquipViewOn0", "wait 0.1", "tap Itembar.onclickBkm 2");
        Assert.Equal(1, (int)host.Saved("S_Play.json")["HaveBookM"][0]);
    }

    [Fact]
    public void TakingOffWithAFullBackpackAlerts()
    {
        // The backpack is 100 copies of item 31 with no free slot, so item 30 has nowhere to go
        // when it is taken off.
        var host = new Host().Start(1, Host.Bag(Enumerable.Repeat(31, 100).ToArray()) + ",\"Equip\":[30,-1,-1,-1,-1,-1,-1,-1,-1,-1]", Done)
            .Run("wait 1", "tap T_Equip.Tab", "tap T_Equip.ChangeEquipViewOn0", "wait 0.1", "tap Itembar.onclick", "tap T_Equip.onclickOK", "wait 0.5", "look");
        Assert.Contains("AlertView.title: リュックがいっぱいです", host.LastLook);
        Assert.Equal(30, (int)host.Saved("S_Play.json")["Equip"][0]);
    }
}

public class ShopTests
{
    [Fact]
    public void BuyingTakesGoldFillsTheBackpackAndLevelsTheStore()
    {
        // Starts with 500 gold, store level 1, 350 sold in total, and item 0 in backpack slot 0.
        var host = new Host().Start(1, "\"Gold\":500,\"StoreLV\":1,\"SumSellMoney\":350," + Host.Bag(0), "\"TutrialCheck\":33")
            .Run("wait 1", "tap StoreLV.Tab", "tap BuyMgr.Onclick1", "wait 0.1", "look", "tap BuyBar.Onclick 2", "tap BuyMgr.OnclickBuyButton", "wait 0.5", "look",
                 "tap BuyBar.Onclick 2", "tap BuyMgr.OnclickBuyButton", "wait 0.1", "look");
        Assert.Contains("BuyBar.name: 木の剣", host.Out.Split("\n\n")[0]);
        Assert.Contains("BuyBar.name: 銅の槍", host.Out.Split("\n\n")[0]);
        Assert.Contains("StoreLV.StoreLVText: 店LV2", host.LastLook);
        Assert.Contains("StoreLV.Lvup: 店のレベルが上がった！", host.Out);
        var play = host.Saved("S_Play.json");
        // Two buys take 500 gold down to 240. SumSellMoney goes from 350 to 480, past the 401 at
        // which RuleTests shows level 1 turns to 2.
        Assert.Equal(240, (int)play["Gold"]);
        // The bought item 32 fills slot 1, the first free slot after item 0.
        Assert.Equal(32, (int)play["HaveList"][1]);
        Assert.Equal(-1, (int)play["HaveList"][2]);
        Assert.Equal(480, (int)play["SumSellMoney"]);
    }

    [Fact]
    public void FullBackpackAlerts()
    {
        // The backpack is full, so the buy raises the alert and the 500 gold stays.
        var host = new Host().Start(1, "\"Gold\":500," + Host.Bag(Enumerable.Repeat(31, 100).ToArray()), "\"TutrialCheck\":33")
            .Run("wait 1", "tap StoreLV.Tab", "tap BuyMgr.Onclick1", "wait 0.1", "tap BuyBar.Onclick", "tap BuyMgr.OnclickBuyButton", "wait 0.5", "look");
        Assert.Contains("AlertView.title: リュックがいっぱいです", host.LastLook);
        Assert.Equal(500, (int)host.Saved("S_Play.json")["Gold"]);
    }

    [Fact]
    public void BookOfAKilledMonsterOpensItsLibraryPage()
    {
        // S_Enemy.json gives kill counts 1, 0 and 2 to the first three monsters.
        var host = new Host().Save("S_Enemy.json", "{\"Enlist\":[{\"s_kill\":1},{\"s_kill\":0},{\"s_kill\":2}]}").Start(1, "\"Gold\":4000", "\"TutrialCheck\":35")
            .Run("wait 1", "tap StoreLV.Tab", "tap BuyMgr.Onclick8", "wait 0.1", "look", "tap BuyBar.Onclick 2", "tap BuyMgr.OnclickBuyButton", "wait 0.1", "look",
                 "tap LibMgr.ToggleOn", "wait 0.1", "tap LibBar.Onclick 2", "look");
        Assert.Contains("BuyBar.name: スライムの書", host.Out.Split("\n\n")[0]);
        // The book costs 3000, so 4000 gold leaves 1000 after one buy.
        Assert.Contains("BuyBar.price: 3000", host.Out.Split("\n\n")[0]);
        // After the book is bought, the next look no longer offers it.
        Assert.DoesNotContain("ネズミの書", host.Out.Split("\n\n")[1]);
        Assert.Contains("LibMgr.name: ネズミ", host.LastLook);
        Assert.Equal(1000, (int)host.Saved("S_Play.json")["Gold"]);
    }

    [Fact]
    public void WarehouseIsOfferedAfterTutorialAndEnablesItsButton()
    {
        // The same taps run twice. 100000 gold buys the warehouse and leaves exactly 0, while
        // 99999 does not unlock it.
        string[] buy = { "wait 1", "tap StoreLV.Tab", "look", "tap StoreLV.whouse", "look", "tap BuyBar.Onclick", "tap BuyMgr.OnclickBuyButton", "tap StoreLV.whouse", "wait 0.1", "look" };
        var host = new Host().Start(1, "\"Gold\":100000," + Host.Bag(30), "\"TutrialCheck\":33").Run(buy);
        Assert.Contains("BuyBar.name: 倉庫建設", host.Out.Split("\n\n")[0]);
        // Before the purchase, tapping whouse shows no warehouse counts.
        Assert.DoesNotContain("warehouse.havnum", host.Out.Split("\n\n")[1]);
        Assert.Contains("warehouse.havnum: 1/100", host.LastLook);
        Assert.Equal(0, (int)host.Saved("S_Play.json")["Gold"]);
        Assert.DoesNotContain("warehouse.havnum", new Host().Start(1, "\"Gold\":99999," + Host.Bag(30), "\"TutrialCheck\":33").Run(buy).LastLook);
    }
}

public class SellTests
{
    [Fact]
    public void CheckedRowsSellForATenthUnlessBookmarked()
    {
        // HaveBookM flags backpack slot 1, so its item is kept when its row is checked and sold.
        var host = new Host().Start(1, "\"Gold\":0,\"HaveBookM\":[0,1" + string.Concat(Enumerable.Repeat(",0", 98)) + "]," + Host.Bag(30, 31, 100), "\"TutrialCheck\":35")
            .Run("wait 1", "tap StoreLV.Tab", "tap Sell.CreateList", "wait 0.1", "look", "tap SellBar.Onclick 1", "tap SellBar.Onclick 2", "tap Sell.AllSell", "wait 0.1", "look");
        Assert.Contains("SellBar.price: 10", host.Out.Split("\n\n")[0]);
        Assert.DoesNotContain("SellBar.name: 木の剣", host.LastLook);
        Assert.Contains("SellBar.name: こん棒", host.LastLook);
        var play = host.Saved("S_Play.json");
        // Only the unbookmarked checked row sells, for 10 gold, and that amount is also added to
        // SumSellMoney.
        Assert.Equal(10, (int)play["Gold"]);
        Assert.Equal(10, (int)play["SumSellMoney"]);
    }

    [Fact]
    public void SellAllAsksThenSellsAllButBookmarks()
    {
        var host = new Host().Start(1, "\"Gold\":0,\"HaveBookM\":[0,1" + string.Concat(Enumerable.Repeat(",0", 98)) + "]," + Host.Bag(30, 31, 100), "\"TutrialCheck\":35")
            .Run("wait 1", "tap StoreLV.Tab", "tap Sell.CreateList", "tap Sell.AllitemSell", "look", "tap YNCanvas.BtY", "wait 0.1", "look");
        Assert.Contains("YNCanvas.title: 全て売却", host.Out);
        // 18 gold is the combined price of items 30 and 100. Bookmarked item 31 stays in slot 1,
        // and the sold slots become -1.
        Assert.Equal(18, (int)host.Saved("S_Play.json")["Gold"]);
        Assert.Equal(new[] { -1, 31, -1 }, host.Saved("S_Play.json")["HaveList"].Take(3).Select(x => (int)x));
    }
}

public class WarehouseTests
{
    [Fact]
    public void CheckedRowsMoveInAndOut()
    {
        // whousecheck 1 gives the warehouse button without buying it.
        var host = new Host().Start(1, Host.Bag(30, 31, 100), "\"TutrialCheck\":35,\"whousecheck\":1")
            .Run("wait 1", "tap StoreLV.Tab", "tap StoreLV.whouse", "wait 0.1", "look", "tap SellBar.Onclick 1", "tap SellBar.Onclick 3", "tap warehouse.intoWhouse", "wait 0.1", "look",
                 "tap SellBar.Onclick 3", "tap warehouse.outWhouse", "wait 0.1", "look");
        var looks = host.Out.Split("\n\n");
        Assert.Contains("warehouse.havnum: 3/100", looks[0]);
        Assert.Contains("warehouse.havnum: 1/100", looks[1]);
        // Moving two checked rows in drops the backpack count from 3 to 1 and raises the warehouse
        // count to 2 of 10.
        Assert.Contains("warehouse.wahnum: 2/10", looks[1]);
        Assert.Contains("warehouse.wahnum: 1/10", looks[2]);
        var play = host.Saved("S_Play.json");
        // Item 100, moved back out, lands in the first free backpack slot, slot 0.
        Assert.Equal(new[] { 100, 31, -1 }, play["HaveList"].Take(3).Select(x => (int)x));
        Assert.Equal(new[] { 30, -1 }, play["Whouse"].Take(2).Select(x => (int)x));
        // A Whouse array of only two entries still loads and counts as 2 of 10.
        var older = new Host().Start(1, "\"Whouse\":[31,100]", "\"TutrialCheck\":35,\"whousecheck\":1").Run("wait 1", "tap StoreLV.Tab", "tap StoreLV.whouse", "wait 0.1", "look");
        Assert.Contains("warehouse.wahnum: 2/10", older.LastLook);
    }
}

public class LibraryTests
{
    [Fact]
    public void KilledMonstersAreListedAndBoughtOnesShowTheirStats()
    {
        // LibraryChk flags monsters 1 and 2, and LibraryItemChk flags items 0 and 30.
        var library = "\"LibraryChk\":[0,1,1],\"LibraryItemChk\":[1" + string.Concat(Enumerable.Repeat(",0", 29)) + ",1]";
        var host = new Host().Save("S_Enemy.json", "{\"Enlist\":[{\"s_kill\":3},{\"s_kill\":1},{\"s_kill\":2}]}").Start(1, "\"Gold\":0", "\"TutrialCheck\":35," + library)
            .Run("wait 1", "tap LibMgr.ToggleOn", "wait 0.1", "tap LibBar.Onclick 1", "look", "tap LibBar.Onclick 2", "look", "tap LibBar.Onclick 3", "look",
                 "tap LibItemMgr.ToggleOn", "wait 0.1", "tap LibItemBar.Onclick 31", "look");
        var looks = host.Out.Split("\n\n");
        // The first row's page shows an empty name; the later rows show a name, stats and drop
        // item.
        Assert.Contains("LibMgr.name: \n", looks[0]);
        Assert.Contains("LibMgr.name: コウモリ", looks[1]);
        Assert.Contains("LibMgr.HP: HP  : 8", looks[1]);
        Assert.Contains("LibMgr.itemname: 木の剣", looks[1]);
        Assert.Contains("LibMgr.name: ネズミ", looks[2]);
        Assert.Contains("LibMgr.itemname: \n", looks[2]);
        // Opening every row must print no exception to stderr.
        Assert.DoesNotContain("Exception", host.Err);
        Assert.Contains("LibItemBar.name: 傷薬", looks[3]);
        Assert.Contains("LibItemMgr.AT: 攻撃: 1", looks[3]);
    }
}
