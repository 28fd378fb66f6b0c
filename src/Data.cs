/*
 * Loads the game's fixed data at startup and holds it, with the save state, in static fields that
 * every other class reads. Awake sets the player's base stats, reads the save through SaveLoad,
 * and grows any array that an older save left short. It then reads five CSV files from the Android
 * asset folder into the enemy, stage and item tables. The CSV step runs last, so names, stats and
 * stage layouts from the files are written on top of whatever the save supplied.
 */
using UnityEngine;

public class Data : MonoBehaviour {

    /// <summary>
    /// Points to the Data component whose Awake ran last, for code that needs its instance methods.
    /// </summary>
    public static Data instanceHd;

    //ステージと敵データ.
    public static Enemy D_Enemy = new Enemy();

    public static Player D_Play = new Player();

    public static Stage D_Stage = new Stage();

    public static Item D_Item = new Item();

    public static SYS system = new SYS();
    
    public static int Tutchk = 1;

    void Awake()
    {
        instanceHd = this;
        // Base stats are set before the save is read, so anything the load writes replaces these
        // defaults.
        D_Play.LVReset();
        SaveLoad.Load();
        // Arrays are grown before InitDataload, which indexes Enlist and Itemlist by CSV row
        // number.
        NewClassElementSet();
        InitDataload();
        // The first stage gets s_pop 1 on every start, whatever the save held.
        D_Stage.Stagelist[0].s_pop = 1;
        // startDate is stamped only while TutrialCheck is still 0, but playstarttime is stamped on
        // each launch; both are DateTime ticks (100 ns units).
        if (system.TutrialCheck == 0)
        {
            system.startDate = System.DateTime.Now.Ticks;
        }
        system.playstarttime = System.DateTime.Now.Ticks;
    }

    /// <summary>
    /// Brings arrays from an older save up to the current sizes, keeping existing entries at their
    /// indices and filling only the new tail.
    /// </summary>
    public void NewClassElementSet()
    {
        // A save without EquipBookM gets a fresh 10-slot array of zeros.
        if(D_Play.EquipBookM==null)
        {
            D_Play.EquipBookM = new int[10];
            for(int i=0; i < 10; i++)
            {
                D_Play.EquipBookM[i] = 0;
            }
        }
        // Example: 120 saved library flags with Item.InstanceNo at 150 gives a 150-entry array,
        // with the first 120 values copied and the last 30 set to 0. This runs before
        // InitDataload, so the sizes compared against are the starting InstanceNo values, not the
        // CSV row counts.
        if(system.LibraryItemChk.Length < Item.InstanceNo)
        {
            int[] tmp = new int[Item.InstanceNo];
            for (int i = 0; i < Item.InstanceNo; i++)
            {
                if (i < system.LibraryItemChk.Length)
                {
                    tmp[i] = system.LibraryItemChk[i];
                }
                else
                {
                    tmp[i] = 0;
                }
            }
            system.LibraryItemChk = tmp;
            SaveLoad.Save();
            SaveLoad.Load();
        }
        // New enemy slots get fresh En objects, so their kill counts start at 0.
        if(D_Enemy.Enlist.Length < Enemy.InstanceNo)
        {
            En[] tmp = new En[Enemy.InstanceNo];
            for (int i = 0; i < Enemy.InstanceNo; i++)
            {
                if (i < D_Enemy.Enlist.Length)
                {
                    tmp[i] = D_Enemy.Enlist[i];
                }
                else
                {
                    tmp[i] = new En();
                }
            }
            D_Enemy.Enlist = tmp;
            SaveLoad.Save();
            SaveLoad.Load();
        }
        // Warehouse slots beyond the saved length are filled with -1; unlike the two arrays above,
        // this one is not saved and reloaded here.
        if(D_Play.Whouse.Length < 100)
        {
            int[] tmp = D_Play.Whouse;
            D_Play.Whouse = new int[100];
            for(int i=0; i<100; i++)
            {
                D_Play.Whouse[i] = i < tmp.Length ? tmp[i] : -1;
            }
        }
    }


    /// <summary>
    /// Scratch buffers shared by the parsing loops; each line overwrites tmptxt.
    /// </summary>
    string full_txt = string.Empty;
    string[] tmptxt;

    /// <summary>
    /// Each CSV starts with a header row. Inum begins at -1 so that row is skipped, and after that
    /// Inum is both the target index and the running row count. Each table's InstanceNo is then
    /// replaced by that count.
    /// </summary>
    public void InitDataload()
    {
        int Inum = -1;

        //敵.
        full_txt = Loadfile_to_text("EnemyData.csv");
        foreach (string line in full_txt.Split('\n'))
        {
            if (Inum == -1) { Inum++; continue; }
            tmptxt = line.Split(',');
            D_Enemy.Enlist[Inum].name = tmptxt[0];//名前
            D_Enemy.Enlist[Inum].Gold = intParse(tmptxt[1]);//ゴールド
            D_Enemy.Enlist[Inum].DropItem1No = intParse(tmptxt[2]);//ドロップアイテム
            D_Enemy.Enlist[Inum].maxHP = doubleParse(tmptxt[3]);//最大ＨＰ
            D_Enemy.Enlist[Inum].AT = doubleParse(tmptxt[4]);//攻撃
            D_Enemy.Enlist[Inum].DE = doubleParse(tmptxt[5]);//防御
            D_Enemy.Enlist[Inum].IT = doubleParse(tmptxt[6]);//知力
            D_Enemy.Enlist[Inum].SP = doubleParse(tmptxt[7]);//速さ
            D_Enemy.Enlist[Inum].exp = intParse(tmptxt[8]);//経験値

            for (int j = 0; j < Param.ElementNum; j++)
            {
                D_Enemy.Enlist[Inum].ElementAttack[j] = 0;
                D_Enemy.Enlist[Inum].ElementResist[j] = 0;
            }
            //属性
            for (int j = 0; j < tmptxt[9].Length; j++)
            {
                // Column 9 holds one element letter per point, so "FF" gives FIRE an ElementAttack
                // of 2. The values are zeroed just above so that only this row's letters count.
                D_Enemy.Enlist[Inum].ElementAttack[Eltype(tmptxt[9][j])]++;
            }
            //属性耐性
            for (int j = 0; j < tmptxt[10].Length / 2; j++)
            {
                int i = 0;
                // Column 10 is read in letter-sign pairs: "F+B-" sets the FIRE resist to 1 and
                // WATERN to -1. Any other sign character gives 0, and an odd trailing character is
                // ignored.
                if (tmptxt[10][j * 2 + 1] == '+') i = 1;
                if (tmptxt[10][j * 2 + 1] == '-') i = -1;
                D_Enemy.Enlist[Inum].ElementResist[Eltype(tmptxt[10][j * 2])] = i;
            }
            Inum++;
        }
        // From here on, the enemy count follows the number of CSV rows rather than the array
        // length.
        Enemy.InstanceNo = Inum;

        string[] tmptxt2 = new string[30];
        //ステージ
        Inum = -1;
        full_txt = Loadfile_to_text("StageData.csv");
        foreach (string line in full_txt.Split('\n'))
        {
            if (Inum == -1) { Inum++; continue; }
            tmptxt = line.Split(',');
            D_Stage.Stagelist[Inum].name = tmptxt[0];//名前
            D_Stage.Stagelist[Inum].exp = tmptxt[2];//テキスト

            //遷移先
            int j = 0;
            // Column 3 is split on dots into a count followed by id/distance pairs:
            // "2.5.300.6.500" gives nextnum 2, nextId {5,6} and ClearDist {300,500}. The arrays
            // hold at most 10 pairs.
            tmptxt2 = tmptxt[3].Split('.');
            D_Stage.Stagelist[Inum].nextnum = intParse(tmptxt2[0]);
            j = 0;
            for (; j < D_Stage.Stagelist[Inum].nextnum; j++)
            {
                D_Stage.Stagelist[Inum].nextId[j] = intParse(tmptxt2[2*j+1]);
                D_Stage.Stagelist[Inum].ClearDist[j] = intParse(tmptxt2[2*j+2]);
            }

            //出現モンスター
            tmptxt2 = tmptxt[4].Split('.');
            D_Stage.Stagelist[Inum].monsnum = intParse(tmptxt2[0]);
            j = 0;
            for (; j < D_Stage.Stagelist[Inum].monsnum; j++)
            {
                D_Stage.Stagelist[Inum].MonsterList[j] = intParse(tmptxt2[j+1]);
            }


            // Boss number and distance are set only when column 5 has text; otherwise they keep
            // their previous values.
            if (tmptxt[5] != string.Empty)
            {
                D_Stage.Stagelist[Inum].BossMonsterNo = intParse(tmptxt[5]);
                D_Stage.Stagelist[Inum].BossDist = intParse(tmptxt[6]);
            }
            Inum++;
        }
        Stage.InstanceNo = Inum;

        //アイテム
        Inum = -1;
        full_txt = Loadfile_to_text("ItemData.csv");
        foreach (string line in full_txt.Split('\n'))
        {
            if (Inum == -1) { Inum++; continue; }

            // Tool rows fill Itemlist from index 0 and are all typed TOOL; only price, AT and the
            // two description columns are read.
            D_Item.Itemlist[Inum].itype = It.type.TOOL;
            tmptxt = line.Split(',');
            D_Item.Itemlist[Inum].name = tmptxt[0];//名前
            D_Item.Itemlist[Inum].Gold = intParse(tmptxt[1]);//値段
            D_Item.Itemlist[Inum].AT = doubleParse(tmptxt[2]);
            D_Item.Itemlist[Inum].explane = tmptxt[4];
            D_Item.Itemlist[Inum].explanedetail = tmptxt[5];
            Inum++;
        }
        Item.InstanceNo = Inum;

        //武器.
        Inum = -1;
        // Weapons are stored from index 30 and guards from index 100, so data row n of
        // WeponData.csv lands at Itemlist[30 + n].
        int Itemplus = 30;
        full_txt = Loadfile_to_text("WeponData.csv");
        foreach (string line in full_txt.Split('\n'))
        {
            if (Inum == -1) { Inum++; continue; }
            tmptxt = line.Split(',');
            D_Item.Itemlist[Inum + Itemplus].name = tmptxt[0];
            D_Item.Itemlist[Inum + Itemplus].rare = intParse(tmptxt[1]);
            D_Item.Itemlist[Inum + Itemplus].Gold = intParse(tmptxt[2]);
            D_Item.Itemlist[Inum + Itemplus].itype = It.type.WEPON;
            // A kind string other than ZAN, DA or TSUKI leaves iwetype as it was.
            Transwtype(tmptxt[3], Inum + Itemplus);

            for (int j = 0; j < tmptxt[4].Length; j++)
            {
                // Columns 4 and 5 use the same one-letter-per-point scheme as the enemy element
                // column, here for elements and then for skills.
                D_Item.Itemlist[Inum + Itemplus].ElementAttack[Eltype(tmptxt[4][j])]++;
            }

            for (int j = 0; j < tmptxt[5].Length; j++)
            {
                D_Item.Itemlist[Inum + Itemplus].SkillAttack[Sktype(tmptxt[5][j])]++;
            }

            D_Item.Itemlist[Inum + Itemplus].AT = doubleParse(tmptxt[6]);
            // DE and SP go through intParse here, so these weapon columns must hold whole numbers.
            D_Item.Itemlist[Inum + Itemplus].DE = intParse(tmptxt[7]);
            D_Item.Itemlist[Inum + Itemplus].IT = doubleParse(tmptxt[8]);
            D_Item.Itemlist[Inum + Itemplus].SP = intParse(tmptxt[9]);
            D_Item.Itemlist[Inum + Itemplus].LK = doubleParse(tmptxt[10]);
            D_Item.Itemlist[Inum + Itemplus].explane = tmptxt[11];
            D_Item.Itemlist[Inum + Itemplus].explanedetail = tmptxt[12];
            Inum++;
        }
        // Each section overwrites Item.InstanceNo; after the guard section it ends as 100 plus the
        // number of guard rows.
        Item.InstanceNo = Inum + Itemplus;

        //防具.
        Inum = -1;
        Itemplus = 100;
        full_txt = Loadfile_to_text("GuardData.csv");
        foreach (string line in full_txt.Split('\n'))
        {
            if (Inum == -1) { Inum++; continue; }

            tmptxt = line.Split(',');
            D_Item.Itemlist[Inum + Itemplus].name = tmptxt[0];
            D_Item.Itemlist[Inum + Itemplus].rare = intParse(tmptxt[1]);
            D_Item.Itemlist[Inum + Itemplus].Gold = intParse(tmptxt[2]);
            // Unlike weapons, a guard's type comes from column 3 through Transitemtype.
            Transitemtype(tmptxt[3], Inum + Itemplus);

            //条件のリセット
            for (int j = 0; j < Param.SkillNum; j++)
            {
                D_Item.Itemlist[Inum + Itemplus].ConditionResist[j] = 0;
            }


            for (int j = 0; j < tmptxt[4].Length / 2; j++)
            {
                int i = 0;
                if (tmptxt[4][j * 2 + 1] == '+') i = 1;
                if (tmptxt[4][j * 2 + 1] == '-') i = -1;
                // Element resistance uses the same letter-sign pairs as enemy column 10.
                D_Item.Itemlist[Inum + Itemplus].ElementResist[Eltype(tmptxt[4][j * 2])] = i;
            }

            for (int j = 0; j < tmptxt[5].Length; j++)
            {
                // Column 5 adds one point of condition resistance per skill letter, on top of the
                // reset above.
                D_Item.Itemlist[Inum + Itemplus].ConditionResist[Sktype(tmptxt[5][j])]++;
            }

            D_Item.Itemlist[Inum + Itemplus].AT = doubleParse(tmptxt[6]);
            D_Item.Itemlist[Inum + Itemplus].DE = doubleParse(tmptxt[7]);
            D_Item.Itemlist[Inum + Itemplus].IT = doubleParse(tmptxt[8]);
            D_Item.Itemlist[Inum + Itemplus].SP = doubleParse(tmptxt[9]);
            D_Item.Itemlist[Inum + Itemplus].LK = doubleParse(tmptxt[10]);
            D_Item.Itemlist[Inum + Itemplus].explane = tmptxt[11];
            D_Item.Itemlist[Inum + Itemplus].explanedetail = tmptxt[12];
            Inum++;
        }
        Item.InstanceNo = Inum + Itemplus;
    }

    /// <summary>
    /// Blank cells read as 0, and any other non-integer text makes int.Parse throw.
    /// </summary>
    public int intParse(string txt)
    {
        if (txt == string.Empty) return 0;
        return int.Parse(txt, System.Globalization.CultureInfo.InvariantCulture);
    }

    public double doubleParse(string txt)
    {
        if (txt == string.Empty) return 0;
        // Invariant culture keeps "." as the decimal mark whatever the device locale is.
        return double.Parse(txt, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Maps an element letter to its ELEMENT index; any other letter falls back to index 0.
    /// </summary>
    public int Eltype(char txt)
    {
        switch (txt)
        {
            case 'F': return (int)ELEMENT.FIRE;
            case 'B': return (int)ELEMENT.WATERN;
            case 'E': return (int)ELEMENT.EARTH;
            case 'W': return (int)ELEMENT.WIND;
            case 'T': return (int)ELEMENT.THUD;
            case 'I': return (int)ELEMENT.ICE;
            default: return 0;
        }
    }

    //効果＝ D回復T鈍足 Mｍぷ回復 H減攻 P毒 N病気 W沼足 I凍結 R暗闇 F怖い
    public int Sktype(char txt)
    {
        // Letters follow the legend above; any other letter falls back to index 0.
        switch (txt)
        {
            case 'D': return (int)SKILL.HEAL;
            case 'T': return (int)SKILL.DULL;
            case 'M': return (int)SKILL.MANAH;
            case 'H': return (int)SKILL.DARK;
            case 'P': return (int)SKILL.POISON;
            case 'N': return (int)SKILL.ILL;
            case 'W': return (int)SKILL.SWAMP;
            case 'I': return (int)SKILL.ICE;
            case 'R': return (int)SKILL.NEBULA;
            case 'F': return (int)SKILL.HAUNTED;
            default: return 0;
        }
    }

    public void Transwtype(string txt, int i)
    {
        switch (txt)
        {
            case "ZAN":
                D_Item.Itemlist[i].iwetype = It.wetype.ZAN; break;
            case "DA":
                D_Item.Itemlist[i].iwetype = It.wetype.DA; break;
            case "TSUKI":
                D_Item.Itemlist[i].iwetype = It.wetype.TSUKI; break;
        }
    }

    /// <summary>
    /// A string that matches none of the cases leaves itype as it was.
    /// </summary>
    public void Transitemtype(string txt, int i)
    {
        switch (txt)
        {
            case "WEPON":
                D_Item.Itemlist[i].itype = It.type.WEPON; break;
            case "SHIELD":
                D_Item.Itemlist[i].itype = It.type.SHIELD; break;
            case "HEAD":
                D_Item.Itemlist[i].itype = It.type.HEAD; break;
            case "BODY":
                D_Item.Itemlist[i].itype = It.type.BODY; break;
            case "SHOOSE":
                D_Item.Itemlist[i].itype = It.type.SHOOSE; break;
            case "AMULET":
                D_Item.Itemlist[i].itype = It.type.AMULET; break;
            case "TOOL":
                D_Item.Itemlist[i].itype = It.type.TOOL; break;
        }
    }


    /// <summary>
    /// Builds the asset URL, loops until the WWW request reports done, and returns the text with a
    /// leading UTF-8 BOM removed.
    /// </summary>
    public string Loadfile_to_text(string filepath)
    {
        string txt = string.Empty;
        string path = GetFilePathFromStreaming() + filepath;
        
        Debug.Log(path);

        WWW www = new WWW(path);

        while (!www.isDone)
        {
        }

        txt = www.text;
        // When the raw bytes start with a UTF-8 BOM, the first character of the decoded text is
        // dropped.
        if (HasBomWithText(www.bytes))
        {
            txt = GetDeletedBomText(www.text);
        }
        www.Dispose();
        return txt;
    }

    /// <summary>
    /// Builds a jar:file URL to the assets folder inside the Android package at
    /// Application.dataPath.
    /// </summary>
    static string GetFilePathFromStreaming()
    {
        // Android
        return "jar:file://" + Application.dataPath + "!/assets/";
    }

    // 先頭3バイトがBOMかどうか
    static bool HasBomWithText(byte[] bytes)
    {
        // Reads the first three bytes, so the file must be at least three bytes long.
        return bytes[0] == 0xef && bytes[1] == 0xbb && bytes[2] == 0xbf;
    }

    //BOMを削除しちゃう
    static string GetDeletedBomText(string text)
    {
        return text.Remove(0, 1);
    }


}
