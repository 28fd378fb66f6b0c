/*
 * Base stat block shared by En, It and Player. The array lengths come from the static counts at
 * construction time, so ElementNum, SkillNum and CondNum must be set before any instance is built.
 * Element arrays are indexed by ELEMENT values, and the skill and condition-resist arrays by SKILL
 * values.
 */
using UnityEngine;

public class Param {

    //属性.
    public int Id;
    public string name = string.Empty;


    //属性屬性耐性
    public static int ElementNum = 6;
    public int[] ElementResist = new int[ElementNum];
    public int[] ElementAttack = new int[ElementNum];


    //特殊効果
    public static int SkillNum = 10;
    public int[] SkillAttack = new int[SkillNum];
    public int[] ConditionResist = new int[SkillNum];

    //全状態異常
    public static int CondNum = 5;
    public int[] Condition = new int[CondNum];

    //基本パラメーター・
    public double maxHP = 0;
    public double HP    = 0;
    public double AT = 0;
    public double DE = 0;
    public double IT = 0;
    public double SP = 0;
    public double LK = 0;
    public int lv    = 0;
    public int exp   = 0;
    public int Gold = 0;

    public Param()
    {
        for(int i=0; i< ElementNum; i++)
        {
            ElementResist[i] = 0;
            ElementAttack[i] = 0;
        }
        for(int i=0; i < SkillNum; i++)
        {
            SkillAttack[i] = 0;
            ConditionResist[i] = 0;
        }
        for(int i=0; i< CondNum; i++)
        {
            Condition[i] = 0;
        }
    }

}
