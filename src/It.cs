/*
 * Item record built on Param, adding category, weapon kind, held count, rarity and the two
 * description texts that Data fills from the CSV files.
 */
using UnityEngine;

public class It : Param{

    //アイテム情報
    public enum type
    {
        WEPON,
        SHIELD,
        HEAD,
        BODY,
        SHOOSE,
        AMULET,
        TOOL
    }
    public enum wetype
    {
        ZAN,
        DA,
        TSUKI
    }

    public type itype;
    public wetype iwetype;

    public int have = 0;
    public int rare = 0;

    public string explane = string.Empty;
    public string explanedetail = string.Empty;

    public It()
    {

    }

    /// <summary>
    /// A rare value of 1 to 8 puts a marker before the name; 0 or any other value gives the bare
    /// name.
    /// </summary>
    public string Itemname()
    {
        string s = string.Empty;
        switch (rare)
        {
            case 0: break;
            case 1: s += "□";
                break;
            case 2: s += "■";
                break;
            case 3: s += "・";
                break;
            case 4: s += "○";
                break;
            case 5: s += "●";
                break;
            case 6: s += "▽";
                break;
            case 7: s += "▼";
                break;
            case 8: s += "◇";
                break;
        }

        s += name;

        return s;
    }
}
