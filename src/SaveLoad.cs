/*
 * Saves and loads the static tables held in Data as pretty-printed JSON files, one file per table,
 * in Application.persistentDataPath. Save always writes every table. Load replaces only the tables
 * whose files exist, so a table with no file keeps its current value. calcStopTime turns a stored
 * seconds timestamp into the number of seconds elapsed since then.
 */
using System.IO;
using UnityEngine;

public class SaveLoad : MonoBehaviour
{
    /// <summary>
    /// Overwrites any existing file of the same name. The trailing slash here and the explicit
    /// slash in Load resolve to the same file paths.
    /// </summary>
    public static void JsonWrite(string JsonTxt, string Filename)
    {
        string path = Application.persistentDataPath + "/";
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        string filepath = path + Filename;
        File.WriteAllText(filepath, JsonTxt);
    }

    //セーブ
    public void savepub()
    {
        Save();
    }
    //ロード
    public void loadpub()
    {
        Load();
        // The tables' fields are not saved, so they are read again as Data.Awake does.
        Data.instanceHd.InitDataload();
    }

    /// <summary>
    /// Each file name here must match the name that Load reads, or that table will not be restored.
    /// </summary>
    public static void Save()
    {
        // 全体
        // Enemy
        JsonWrite(JsonUtility.ToJson(Data.D_Enemy, true), "S_Enemy.json");

        // Player
        JsonWrite(JsonUtility.ToJson(Data.D_Play, true), "S_Play.json");

        // Stage
        JsonWrite(JsonUtility.ToJson(Data.D_Stage, true), "S_Stage.json");

        //Item
        JsonWrite(JsonUtility.ToJson(Data.D_Item, true), "S_Item.json");

        //SYS
        JsonWrite(JsonUtility.ToJson(Data.system, true), "S_system.json");


    }

    // ロード
    public static void Load()
    {
        // 保存先のパス
        string path = Application.persistentDataPath;

        // フォルダチェック, 無かったら作成.
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        // 全体

        // Enemy
        if (File.Exists(path + "/S_Enemy.json"))
        {
            // JsonUtility.FromJson builds a new object, so the Data field is replaced rather than
            // merged into.
            Data.D_Enemy = JsonUtility.FromJson<Enemy>(File.ReadAllText(path + "/S_Enemy.json"));
        }

        // Player
        if (File.Exists(path + "/S_Play.json"))
        {
            Data.D_Play = JsonUtility.FromJson<Player>(File.ReadAllText(path + "/S_Play.json"));
        }

        // Stage
        if (File.Exists(path + "/S_Stage.json"))
        {
            Data.D_Stage = JsonUtility.FromJson<Stage>(File.ReadAllText(path + "/S_Stage.json"));
        }

        //Item
        if (File.Exists(path + "/S_Item.json"))
        {
            Data.D_Item = JsonUtility.FromJson<Item>(File.ReadAllText(path + "/S_Item.json"));
        }

        //system
        if (File.Exists(path + "/S_system.json"))
        {
            Data.system = JsonUtility.FromJson<SYS>(File.ReadAllText(path + "/S_system.json"));
        }
    }



    /// <summary>
    /// Stoptime is in whole seconds, the same unit as DateTime.Now.Ticks divided by TicksPerSecond,
    /// so it must have been stored that way.
    /// </summary>
    public static long calcStopTime(long Stoptime)
    {
        // A zero means no time was recorded, so no elapsed time is reported.
        if (Stoptime == 0) return 0;
        long nowT = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;

        // Example: if Stoptime is 120 seconds before now, ret is 120.
        long ret = nowT - Stoptime;
        // A stored time later than now, for example after the clock was set back, is clamped to 0
        // instead of going negative.
        if (ret < 0) ret = 0;
        return ret;
    }
}
