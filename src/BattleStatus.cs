/*
 * Builds battle stats in the inherited HP, AT, DE, IT, SP and LK fields: for the player from saved
 * base values, allocated points and equipped items, or for an enemy from a table entry scaled by a
 * factor. calc also writes into shared Data.D_Play: maxHP, the element and skill attack totals,
 * and the summed allocated points kept in SumusedStatusPoint. It is rerun after every point change
 * so the player's figures and those shared arrays stay current. IFade declares a read/write float
 * Range.
 */
using UnityEngine;

public class user : Param {
	public int EqHP, EqAT, EqDE, EqIT, EqSP, EqLK ;//装備ステータスの取得
	public int SumusedStatusPoint;

	/// <summary>
	/// Order matters: base values are set, allocated points are added, then each stat is multiplied
	/// by its equipment factor, so items scale points as well as the base. Example: StHP 10 gives
	/// 30 + 10*(5+2) = 100 HP, and EqHP 5 turns that into 100*1.5 = 150.
	/// </summary>
	public void calc(){
		EqHP = 0;	EqAT = 0;	EqDE=0;		EqIT=0;		EqSP=0;		EqLK=0;
		//安全のために（不自然な）初期化

		HP = 30.0;//もともとの最大HP
		AT = Data.D_Play.AT;
		DE = Data.D_Play.DE;
		IT = Data.D_Play.IT;
		SP = Data.D_Play.SP;
		LK = Data.D_Play.LK;

		//----------------アイテムステータスの取得-----------------
		for(int i = 0; i<6; i++){
			// An Equip entry of -1 marks an empty slot; any other value indexes Itemlist, and each
			// item stat is truncated to int before it is summed.
			if(Data.D_Play.Equip[i]!=-1){
				EqHP += (int)Data.D_Item.Itemlist [Data.D_Play.Equip [i]].HP;
				EqAT += (int)Data.D_Item.Itemlist [Data.D_Play.Equip [i]].AT;
				EqDE += (int)Data.D_Item.Itemlist [Data.D_Play.Equip [i]].DE;
				EqIT += (int)Data.D_Item.Itemlist [Data.D_Play.Equip [i]].IT;
				EqSP += (int)Data.D_Item.Itemlist [Data.D_Play.Equip [i]].SP;
				EqLK += (int)Data.D_Item.Itemlist [Data.D_Play.Equip [i]].LK;
			}
		}
		//----------------アイテムステータスの取得-----------------



		//----------------振り分けステータスの取得-----------------
		Data.D_Play.maxHP = (int)(Data.D_Play.StHP * (5f + Data.D_Play.StHP/5f)) + 30;
		// Data.D_Play.maxHP, set just above, holds 30 plus this bonus but not the equipment
		// multiplier applied below.
		HP += Data.D_Play.StHP * (5f + Data.D_Play.StHP/5f);
		AT += Data.D_Play.StAT;
		DE += Data.D_Play.StDE;
		IT += Data.D_Play.StINT;
		SP += Data.D_Play.StSPD;
		LK += Data.D_Play.StLUK;
		//----------------振り分けステータスの取得-----------------

		//----------------ここで使用するステータスの書き込み-----------------

		HP *= 1.0 + EqHP/10.0;
		// Each equipment point adds 10% to the stat: EqAT 3 turns AT 20 into 20*1.3 = 26.
		AT *= 1.0 + EqAT/10.0;
		DE *= 1.0 + EqDE/10.0;
		IT *= 1.0 + EqIT/10.0;
		SP *= 1.0 + EqSP/10.0;
		LK *= 1.0 + EqLK/10.0;

		// Status compares this sum with Data.D_Play.StatusPoint to find the unspent points.
		SumusedStatusPoint = Data.D_Play.StHP + Data.D_Play.StAT + Data.D_Play.StDE + Data.D_Play.StINT + Data.D_Play.StSPD + Data.D_Play.StLUK;

		// The totals start from 0 on each call; only slots 0–4 with an item id above 0 add element
		// and skill values.
		System.Array.Clear (Data.D_Play.ElementAttack, 0, ElementNum);
		System.Array.Clear (Data.D_Play.SkillAttack, 0, SkillNum);
		for (int i = 0; i < 5; i++) {
			for (int a = 0; a < ElementNum; a++) {
				if (Data.D_Play.Equip [i] > 0) {
					Data.D_Play.ElementAttack [a] += Data.D_Item.Itemlist [Data.D_Play.Equip [i]].ElementAttack [a];
				}
			}
		}
		for (int i = 0; i < 5; i++) {
			for (int b = 0; b < SkillNum; b++) {
				if (Data.D_Play.Equip [i] > 0) {
					Data.D_Play.SkillAttack [b] += Data.D_Item.Itemlist [Data.D_Play.Equip [i]].SkillAttack [b];
				}
			}
		}

		//----------------ここで使用するステータスの書き込み-----------------
	
	}
	/// <summary>
	/// Copies enemy template No into this instance: maxHP and the six stats are multiplied by
	/// powerUP (AT 20 with powerUP 1.5 gives 30), HP starts equal to maxHP, and the element and
	/// condition arrays are copied unscaled.
	/// </summary>
	public void Encalc(int No, double powerUP){
		maxHP = Data.D_Enemy.Enlist [No].maxHP * powerUP;
		HP    = Data.D_Enemy.Enlist [No].maxHP * powerUP;
		AT = Data.D_Enemy.Enlist [No].AT * powerUP;
		DE = Data.D_Enemy.Enlist [No].DE * powerUP;
		IT = Data.D_Enemy.Enlist [No].IT * powerUP;
		SP = Data.D_Enemy.Enlist [No].SP * powerUP;
		LK = Data.D_Enemy.Enlist [No].LK * powerUP;

		for (int z = 0; z < ElementNum; z++) {
			ElementResist [z] = Data.D_Enemy.Enlist [No].ElementResist [z]; 
			ElementAttack [z] = Data.D_Enemy.Enlist [No].ElementAttack [z]; 
		}
		for (int x = 0; x < SkillNum; x++) {
			SkillAttack [x]     = Data.D_Enemy.Enlist [No].SkillAttack [x];
			ConditionResist [x] = Data.D_Enemy.Enlist [No].ConditionResist [x];
		}
	}

}
public interface IFade{
	float Range {
		set;
		get;
	}
}
