/*
 * One stage entry. Only s_Dist and s_pop are serialized; everything else is NonSerialized and
 * refilled from StageData.csv. nextId and ClearDist hold up to 10 paired exits and MonsterList up
 * to 30 monster numbers. nextId and DropItem start at -1.
 */
using UnityEngine;

[System.Serializable]
public class Sta {
    [SerializeField]
    public int s_Dist = 0;


    [SerializeField]
    public int s_pop = 0;

    [System.NonSerialized]
    public int Id = 0;
    [System.NonSerialized]
    public string name = string.Empty;
    [System.NonSerialized]
    public string exp = string.Empty;
    [System.NonSerialized]
    public int BossDist = 0;
    [System.NonSerialized]
    public int BossMonsterNo = 0;
    [System.NonSerialized]
    public int nextnum = 0;
    [System.NonSerialized]
    public int itemnum = 0;
    [System.NonSerialized]
    public int monsnum = 0;

    [System.NonSerialized]
    public int hard = 0;

    //遷移先ID
    [System.NonSerialized]
    public int[] nextId = new int[10];

    //遷移距離
    [System.NonSerialized]
    public int[] ClearDist = new int[10];

    //ドロップアイテム
    [System.NonSerialized]
    public int[] DropItem = new int[10];

    //モンスターリスト
    [System.NonSerialized]
    public int[] MonsterList = new int[30];

    public Sta()
    {
        for(int i=0; i < 10; i++)
        {
            nextId[i] = -1;
            DropItem[i] = -1;
        }
    }

}
