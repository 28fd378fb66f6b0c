// The host's stand-in for the Unity scene and prefab files: it builds in code the objects that the
// scripts find, sets their public fields, wires the controls and registers the prefabs by path.
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The child is attached with worldPositionStays false, so it keeps its own local position
    /// rather than keeping its world position; objects made with active false start hidden.
    /// </summary>
    static GameObject Go(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static GameObject Prefab(string path, string name)
    {
        // Unlike Go, a prefab gets no parent and no SetActive call; the caller adds its children
        // after it is registered.
        var go = new GameObject(name);
        Resources.Register(path, go);
        return go;
    }

    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A text for each of target's Text fields, named after the field.</summary>
    static void Texts(Component target, Transform parent, params string[] fields)
    {
        foreach (var f in fields)
        {
            // Each name must be a public field of target's own type that holds a Text; e.g.
            // Texts(status, sp, "Lv") builds a text named "Status.Lv" under sp and stores it in
            // status.Lv.
            target.GetType().GetField(f).SetValue(target, Txt(target.GetType().Name + "." + f, parent));
        }
    }

    static Image Img(string name, Transform parent, bool active = true)
    {
        return Go(name, parent, active).AddComponent<Image>();
    }

    static string Name(Component target, string method, object[] args)
    {
        // Arguments are joined with no separator, so Btn(sp, status, "OnclickChangeStatus", 3) is
        // named "Status.OnclickChangeStatus3" and each argument gets its own tap name.
        return target.GetType().Name + "." + method + string.Concat(args);
    }

    /// <summary>A button named Class.Method[arg], wired to that method.</summary>
    static Button Btn(Transform parent, Component target, string method, params object[] args)
    {
        var go = Go(Name(target, method, args), parent);
        // The Image is added before the Button, which gives the button a graphic on the same
        // object.
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        b.onClick.AddPersistentListener(target, method, args);
        return b;
    }

    /// <summary>A tab: on shows its panel, off hides it; target.method hears each change.</summary>
    static Toggle Tab(string name, Transform parent, ToggleGroup group, GameObject panel, Component target, string method, params object[] args)
    {
        var go = Go(name, parent);
        go.AddComponent<Image>();
        var t = go.AddComponent<Toggle>();
        t.group = group;
        if (panel != null)
        {
            // The panel starts hidden, so once the scene is built only the panel whose tab is on
            // is shown.
            panel.SetActive(false);
            t.onValueChanged.AddPersistentListener(panel, "SetActive");
        }
        // The map and home tabs pass no target and only switch panels; the return tab passes no
        // panel and only calls its method.
        if (target != null) t.onValueChanged.AddPersistentListener(target, method, args);
        return t;
    }

    static Slider Bar(string name, Transform parent)
    {
        return Go(name, parent).AddComponent<Slider>();
    }

    /// <summary>Text clones that TextAnim removes after its one-second clip.</summary>
    static Text AnimText(string name, Transform parent)
    {
        var t = Txt(name, parent);
        // The components are added while the text is active, and the text is then hidden, so it
        // waits under its character as a template.
        t.gameObject.AddComponent<TextAnim>();
        t.gameObject.AddComponent<Animator>();
        t.gameObject.SetActive(false);
        return t;
    }

    /// <summary>An item icon: child 0 holds one box per rarity 0-8, child 1 the picture.</summary>
    static ItemIcon Icon(string name, Transform parent)
    {
        var go = Go(name, parent);
        var icon = go.AddComponent<ItemIcon>();
        var box = Go("Rarity", go.transform);
        // Nine boxes named Rarity0 to Rarity8 all start hidden, so box i is child i of the Rarity
        // object.
        for (int i = 0; i < 9; i++) Img("Rarity" + i, box.transform, false);
        icon.boxParent = box.transform as RectTransform;
        icon.img = Img("Picture", go.transform);
        return icon;
    }

    /// <summary>Element and condition icons: child 5 of a character's sprite (spriteLayerOrder.icons).</summary>
    static void IconBar(Transform sprite)
    {
        var layers = Go("Layers", sprite);
        // Layers 0 to 4 are empty placeholders created first, so BattleIconBar becomes child 5 of
        // the Layers object.
        for (int i = 0; i < 5; i++) Go("Layer" + i, layers.transform);
        var go = Go("BattleIconBar", layers.transform);
        var bar = go.AddComponent<BattleIconBar>();
        bar.ElementText = Txt("BattleIconBar.ElementText", go.transform, "属性").gameObject;
        // Each bar is a hidden image inside its own container, Elements or Conditions, apart from
        // its heading text.
        bar.ElementBar = Img("BattleIconBar.ElementBar", Go("Elements", go.transform).transform, false).gameObject;
        bar.ConditionText = Txt("BattleIconBar.ConditionText", go.transform, "状態").gameObject;
        bar.ConditionBar = Img("BattleIconBar.ConditionBar", Go("Conditions", go.transform).transform, false).gameObject;
        // Both headings start hidden as well.
        bar.ElementText.SetActive(false);
        bar.ConditionText.SetActive(false);
    }

    static void Copies(Transform parent, out GameObject sk, out GameObject el, out GameObject elr)
    {
        // Three hidden templates, each in its own container: a skill image, an element image, and
        // a resistance entry that has a Text and an Element image child.
        sk = Img("SkIcon", Go("Skills", parent).transform, false).gameObject;
        el = Img("ElIcon", Go("Elements", parent).transform, false).gameObject;
        elr = Go("ElRIcon", Go("Resists", parent).transform, false);
        elr.AddComponent<Text>();
        Img("Element", elr.transform);
    }

    static T Manager<T>() where T : Component
    {
        // The root object is named after the type, e.g. Manager<Status>() makes an object named
        // "Status".
        return Go(typeof(T).Name, null).AddComponent<T>();
    }

    static Text Stat(string name, Transform parent)
    {
        var t = Txt(name, parent);
        // The label text holds a child text named Value; callers keep only the label.
        Txt("Value", t.transform);
        return t;
    }

    public static void Build()
    {
        // Every manager is created before any field is wired, so later lines can store references
        // into any of them.
        Manager<Data>();
        var main = Go("MainMgr", null);
        // MainMgr and MoveBg share the single MainMgr object.
        var mgr = main.AddComponent<MainMgr>();
        var moveBg = main.AddComponent<MoveBg>();
        var display = Manager<Display>();
        var select = Manager<StageSelect>();
        var status = Manager<Status>();
        var equip = Manager<T_Equip>();
        var buy = Manager<BuyMgr>();
        var sell = Manager<Sell>();
        var store = Manager<StoreLV>();
        var house = Manager<warehouse>();
        var lib = Manager<LibMgr>();
        var libItem = Manager<LibItemMgr>();
        var audio = Manager<efAudio>();
        Manager<AdmobMgr>();
        Manager<CloseApp>();
        var menuSound = Manager<MenuSound>();
        var moveText = Manager<MoveText>();
        var option = Manager<Option>();
        var help = Manager<Help>();
        var saveLoad = Manager<SaveLoad>();

        // The world: two background layers, scrolled by MoveBg.
        moveBg.Bg = Go("Bg", null).AddComponent<SpriteRenderer>();
        // Both background layers are stretched ten times wide, the upper one at height 2 and the
        // lower one at -1.
        moveBg.Bg.transform.localScale = new Vector3(10, 1, 1);
        moveBg.Bg.transform.localPosition = new Vector3(0, 2, 0);
        moveBg.BgUnder = Go("BgUnder", null).AddComponent<SpriteRenderer>();
        moveBg.BgUnder.transform.localScale = new Vector3(10, 1, 1);
        moveBg.BgUnder.transform.localPosition = new Vector3(0, -1, 0);

        // MainMgr's fade cover is a root object outside Canvas, built by the same helper as the
        // prefab fades.
        mgr.FadeCanvas = FadeAt(null, "MainMgr.FadeCanvas").gameObject;

        var canvas = Go("Canvas", null).transform;
        var deco = Go("Decoration", canvas).transform;
        var moving = Go("efMoveBg", deco).AddComponent<efMoveBg>();
        moving.Bg = Img("efMoveBg.Bg", moving.transform);
        moving.Bg.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 50);
        Go("efRotation", deco).AddComponent<efRotation>().angre = 1;
        Txt("Fadeinout", deco, "冒険に出発しよう").gameObject.AddComponent<Fadeinout>();

        // HUD
        var hud = Go("HUD", canvas).transform;
        // Builds Display.name, Display.lv and Display.exp; the experience slider comes after them.
        Texts(display, hud, "name", "lv", "exp");
        display.exslider = Bar("Display.exslider", hud);
        display.Hp = Txt("Display.Hp", hud);
        display.HPslider = Bar("Display.HPslider", hud);
        Texts(display, hud, "Gold", "Crystal", "Stamina");
        var boxes = Go("StaminaBoxes", hud).transform;
        display.StaminaBox = new GameObject[7];
        // All seven boxes share the name Display.StaminaBox, so look lists that name seven times
        // and only the order tells them apart.
        for (int i = 0; i < 7; i++) display.StaminaBox[i] = Txt("Display.StaminaBox", boxes, "■").gameObject;
        display.distance = Txt("Display.distance", hud);
        display.DropIcon = Img("Display.DropIcon", hud).gameObject;
        display.DropItemNum = Txt("Display.DropItemNum", hud);
        var ticker = Go("Ticker", hud).transform;
        moveText.Originalob = Txt("MoveText.Originalob", ticker).gameObject;
        // The ticker's original text is hidden and serves as the template under Ticker.
        moveText.Originalob.SetActive(false);

        // Tabs, one group; each shows its panel while on.
        var tabs = Go("Tabs", canvas).transform;
        // One group holds every main tab, so under Tap's rule the tab that is on ignores taps and
        // the other tabs are switched to by tapping them.
        var group = Go("TabGroup", tabs).AddComponent<ToggleGroup>();
        var panels = Go("Panels", canvas).transform;

        // The map
        var map = Go("MainMgr.MAP", panels);
        mgr.MAP = map;
        mgr.MainBack = Img("MainMgr.MainBack", map.transform).gameObject;
        var icons = Go("StageIcons", map.transform).transform;
        // The stage icon is built inactive as StageSelect's template.
        var iconGo = Go("StageIcon", icons, false);
        select.StageIconPrefab = iconGo.transform as RectTransform;
        Img("Icon", iconGo.transform);
        Txt("New", iconGo.transform, "NEW");
        var sb = iconGo.AddComponent<selectBtn>();
        sb.Hand = Txt("Hand", iconGo.transform, "☞").gameObject;
        // The button's Image and Button go on the icon object itself, after its Icon, New and Hand
        // children.
        iconGo.AddComponent<Image>();
        iconGo.AddComponent<Button>().onClick.AddPersistentListener(sb, "Onclick");
        // The icon is renamed after it is wired, so it and its clones answer to selectBtn.Onclick
        // in tap and look.
        iconGo.name = "selectBtn.Onclick";
        var info = Go("StageInfo", map.transform).transform;
        // The four stage texts are fields of this template's selectBtn, but they are built under
        // StageInfo rather than inside the icon.
        Texts(sb, info, "t_StageName", "t_Stageexp", "t_StageDist", "t_StageItem");
        Btn(info, select, "Onclick_MainGO");

        // The run
        var home = Go("MainMgr.HOME", panels);
        mgr.HOME = home;
        // The battle bar starts hidden and holds attack and heal buttons named MainMgr.Onclick and
        // MainMgr.OnClickHeal, each with its own icon and label.
        mgr.BattleBar = Go("MainMgr.BattleBar", home.transform, false);
        var attack = Btn(mgr.BattleBar.transform, mgr, "Onclick").transform;
        mgr.BattleButonIcon = Img("MainMgr.BattleButonIcon", attack);
        mgr.BattleIconText = Txt("MainMgr.BattleIconText", attack);
        var heal = Btn(mgr.BattleBar.transform, mgr, "OnClickHeal").transform;
        mgr.ItemButtonIcon = Img("MainMgr.ItemButtonIcon", heal);
        mgr.ItemIconText = Txt("MainMgr.ItemIconText", heal);
        Btn(home.transform, mgr, "admovie");

        // The map and home tabs only switch panels; Tab22 has no panel, calls mgr.GameReturn(0),
        // and starts hidden.
        mgr.Tab2 = Tab("MainMgr.Tab2", tabs, group, map, null, null);
        mgr.Tab1 = Tab("MainMgr.Tab1", tabs, group, home, null, null);
        mgr.Tabt = Txt("MainMgr.Tabt", mgr.Tab1.transform, "冒険");
        mgr.Tab22 = Tab("MainMgr.Tab22", tabs, group, null, mgr, "GameReturn", 0);
        mgr.Tab22.gameObject.SetActive(false);

        // Status
        var sp = Go("StatusPanel", panels).transform;
        Texts(status, sp, "Name", "Lv", "Ex", "StatusPoint");
        var stats = new[] { "HP", "AT", "DE", "IT", "SP", "LK" };
        var statTexts = new Text[6];
        // Each stat gets a label with a Value child and two buttons with arguments 2i and 2i+1; AT
        // at i = 1, for instance, gets Status.OnclickChangeStatus2 and
        // Status.OnclickChangeStatus3.
        for (int i = 0; i < 6; i++)
        {
            statTexts[i] = Stat("Status." + stats[i], sp);
            Btn(sp, status, "OnclickChangeStatus", 2 * i);
            Btn(sp, status, "OnclickChangeStatus", 2 * i + 1);
        }
        // These assignments follow the order of stats, so statTexts[0] is HP and statTexts[5] is
        // LK.
        status.HP = statTexts[0];
        status.AT = statTexts[1];
        status.DE = statTexts[2];
        status.IT = statTexts[3];
        status.SP = statTexts[4];
        status.LK = statTexts[5];
        // The bonus toggles have their own group, so choosing a step leaves the main tabs alone;
        // each passes its step of 1, 5 or 10 to togglechange and is named, for example,
        // Status.togglechange5.
        var bonusGroup = Go("BonusGroup", sp).AddComponent<ToggleGroup>();
        status.bonustoggle = new Toggle[3];
        int[] steps = { 1, 5, 10 };
        for (int i = 0; i < 3; i++) status.bonustoggle[i] = Tab("Status.togglechange" + steps[i], sp, bonusGroup, null, status, "togglechange", steps[i]);
        Copies(sp, out status.SkIcon, out status.ElIcon, out status.ElRIcon);
        status.Tab = Tab("Status.Tab", tabs, group, sp.gameObject, status, "ToggleOn");

        // Equipment
        var ep = Go("EquipPanel", panels).transform;
        equip.ParamCanvas = Go("T_Equip.ParamCanvas", ep);
        // Six stat labels for the equipment view sit inside ParamCanvas.
        equip.T_HP = Stat("T_Equip.T_HP", equip.ParamCanvas.transform);
        equip.T_AT = Stat("T_Equip.T_AT", equip.ParamCanvas.transform);
        equip.T_DE = Stat("T_Equip.T_DE", equip.ParamCanvas.transform);
        equip.T_IT = Stat("T_Equip.T_IT", equip.ParamCanvas.transform);
        equip.T_SP = Stat("T_Equip.T_SP", equip.ParamCanvas.transform);
        equip.T_LK = Stat("T_Equip.T_LK", equip.ParamCanvas.transform);
        equip.SelectIcon = Img("T_Equip.SelectIcon", ep);
        equip.NextIcon = Img("T_Equip.NextIcon", ep);
        equip.NowItem = Txt("T_Equip.NowItem", ep);
        equip.Nowimage = Icon("T_Equip.Nowimage", ep);
        equip.NextItem = Txt("T_Equip.NextItem", ep);
        equip.Nextimage = Icon("T_Equip.Nextimage", ep);
        equip.EquipList = Go("T_Equip.EquipList", ep);
        equip.T_Equiplist = new Text[7];
        // Seven slot buttons pass 0 to 6, the range of kind from kind_weapon to kind_item; each
        // has a text child, and all of those are named T_Equip.T_Equiplist.
        for (int i = 0; i < 7; i++)
        {
            var slot = Btn(equip.EquipList.transform, equip, "ChangeEquipViewOn", i);
            equip.T_Equiplist[i] = Txt("T_Equip.T_Equiplist", slot.transform);
        }
        Btn(equip.EquipList.transform, equip, "allFree");
        // The change list starts hidden, and the Itembar row inside it is the template.
        equip.EquipChangeList = Go("T_Equip.EquipChangeList", ep, false);
        var rows = Go("Rows", equip.EquipChangeList.transform).transform;
        var itemBar = Go("Itembar", rows);
        var ib = itemBar.AddComponent<Itembar>();
        ib.itemname = Txt("Itembar.itemname", itemBar.transform);
        ib.img = Icon("Itembar.img", itemBar.transform);
        // The bookmark star is a child image with its own Button, separate from the row's button.
        var star = Img("Itembar.onclickBkm", itemBar.transform);
        star.gameObject.AddComponent<Button>().onClick.AddPersistentListener(ib, "onclickBkm");
        ib.SelectIcon = Img("Itembar.SelectIcon", itemBar.transform);
        itemBar.AddComponent<Image>();
        itemBar.AddComponent<Button>().onClick.AddPersistentListener(ib, "onclick");
        // The row is renamed after its star is built, so the row answers to Itembar.onclick and
        // the star to Itembar.onclickBkm.
        itemBar.name = "Itembar.onclick";
        equip.ItemBar = itemBar;
        Btn(equip.EquipChangeList.transform, equip, "onclickOK");
        Btn(equip.EquipChangeList.transform, equip, "onclickCansel");
        equip.ExplaneView = Go("T_Equip.ExplaneView", ep, false);
        Texts(equip, equip.ExplaneView.transform, "UP_itemname", "UP_itemqex", "UP_itemex");
        equip.Tab = Tab("T_Equip.Tab", tabs, group, ep.gameObject, equip, "ToggleOn");

        // Shop: buy, sell, warehouse
        var shop = Go("ShopPanel", panels).transform;
        Texts(store, shop, "StoreLVText", "StoreMoneyText");
        store.Storeslider = Bar("StoreLV.Storeslider", shop);
        store.message = Txt("StoreLV.message", shop);
        var buyPanel = Go("BuyPanel", shop);
        // Only the buy panel starts shown.
        var sellPanel = Go("SellPanel", shop, false);
        var housePanel = Go("WarehousePanel", shop, false);
        var shopTabs = new[] { buyPanel, sellPanel, housePanel };
        for (int i = 0; i <= 8; i++)
        {
            var b = Btn(shop, buy, "Onclick", i);
            // Each of the nine buy buttons, with arguments 0 to 8, first calls buy.Onclick and
            // then shows the buy panel and hides the other two, because SetActive gets true only
            // when p is buyPanel.
            foreach (var p in shopTabs) b.onClick.AddPersistentListener(p, "SetActive", p == buyPanel);
        }
        var sellButton = Btn(shop, sell, "CreateList");
        // The sell button does the same for the sell panel after it calls CreateList.
        foreach (var p in shopTabs) sellButton.onClick.AddPersistentListener(p, "SetActive", p == sellPanel);
        store.whouse = Btn(shop, house, "CreateList");
        // The rename makes look and tap see StoreLV.whouse instead of warehouse.CreateList.
        store.whouse.name = "StoreLV.whouse";
        Txt("Label", store.whouse.transform, "倉庫");
        foreach (var p in shopTabs) store.whouse.onClick.AddPersistentListener(p, "SetActive", p == housePanel);
        store.Lvup = Txt("StoreLV.Lvup", shop, "店のレベルが上がった！").gameObject;
        // The level-up text gets a DestroyOb with latetime 2 and waits hidden.
        store.Lvup.AddComponent<DestroyOb>().latetime = 2;
        store.Lvup.SetActive(false);

        var buyRows = Go("Rows", buyPanel.transform).transform;
        // ShopRow hands back the row's Button so the BuyBar added afterwards can be wired to it.
        buy.bar = ShopRow("BuyBar", buyRows, out var bb);
        var buyBar = buy.bar.AddComponent<BuyBar>();
        bb.onClick.AddPersistentListener(buyBar, "Onclick");
        buy.img = Icon("BuyMgr.img", buyPanel.transform);
        Btn(buyPanel.transform, buy, "OnclickBuyButton");

        var sellRows = Go("Rows", sellPanel.transform).transform;
        sell.bar = ShopRow("SellBar", sellRows, out var sbt);
        sbt.onClick.AddPersistentListener(sell.bar.AddComponent<SellBar>(), "Onclick");
        Btn(sellPanel.transform, sell, "AllSell");
        Btn(sellPanel.transform, sell, "AllitemSell");

        // Backpack and warehouse rows both carry SellBar and the name SellBar.Onclick, the same as
        // sell rows, so a tap on them needs the N index when several rows are shown.
        house.havebox = HouseRow(Go("Backpack", housePanel.transform).transform);
        house.whousebox = HouseRow(Go("Warehouse", housePanel.transform).transform);
        Texts(house, housePanel.transform, "havnum", "wahnum");
        Btn(housePanel.transform, house, "intoWhouse");
        Btn(housePanel.transform, house, "outWhouse");
        store.Tab = Tab("StoreLV.Tab", tabs, group, shop.gameObject, store, "ToggleOn");

        // Libraries
        var lp = Go("MonsterLibrary", panels).transform;
        var libRows = Go("Rows", lp).transform;
        // The library row is built inactive and already named LibBar.Onclick, so it needs no
        // rename.
        lib.bar = Go("LibBar.Onclick", libRows, false);
        Img("Monster", lib.bar.transform);
        lib.bar.AddComponent<Image>();
        // The LibBar component is created inside the same call that wires it to the row's button.
        lib.bar.AddComponent<Button>().onClick.AddPersistentListener(lib.bar.AddComponent<LibBar>(), "Onclick");
        Texts(lib, lp, "name", "exp", "HP", "AT", "DE", "IT", "SP", "LK", "itemname");
        lib.img = Icon("LibMgr.img", lp);
        Copies(lp, out lib.SkIcon, out lib.ElIcon, out lib.ElRIcon);
        Tab("LibMgr.ToggleOn", tabs, group, lp.gameObject, lib, "ToggleOn");

        var ip = Go("ItemLibrary", panels).transform;
        var itemRows = Go("Rows", ip).transform;
        libItem.bar = Go("LibItemBar.Onclick", itemRows, false);
        Txt("LibItemBar.name", libItem.bar.transform);
        libItem.bar.AddComponent<Image>();
        libItem.bar.AddComponent<Button>().onClick.AddPersistentListener(libItem.bar.AddComponent<LibItemBar>(), "Onclick");
        Texts(libItem, ip, "name", "HP", "AT", "DE", "IT", "SP", "LK");
        libItem.img = Icon("LibItemMgr.img", ip);
        Copies(ip, out libItem.SkIcon, out libItem.ElIcon, out libItem.ElRIcon);
        Tab("LibItemMgr.ToggleOn", tabs, group, ip.gameObject, libItem, "ToggleOn");

        // Menu: options and help
        var menu = Go("Menu", canvas).transform;
        Btn(menu, option, "onclic");
        // Six help buttons, Help.Onclick0 to Help.Onclick5.
        for (int i = 0; i <= 5; i++) Btn(menu, help, "Onclick", i);
        Btn(menu, saveLoad, "savepub");
        Btn(menu, saveLoad, "loadpub");

        // Sound
        audio.SEaudioSource = Go("SE", audio.transform).AddComponent<AudioSource>();
        audio.BGM = Resources.Load<AudioClip>("Sounds/BGM/BGM");
        audio.BattleBGM = Resources.Load<AudioClip>("Sounds/BGM/Battle");
        audio.Over = Resources.Load<AudioClip>("Sounds/BGM/Over");
        audio.ClearBGM = Resources.Load<AudioClip>("Sounds/BGM/Clear");
        audio.MenuSelect = Resources.Load<AudioClip>("Sounds/SE/select");
        audio.Selist = new[] { Resources.Load<AudioClip>("Sounds/SE/zan"), Resources.Load<AudioClip>("Sounds/SE/da"), Resources.Load<AudioClip>("Sounds/SE/tsuki") };

        // The map tab is turned on before the sound listeners are added, which keeps this first
        // selection from calling onclickSound.
        mgr.Tab2.isOn = true;
        foreach (Transform t in tabs)
        {
            // Only children of Tabs that have a Toggle get the sound; TabGroup has none and is
            // skipped by the null check.
            t.GetComponent<Toggle>()?.onValueChanged.AddPersistentListener(menuSound, "onclickSound");
        }
        // Prefabs are registered last, after the scene itself is complete.
        Prefabs();
    }

    /// <summary>A shop row: child 0 name, child 1 price, child 2 holds the item icon, child 3 the button picture.</summary>
    static GameObject ShopRow(string script, Transform rows, out Button button)
    {
        // The row is built inactive as a template, and its ItemIcon sits one level down inside
        // IconFrame.
        var row = Go(script + ".Onclick", rows, false);
        Txt(script + ".name", row.transform);
        Txt(script + ".price", row.transform);
        Icon("ItemIcon", Go("IconFrame", row.transform).transform);
        Img("Picture", row.transform);
        row.AddComponent<Image>();
        button = row.AddComponent<Button>();
        return row;
    }

    /// <summary>A warehouse row: child 0 the item icon; checked by a tap as a sell row is.</summary>
    static GameObject HouseRow(Transform rows)
    {
        // The row has no name or price texts, only the icon.
        var row = Go("SellBar.Onclick", rows, false);
        Icon("ItemIcon", row.transform);
        row.AddComponent<Image>();
        row.AddComponent<Button>().onClick.AddPersistentListener(row.AddComponent<SellBar>(), "Onclick");
        return row;
    }

    /// <summary>A window whose Fade sits at child 0/0/0, as YNCanvas and AlertView find it.</summary>
    static Transform FadeWindow(GameObject root)
    {
        // Panel, then Frame, then Fade, each the first child of the one above it.
        return FadeAt(Go("Frame", Go("Panel", root.transform).transform).transform, "Fade");
    }

    /// <summary>An object that Fade covers and uncovers through its FadeImage.</summary>
    static Transform FadeAt(Transform parent, string name)
    {
        var f = Go(name, parent);
        // Fade and FadeImage share one object because Fade finds its IFade with GetComponent on
        // its own object.
        f.AddComponent<Fade>();
        f.AddComponent<FadeImage>();
        return f.transform;
    }

    static void Tutorial(string path, string text)
    {
        // Every tutorial root is named Tutrial and its button Tutrial.Onclick, whatever its path,
        // so taps tell them apart only by order.
        var go = Prefab(path, "Tutrial");
        var t = go.AddComponent<Tutrial>();
        Txt("Tutrial.Text", go.transform, text);
        Btn(go.transform, t, "Onclick");
    }

    static void Prefabs()
    {
        var talk = Prefab("Prefabs/TalkWindow", "TalkWindow");
        var so = talk.AddComponent<StageOpening>();
        // The talk bar is a hidden template under TalkList, with a face image under FaceFrame and
        // the talk text under Balloon.
        var bar = Go("TalkBar", Go("TalkList", talk.transform).transform, false);
        Img("Face", Go("FaceFrame", bar.transform).transform);
        Txt("Talk", Go("Balloon", bar.transform).transform);
        so.TalkBar = bar;
        // The name input canvas starts hidden, so type finds no input field until something shows
        // it.
        so.InputCanvas = Go("StageOpening.InputCanvas", talk.transform, false);
        so.nameinputField = Go("StageOpening.nameinputField", so.InputCanvas.transform).AddComponent<InputField>();
        Btn(so.InputCanvas.transform, so, "inputOK");
        Btn(talk.transform, so, "talknext");

        Tutorial("Prefabs/TutrialCanvas", "まずは行き先を選んで出発しよう");
        Tutorial("Prefabs/MenuTut/EquipTutrial", "装備の変え方");
        Tutorial("Prefabs/MenuTut/ShopTutrial", "ショップの使い方");
        Tutorial("Prefabs/MenuTut/StatusTutrial", "ステータスの振り方");
        Tutorial("Prefabs/MenuTut/AdventTutrial", "冒険の仕方");
        Tutorial("Prefabs/MenuTut/LibraryTutrial", "図鑑の見方");
        Tutorial("Prefabs/MenuTut/ElCanvas", "属性の相性");
        Tutorial("Prefabs/MenuTut/SkCanvas", "スキルの種類");
        Tutorial("Prefabs/MenuTut/PmCanvas", "ステータスの意味");

        var result = Prefab("Prefabs/ResultCanvas", "ResultCanvas");
        var rm = result.AddComponent<ResultMgr>();
        // The result fade sits under Panel, and the Window under it starts hidden.
        var rf = FadeAt(Go("Panel", result.transform).transform, "ResultMgr.fade");
        var window = Go("Window", rf, false).transform;
        Texts(rm, window, "ex", "Gold", "DropItem");
        Btn(window, rm, "Onclick");

        var yn = Prefab("Prefabs/YNCanvas", "YNCanvas");
        var ync = yn.AddComponent<YNCanvas>();
        var ynf = FadeWindow(yn);
        Texts(ync, ynf, "title", "ex");
        Btn(ynf, ync, "BtY");
        Btn(ynf, ync, "BtN");

        var alert = Prefab("Prefabs/AlertCanvas", "AlertCanvas");
        var av = alert.AddComponent<AlertView>();
        var af = FadeWindow(alert);
        Texts(av, af, "title", "ex");
        Btn(af, av, "OnclickEnd");
        // HealStaminaButton is a hidden container, so its two buttons are listed only once it is
        // shown.
        av.HealStaminaButton = Go("AlertView.HealStaminaButton", af, false);
        Btn(av.HealStaminaButton.transform, av, "OnclickHealStamina");
        Btn(av.HealStaminaButton.transform, av, "admovie");

        var opt = Prefab("Prefabs/OptionCanvas", "OptionCanvas");
        var oc = opt.AddComponent<OptionCanvas>();
        oc.BGMVolume = Bar("OptionCanvas.BGMVolume", opt.transform);
        // Both volume sliders call the same onvaluechange.
        oc.BGMVolume.onValueChanged.AddPersistentListener(oc, "onvaluechange");
        oc.SEVolume = Bar("OptionCanvas.SEVolume", opt.transform);
        oc.SEVolume.onValueChanged.AddPersistentListener(oc, "onvaluechange");
        // doublesp has no group, so Tap flips it on and off.
        oc.doublesp = Tab("OptionCanvas.doublesp", opt.transform, null, null, oc, "doublespeed");
        Btn(opt.transform, oc, "Destroythis");

        var boss = Prefab("Prefabs/Bosseffect", "Bosseffect");
        var be = boss.AddComponent<Bosseffect>();
        be.Fade = boss.AddComponent<Image>();
        // The boss fade image starts red with zero alpha.
        be.Fade.color = new Color(1, 0, 0, 0);
        be.Bar = Txt("Bosseffect.Bar", boss.transform, "BOSS").transform as RectTransform;

        var flag = Prefab("Prefabs/Flag", "Flag");
        flag.AddComponent<SpriteRenderer>();
        flag.AddComponent<BoxCollider2D>();
        // The flag starts six units along x.
        flag.transform.localPosition = new Vector3(6, 0, 0);

        var en = Prefab("Prefabs/En", "En");
        // The En root carries the position, and its Enemy child holds the components, the icon
        // layers, the HP slider and the damage text.
        en.transform.localPosition = new Vector3(6, 0, 0);
        var enemy = Go("Enemy", en.transform);
        var ob = enemy.AddComponent<Ob_Enemy>();
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<BoxCollider2D>();
        enemy.AddComponent<Animation>();
        IconBar(enemy.transform);
        ob.HPslider = Bar("Ob_Enemy.HPslider", enemy.transform);
        ob.dmg = AnimText("Ob_Enemy.dmg", enemy.transform);

        var player = Prefab("Prefabs/Player", "Player");
        var pa = player.AddComponent<PlayerAnimation>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        IconBar(player.transform);
        pa.HPslider = Bar("PlayerAnimation.HPslider", player.transform);
        // Four popup texts are built as hidden templates under the player.
        pa.dmg = AnimText("PlayerAnimation.dmg", player.transform);
        pa.Heal = AnimText("PlayerAnimation.Heal", player.transform);
        pa.exp = AnimText("PlayerAnimation.exp", player.transform);
        pa.Lvup = AnimText("PlayerAnimation.Lvup", player.transform);

        var drop = Prefab("Prefabs/Animation/drop", "drop");
        drop.AddComponent<DestroyOb>();
        var dropSprite = Go("Item", drop.transform);
        dropSprite.AddComponent<SpriteRenderer>();
        dropSprite.AddComponent<Animation>();
        foreach (var name in new[] { "heal", "swordAnim0", "swordAnim1", "swordAnim2" })
        {
            // Each effect prefab is named after the last part of its path, e.g.
            // Prefabs/Animation/heal registers an object named heal.
            var a = Prefab("Prefabs/Animation/" + name, name);
            a.AddComponent<SpriteRenderer>();
            a.AddComponent<Animator>();
            a.AddComponent<DestroyAnimation>();
        }
    }
}
