/*
 * Player state saved with the game: stamina, currencies, status points, equipment and inventory
 * arrays on top of the Param stats. The constructor starts Equip, HaveList and Whouse at -1 and
 * HaveBookM at 0; Data grows Whouse to 100 slots when a save holds fewer.
 */
using UnityEngine;

[System.Serializable]
public class Player : Param {

    [System.NonSerialized]
    public static int HaveMax = 100;
    public static int wMax = 10;

    public int Sumexp = 0;

    public int Crystal = 0;
    public int Stamina = 7;
    public int maxStamina = 7;
    public int StaminaHealTime = 0;

    public int SumSellMoney = 0;

    public int StoreLV = 0;

    public int StatusPoint = 0;
    public int StHP = 0;
    public int StAT = 0;
    public int StDE = 0;
    public int StINT = 0;
    public int StSPD = 0;
    public int StLUK = 0;

    public int[] Equip = new int[10];
    public int[] EquipBookM = new int[10];

    public int[] HaveList = new int[HaveMax];
    public int[] HaveBookM = new int[HaveMax];
    public int[] Whouse = new int[100];
    public Player()
    {
        for(int i=0; i < 10; i++)
        {
            Equip[i] = -1;
        }
        for(int i=0; i < HaveMax; i++)
        {
            HaveList[i] = -1;
            HaveBookM[i] = 0;
        }
        for (int i = 0; i < 100; i++)
        {
            Whouse[i] = -1;
        }

    }

    /// <summary>
    /// Restores level-1 base stats with HP full at 40, and clears Sumexp.
    /// </summary>
    public void LVReset()
    {
        maxHP = 40;
        HP = maxHP;
        AT = 6;
        DE = 5;
        SP = 4;
        LK = 3;
        IT = 3;

        Sumexp = 0;
        lv = 1;
    }
}
