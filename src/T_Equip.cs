/*
 * Runs the equipment screen: slot names and totals from PL, a per-slot list of held items, a stat
 * preview, and swaps between worn slots and inventory. The Itembar statics SelectItemNo and
 * SelectListindex carry the chosen item to UpdateParam and onclickOK. onclickOK and allFree write
 * Data.D_Play.Equip, EquipBookM, HaveList and HaveBookM, then call SkillElChange, onclickCansel
 * and CreateEquip in that order to recompute sums and redraw. ToggleOn also advances tutorial
 * progress.
 */
using UnityEngine.UI;
using UnityEngine;

public class T_Equip : MonoBehaviour
{
    /// <summary>
    /// Shows tutorial 1 at most once while TutrialCheck is 30, because doubling an odd Tutchk makes
    /// it even. With Tutchk 15 the tutorial opens, Tutchk becomes 30 and TutrialCheck moves to 31
    /// in the same call; with Tutchk 1 it becomes 2 and TutrialCheck stays.
    /// </summary>
    public void ToggleOn(){
		if(Tab.isOn){
            if(Data.system.TutrialCheck == 30){
                if(Data.Tutchk % 2 != 0){
                    Tutrial.Create(0,1);
                    Data.Tutchk *= 2;
                }
            }
            if(Data.Tutchk % 30 == 0){
                if(Data.system.TutrialCheck < 31){
                    Data.system.TutrialCheck = 31;
                }
            }
        }
	}
	public Toggle Tab;
	public Text T_HP;
	public Text T_AT;
	public Text T_DE;
	public Text T_IT;
	public Text T_SP;
	public Text T_LK;
	public Image SelectIcon;
	public Image NextIcon;

	public Text[] T_Equiplist = new Text[10];
	public Text NowItem;
	public Text NextItem;
	public ItemIcon Nowimage;
	public ItemIcon Nextimage;

	/// <summary>
	/// Slot being changed, set by ChangeEquipViewOn; its value is also cast to It.type to filter
	/// the list.
	/// </summary>
	public int NowSelectNo=0;
	public GameObject EquipChangeList;
	public GameObject EquipList;
	public GameObject ExplaneView;
	public GameObject ItemBar;

	public GameObject ParamCanvas;

	public Text UP_itemname;
	public Text UP_itemqex;
	public Text UP_itemex;

	public static T_Equip insHd;
	
	//更新用
	public user PL = new user();

	void Start () {
		insHd = GetComponent<T_Equip> ();
		CreateEquip ();
	}

	public void CreateEquip(){

		// Turning these off and on makes Unity call OnDisable and OnEnable on their components
		// again.
		EquipList.SetActive (false);
		EquipList.SetActive (true);
		ParamCanvas.SetActive (false);
		ParamCanvas.SetActive (true);

		//装備一覧作成
		for (int i = 0; i < 7; i++) {
			// -1 marks an empty slot; any other value indexes Data.D_Item.Itemlist.
			if (Data.D_Play.Equip [i] == -1) {
				T_Equiplist [i].text = "なし";
			} 
			else {
				T_Equiplist [i].text = Data.D_Item.Itemlist [Data.D_Play.Equip [i]].Itemname();
			}
		}

		// calc has to run before the Eq totals below are read.
		PL.calc ();

		T_HP.text = "HP  :" + PL.EqHP ;
		T_AT.text = "攻撃:" + PL.EqAT ;
		T_DE.text = "防御:" + PL.EqDE ;
		T_IT.text = "精神:" + PL.EqIT ;
		T_SP.text = "敏捷:" + PL.EqSP ;
		T_LK.text = "幸運:" + PL.EqLK ;

		if (Data.D_Play.Equip [NowSelectNo] != -1) {
			NowItem.text = Data.D_Item.Itemlist [Data.D_Play.Equip [NowSelectNo]].Itemname();
			Nowimage.setItem (Data.D_Play.Equip [NowSelectNo]);
		} else {
			NowItem.text = "なし";
			Nowimage.removeItem ();
		}
		NextItem.text = "なし";

		// Clears the preview text that UpdateParam leaves beside each stat.
		T_AT.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "";
		T_DE.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "";
		T_HP.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "";
		T_IT.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "";
		T_SP.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "";
		T_LK.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "";

		//Itembar初期化
		Itembar.SelectListindex = -1;
		// With both reset, an onclickOK before any bar click takes the unequip path.
		Itembar.SelectItemNo = -1;
	}

	public void ChangeEquipViewOn(int ButtonNo){

		NowSelectNo = ButtonNo;
		EquipList.SetActive (false);
		EquipChangeList.SetActive (true);
		ExplaneView.SetActive (true);
		if (Data.D_Play.Equip [ButtonNo] != -1) {
			NowItem.text = Data.D_Item.Itemlist [Data.D_Play.Equip [ButtonNo]].Itemname();
			Nowimage.setItem (Data.D_Play.Equip [ButtonNo]);
		} else {
			NowItem.text = "なし";
			Nowimage.removeItem ();
		}

		//所持品数を数える
		int NOWsum=0;
		//アイテムリスト作成
		for (int i = 0; i < Player.HaveMax; i++) {
			if (Data.D_Play.HaveList [i] != -1) {
				// The slot index doubles as the item type: only held items whose itype equals
				// (It.type)NowSelectNo get a bar.
				if (Data.D_Item.Itemlist [Data.D_Play.HaveList [i]].itype == (It.type)NowSelectNo) {
					GameObject bar =
						Instantiate (ItemBar);
					bar.GetComponent <RectTransform>().SetParent (ItemBar.GetComponent <RectTransform> ().parent);
					bar.SetActive (true);
					bar.GetComponent <RectTransform>().localScale = new Vector3 (0.95f, 1, 1);
					bar.GetComponent<Itembar> ().itemNo = Data.D_Play.HaveList [i];
					bar.GetComponent<Itembar> ().listindex = i;
					bar.GetComponent<Itembar> ().book = Data.D_Play.HaveBookM[i];
					NOWsum++;
				}

				Itembar.SelectItemNo = -1;
				Itembar.SelectListindex = -1;
                Itembar.Bookm = 0;
				// Every held item, of any type, is marked here, which lets LibItemMgr show its
				// name.
				Data.system.LibraryItemChk[Data.D_Play.HaveList[i]] = 1;
			}

		}	

		// Content height is 13 per bar minus 42: ten bars give 88, three give -3.
		ItemBar.GetComponent <RectTransform>().parent.GetComponent<RectTransform> ().sizeDelta = 
			(new Vector3 (1,(NOWsum * 13) -42,1));
	}
	/// <summary>
	/// selectNo is an item index, or negative for no candidate; a TOOL returns after the text,
	/// leaving the stat preview as it was.
	/// </summary>
	public void UpdateParam(int selectNo){

		//文字で説明
		if (selectNo >= 0) {
			NextItem.text = Data.D_Item.Itemlist [selectNo].Itemname();
			UP_itemname.text = Data.D_Item.Itemlist [selectNo].Itemname();
			UP_itemqex.text = Data.D_Item.Itemlist [selectNo].explane;
			UP_itemex.text = "";
			if (Data.D_Item.Itemlist [selectNo].itype == It.type.TOOL) {
				return;
			}
			// Only the sign is shown: resist values 3, 0, -2 for elements 0 to 2 list element 0
			// with + and element 2 with -, skipping element 1.
			for (int i = 0; i < Param.ElementNum; i++) {
				if (Data.D_Item.Itemlist[selectNo].ElementResist[i] != 0) {
					UP_itemex.text += ElementName(i) + "耐性";
					if(Data.D_Item.Itemlist[selectNo].ElementResist[i]>0){
						UP_itemex.text += "+  ";
					}
					else{
						UP_itemex.text += "-  ";
					}
				}
			}
			UP_itemex.text += "\n";
			for (int i = 0; i < Param.ElementNum; i++) {
				if (Data.D_Item.Itemlist[selectNo].ElementAttack[i] != 0) {
					UP_itemex.text += ElementName(i) + "属性";
					if(Data.D_Item.Itemlist[selectNo].ElementAttack[i]>0){
						UP_itemex.text += "+  ";
					}
					else{
						UP_itemex.text += "-  ";
					}
				}
			}
			UP_itemex.text += "\n";
			for (int i = 0; i < Param.SkillNum; i++) {
				if (Data.D_Item.Itemlist [selectNo].SkillAttack[i] != 0) {
					UP_itemex.text += SkillName (i) + "  ";
				}
			}
		} else {
			UP_itemname.text = "";
			UP_itemqex.text = "";
			UP_itemex.text = "";
			NextItem.text = "なし";
		}

		// The worn item's stats are subtracted and the candidate's added: worn AT 10 and candidate
		// AT 14 give AT 4, shown as (PL.EqAT + 4)(4) in cyan; passing the worn item itself gives 0
		// everywhere, shown gray.
		int HP=0;
		int AT=0;
		int DE=0;
		int IT=0;
		int SP=0;
		int LK=0;

		if (Data.D_Play.Equip [NowSelectNo] != -1) {
			//装備していたものを外すとき
			AT -= (int)Data.D_Item.Itemlist [Data.D_Play.Equip [NowSelectNo]].AT;
			DE -= (int)Data.D_Item.Itemlist [Data.D_Play.Equip [NowSelectNo]].DE;
			IT -= (int)Data.D_Item.Itemlist [Data.D_Play.Equip [NowSelectNo]].IT;
			SP -= (int)Data.D_Item.Itemlist [Data.D_Play.Equip [NowSelectNo]].SP;
			LK -= (int)Data.D_Item.Itemlist [Data.D_Play.Equip [NowSelectNo]].LK;
			Nextimage.removeItem ();
		}
		if (selectNo != -1) {
			//次に装備するもの
			AT += (int)Data.D_Item.Itemlist [selectNo].AT;
			DE += (int)Data.D_Item.Itemlist [selectNo].DE;
			IT += (int)Data.D_Item.Itemlist [selectNo].IT;
			SP += (int)Data.D_Item.Itemlist [selectNo].SP;
			LK += (int)Data.D_Item.Itemlist [selectNo].LK;
			Nextimage.setItem (selectNo);
		}
		PL.calc ();

		T_AT.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().color =  plcolor(AT);
		T_DE.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().color = plcolor(DE);
		T_IT.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().color =  plcolor(IT);
		T_SP.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().color =  plcolor(SP);
		T_LK.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().color = plcolor(LK);

		// HP gets no delta and no colour change.
		T_HP.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "" + PL.EqHP ;
		T_AT.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "" + (PL.EqAT + AT) + "(" + AT + ")";
		T_DE.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "" +( PL.EqDE +DE) + "(" + DE + ")";
		T_IT.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "" + (PL.EqIT + IT) + "(" + IT + ")";
		T_SP.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "" + (PL.EqSP + SP) + "(" + SP + ")";
		T_LK.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text>().text = "" + (PL.EqLK + LK) + "(" + LK + ")";
	}
	/// <summary>
	/// Cyan for a gain, red for a loss, light gray for no change.
	/// </summary>
	public Color plcolor(int i){

		if(i>0)
		{
			return new Color (0f, 1f, 1f);
		}
		else if (i<0)
		{
			return new Color (1f, 0f, 0f);
		}
		else if (i==0)
		{
			return new Color (0.9f, 0.9f, 0.9f);
		}
		return new Color (0.9f, 0.9f, 0.9f);
	}

	public void onclickCansel(){
		//リストを削除
		for (int i = 1; i <ItemBar.GetComponent <RectTransform>().parent.childCount; i++) {
			Destroy (ItemBar.GetComponent <RectTransform>().parent.GetChild (i).gameObject);
		}
		EquipList.SetActive (true);
		EquipChangeList.SetActive (false);
		ExplaneView.SetActive (false);
		//ここでもとに戻す
		UpdateParam (Data.D_Play.Equip [NowSelectNo]);
		Nextimage.removeItem ();
		NextItem.text = "なし";
	}

	public void onclickOK()
	{
		// No chosen inventory item means taking the worn one off, which needs a free HaveList
		// slot; if SearchVacant returns -1 an alert shows and nothing changes.
		if (Itembar.SelectListindex == -1) {
			int vacant = BuyMgr.SearchVacant ();
			if (vacant == -1) {
				AlertView.Create(1, "リュックがいっぱいです", "装備を外せません");
				return;
			}
		}
		// Read before Equip is overwritten so the old item and its book value can move into the
		// inventory slot.
		int worn = Data.D_Play.Equip [NowSelectNo];
		int wornBook = Data.D_Play.EquipBookM [NowSelectNo];
		if (Itembar.SelectListindex == -1) {
			for (int i = 0; i < Player.HaveMax; i++) {
				if (Data.D_Play.HaveList [i] == -1) {
					Itembar.SelectListindex = i;
					break;
				} else if (i == Player.HaveMax - 1) {
					return;
				}
			}
		}
		// Equipping item 12 from inventory slot 3 while wearing item 7 leaves Equip at 12 and
		// HaveList[3] at 7, with book values exchanged the same way.
		Data.D_Play.Equip [NowSelectNo] = Itembar.SelectItemNo;
		if (Itembar.SelectListindex != -1) {
			Data.D_Play.EquipBookM [NowSelectNo] = Data.D_Play.HaveBookM [Itembar.SelectListindex];
		}

		if (Itembar.SelectListindex == -1) {
			Data.D_Play.EquipBookM [NowSelectNo] = 0;
		}
		Data.D_Play.HaveList [Itembar.SelectListindex] = worn;
		Data.D_Play.HaveBookM [Itembar.SelectListindex] = wornBook;

        // Aggregates must follow the new Equip before the views and MainMgr icons are rebuilt.
        SkillElChange();

        onclickCansel ();
		MainMgr.isHd.changeHealIcon ();
		MainMgr.isHd.changeBattleIcon ();
		CreateEquip ();
	}
	public void allFree()
	{
		for (int i = 0; i < 6; i++) {//最後はブック
			if (Data.D_Play.Equip [i] != -1) {
				// Each worn item goes to the first empty inventory slot; if none is left it stays
				// equipped and the loop moves on.
				int index = -1;
				for (int j = 0; j < Player.HaveMax; j++) {
					if (Data.D_Play.HaveList [j] == -1) {
						index = j;
						break;
					}
				}
				if (index != -1) {
					int worn = Data.D_Play.Equip [i];
					Data.D_Play.Equip [i] = -1;
					Data.D_Play.HaveList [index] = worn;
					Data.D_Play.HaveBookM [index]= Data.D_Play.EquipBookM [i];
					Data.D_Play.EquipBookM [i] = 0;
				}
			}
		}
        SkillElChange();
        onclickCansel ();
		MainMgr.isHd.changeHealIcon ();
		MainMgr.isHd.changeBattleIcon ();
		CreateEquip ();
	}
    /// <summary>
    /// Rebuilds the player's element attack, skill and element resist arrays from zero as sums over
    /// slots 0 to 5; worn items with ElementAttack[0] of 2 and -1 give 1.
    /// </summary>
    public void SkillElChange(){
		for (int i = 0; i < Param.ElementNum; i++) {
			Data.D_Play.ElementAttack[i] = 0;
			for (int j = 0; j < 6; j++) {//最後はブック
				if (Data.D_Play.Equip [j] > 0) {
					Data.D_Play.ElementAttack [i] += Data.D_Item.Itemlist [Data.D_Play.Equip [j]].ElementAttack[i];
				}
			}
		}
		for (int i = 0; i < Param.SkillNum; i++) {
			Data.D_Play.SkillAttack[i] = 0;
			for (int j = 0; j < 6; j++) {//最後はブック
				if (Data.D_Play.Equip [j] > 0) {
					Data.D_Play.SkillAttack [i] += Data.D_Item.Itemlist [Data.D_Play.Equip [j]].SkillAttack[i];
				}
			}
		}
        for (int i = 0; i < Param.ElementNum; i++) {
			Data.D_Play.ElementResist[i] = 0;
			for (int j = 0; j < 6; j++) {//最後はブック
				if (Data.D_Play.Equip [j] > 0) {
					Data.D_Play.ElementResist [i] += Data.D_Item.Itemlist [Data.D_Play.Equip [j]].ElementResist[i];
				}
			}
		}
    }
	/// <summary>
	/// Element indices 0 to 5 map to labels; any other index gives an empty string.
	/// </summary>
	public static string ElementName(int i){
		string tmp = "";
		switch(i){
		case 0:
			tmp = "火";
			break;
		case 1:
			tmp = "水";
			break;
		case 2:
			tmp = "土";
			break;
		case 3:
			tmp = "風";
			break;
		case 4:
			tmp = "雷";
			break;
		case 5:
			tmp = "氷";
			break;
		}
		return tmp;
	}
    /// <summary>
    /// Skill indices 0 to 9 map to labels; others give an empty string.
    /// </summary>
    public string SkillName(int i){
		string tmp = "";
		switch(i){
		case 0:
			tmp = "吸収";
			break;
		case 1:
			tmp = "貫通";
			break;
		case 2:
			tmp = "麻痺";
			break;
		case 3:
			tmp = "回復";
			break;
		case 4:
			tmp = "毒";
			break;
		case 5:
			tmp = "暗闇";
			break;
		case 6:
			tmp = "連続";
			break;
		case 7:
			tmp = "魔力";
			break;
		case 8:
			tmp = "反射";
			break;
		case 9:
			tmp = "先制";
			break;
		}
		return tmp;
	}
}
