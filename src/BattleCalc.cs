/*
 * Resolves one combat exchange: the player strikes the enemy, then the enemy strikes back.
 * BattleCalculation works out element multipliers and which status skills land, runs one or two
 * player strikes, and applies the counterattack and any drain heal. It then refreshes the status
 * icons and returns the updated users to MainMgr and Ob_Enemy. The static fields are scratch
 * values overwritten on every call.
 */
using System;
using UnityEngine;

public class BattleCalc
{
    public static user PL = new user();
    public static user EN = new user();

    private static double EnemyDE= 0;
    private static double MyAT =  0;
    private static double Damage= 0;
    private static double Heal  = 0;
    private static double elBonus = 1;

    private static double EnemyAT= 0;
    private static double MyDE =  0;
    private static double eDamage= 0;
    private static double EnemyelBonus = 1;

    public static void BattleCalculation(user EN1,int clickBonus,user PL1)
    {
        PL = PL1;
        PL.calc();
        EN = EN1;
        double rand = 0;
        int elrate = 0;
        for (int i = 0; i < Param.ElementNum; i++)
        {
            if (Data.D_Play.ElementAttack[i] > 0)
            {
                elrate -= EN.ElementResist[i];
            }
        }
        int elrateEn = 0;
        for (int i = 0; i < Param.ElementNum; i++)
        {
            if (EN.ElementAttack[i] > 0)
            {
                elrateEn -= Data.D_Play.ElementResist[i];
            }
        }
        // A status skill is set only if the player has it and the enemy's resist for that index is
        // 0; skillch may then cancel indexes 2, 4 and 5.
        int[] SkillFlag = new int[Param.SkillNum];
        for (int i = 0; i < Param.SkillNum; i++)
        {
            if (Data.D_Play.SkillAttack[i] > 0)
            {
                if (EN.ConditionResist[i] == 0)
                {
                    SkillFlag[i] = 1;
                }
                else
                {
                    SkillFlag[i] = 0;
                }
            }
        }
        for (int i = 0; i < Param.SkillNum; i++)
        {
            if (SkillFlag[i] > 0 && skillch(EN, i) == 1)
            {
                SkillFlag[i] = 0;
            }
        }
        // Example: resist 1 against one active element gives 1.5^-1 ≈ 0.67; resist -1 gives 1.5;
        // no active elements give 1.
        elBonus = 1.0f * Mathf.Pow(1.5f, elrate);
        EnemyelBonus = 1.0f * Mathf.Pow(1.5f, elrateEn);
       
        // Skill 6 sets q to 2 during a strike, and because j < q is checked again, a second strike
        // follows; a miss reaches continue first, so a missed first strike stays single.
        int q = 1;
        for (int j = 0; j < q; j++)
        {
            rand = UnityEngine.Random.Range(0.0f, 1.0f);
            // Halving rand raises the miss chance; rand = 1 always hits, because hitcalc never
            // exceeds 0.7.
            if (PL.Condition[3] == 1)
            {
                rand /= 2;
            }
            if (EN.Condition[0] == 1)
            {
                rand = 1;
            }
            EnemyDE = Data.D_Enemy.Enlist[Ob_Enemy.isHd.EnId].DE;
            if(EN.Condition[0]==1)
            {
                EnemyDE /= 1.5;
            }
            
            MyAT = PL.AT;

            Damage = 0;
            Heal = 0;

            // This tick runs before the strike applies new conditions, so a condition set now
            // first costs HP on the next strike.
            if(EN.Condition[2]==1)
            {
                Ob_Enemy.isHd.HP -= (EN.maxHP / 10);
            }
            if(EN.SP== 0)
            { EN.SP = 0.1f; }
            if (hitcalc(PL.SP, PL.LK, EN.SP) > rand)
            {
                DamageDisp(0, 0, "miss");
                continue;
            }


            if (SkillFlag[7] == 1)
            {
                MyAT += (Data.D_Play.IT / 2.0);
            }
            if(SkillFlag[1] == 1)
            {
                Damage = MyAT / 3.0;
            }
            if (SkillFlag[6] == 1)
            {
                q = 2;
            }
            if (SkillFlag[2] == 1)
            {
                EN.Condition[0] = 1;
            }
            if (SkillFlag[4] == 1)
            {
                EN.Condition[2] = 1;
            }
            if (SkillFlag[5] == 1)
            {
                EN.Condition[3] = 1;
            }

            Damage += atcalc(MyAT, PL.SP, EnemyDE) * elBonus;
            // The cast truncates before multiplying: 10.9 with clickBonus 2 removes 20 HP.
            Ob_Enemy.isHd.HP -= (int)Damage * clickBonus;
            if (SkillFlag[0] == 1 && Damage > 0)
            {
                // Stored now, then added after the counterattack and capped at maxHP.
                Heal = Damage * clickBonus / 5;
            }
            DamageDisp(clickBonus, 0, ((int)Damage * clickBonus).ToString());
            
        }


        // Same miss roll with the roles swapped; the enemy gets no luck term.
        rand = UnityEngine.Random.Range(0.0f, 1.0f);
        if (EN.Condition[3] == 1)
        {
            rand /= 2;
        }
        if(PL.Condition[0]==1)
        {
            rand = 1;
        }
        EnemyAT = Data.D_Enemy.Enlist[Ob_Enemy.isHd.EnId].AT;
        MyDE = PL.DE;

        eDamage = 0;
        if(PL.Condition[2]==1)
        {
            Data.D_Play.HP -= (PL.maxHP / 30);
        }
        if(PL.SP== 0)
        { PL.SP = 0.1f; }
        if (hitcalc(EN.SP, 0, PL.SP) > rand)
        {
            DamageDisp(0, 1, "miss");
        }
        else
        {
            eDamage += atcalc(EnemyAT, EN.SP, MyDE) * EnemyelBonus;
            Data.D_Play.HP -= (int)eDamage;
            if(SkillFlag[8]==1)
            {
                // A seventh of the truncated damage taken is reflected; for example, 14 taken
                // removes 2.
                Ob_Enemy.isHd.HP -= (int)eDamage/7f;
            }
            DamageDisp(0, 1, ((int)eDamage).ToString());
        }

        Data.D_Play.HP += Heal;
        if (Data.D_Play.HP > Data.D_Play.maxHP)
        {
            Data.D_Play.HP = Data.D_Play.maxHP;
        }

        DisplayBattle(EN);
        MainMgr.isHd.PL = PL1;
        Ob_Enemy.isHd.installEN(EN);
    }
    /// <summary>
    /// Returns a miss chance. Sp 10, Lk 0 and OpponentSp 20 make the exponent 0, so 0.5 - 0.3 =
    /// 0.2; with Sp above 1, a larger attacker edge tends toward -0.3 and never misses.
    /// </summary>
    public static double hitcalc(double Sp,double Lk,double OpponentSp)
    {
        if(OpponentSp >0)
        return 1.0 / (1.0 + Math.Pow(1.3f, ( (Sp * 2.0) + Lk/2.0 - OpponentSp) / Math.Log(Sp) * 10.0))-0.3f;
        else
        { return 0.0; }
    }
    /// <summary>
    /// Example: at 20, sp 10 and opde 10 give 11 × 1.1^-1 ≈ 10, plus 1 = 11.
    /// </summary>
    public static double atcalc(double at,double sp,double opde)
    {
        return ((at + sp / 5) / 2) * Math.Pow(1.1f, -1 + (at - opde * 2) / (Math.Log(at) + 1)) + 1;
    }

    /// <summary>
    /// Returns 1 to block a skill. PL.IT 10 and EN.IT 4 give 6/11 ≈ 0.55, so r above about 0.36
    /// blocks, about 64% of rolls; if EN.IT ≥ PL.IT, nearly every roll blocks.
    /// </summary>
    public static int skillch(user EN,int i)
    {
        switch(i)
        {
            case 2:
            case 4:
            case 5:
                float r = UnityEngine.Random.Range(0.0f, 1.0f);
                if (r * 1.5 > (PL.IT - EN.IT) / (PL.IT + 1.0))
                {
                    return 1;
                }
                else
                {
                    return 0;
                }

            default:
                return 0;
        }
    }
    public static void DamageDisp(int clickBonus,int mode,string dmg)//どっちのダメージか
    {
        if (mode == 0)
        {
            Ob_Enemy.isHd.animText(dmg, clickBonus - 1);
        }
        else
        {
            PlayerAnimation.isHd.animTextDmg(dmg);
        }
    }
    /// <summary>
    /// Rebuilds both icon bars from each side's Condition entries and active element attacks.
    /// </summary>
    public static void DisplayBattle(user ENx)
    {//状態異常見る時に利用
        PlayerAnimation.BcisHd.Clear();
        Ob_Enemy.isHd.BcisHd.Clear();
        for (int i = 0; i < Param.CondNum; i++)
        {
            if (PL.Condition[i] > 0)
            {
                PlayerAnimation.BcisHd.AddCond(i);
            }
            if (ENx.Condition[i] > 0)
            {
                Ob_Enemy.isHd.BcisHd.AddCond(i);
            }
        }

        for (int i = 0; i < Param.ElementNum; i++)
        {
            if (Data.D_Play.ElementAttack[i] > 0)
            {
                PlayerAnimation.BcisHd.AddEl(i);
            }
            if (EN.ElementAttack[i] > 0)
            {
                Ob_Enemy.isHd.BcisHd.AddEl(i);
            }
        }

    }

    /// <summary>
    /// No 0 fills PlayerAnimation.BcisHd and ignores the passed bar; No 1 fills the passed bar from
    /// the static EN.
    /// </summary>
    public static void DisplayElementInit(int No,BattleIconBar BcisHd)
    {//諸々起動時
        for (int i = 0; i < Param.ElementNum; i++)
        {
            if (No==0 && Data.D_Play.ElementAttack[i] > 0)
            {
                PlayerAnimation.BcisHd.AddEl(i);
            }
            if (No == 1 && EN.ElementAttack[i] > 0)
            {
                BcisHd.AddEl(i);
            }
        }

    }

}
