/*
 * Drives the status screen: it shows the player's computed stats, skill and element icons and
 * element resistances, and lets allocated status points be raised or lowered. PL is this screen's
 * own user instance, and its calc is rerun before each display so SumusedStatusPoint and the stat
 * fields reflect the latest allocation. Point buttons come in pairs that share one stat. The step
 * size comes from bonus, which the bonus toggles set through togglechange and which is reset to 1
 * when the tab opens. Icons are made by cloning template objects after the earlier clones are
 * destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Status : MonoBehaviour {
	//****************オブジェクト****************
	public Toggle Tab;//Tabボタン

    public Text Name, HP, AT, DE, IT, SP, LK, Ex, Lv, StatusPoint; //表示欄
	public GameObject SkIcon, ElIcon, ElRIcon;//表示欄
	public Toggle[] bonustoggle;
	//****************オブジェクト****************

	public user PL = new user ();
	public int bonus = 1;

	/// <summary>
	/// All work happens only while the tab is on.
	/// </summary>
	public void ToggleOn () {
	
		if (Tab.isOn) {
			bonus = 1; //変数初期化 初期値１

			if (Data.system.TutrialCheck == 30) {
				// Data.Tutchk works as a product of markers: the tutorial is shown only while 5 is
				// not yet a factor, and 5 is then multiplied in so it is not shown again.
				if (Data.Tutchk % 5 != 0) {
					Tutrial.Create (0, 3);
					Data.Tutchk *= 5;
				}
			}

			// Once Tutchk is divisible by 30, progress is raised to at least 31; for example, 6
			// becomes 30 above and passes this test.
			if (Data.Tutchk % 30 == 0) 
				if (Data.system.TutrialCheck < 31) {
					Data.system.TutrialCheck = 31;
				}

			if(Tab.isOn){
				changeLeftStatus();
				Ex.text  = Data.D_Play.exp+ "/"+MainMgr.calExp();
				Lv.text = "LV " + Data.D_Play.lv;

				DeleteCopyObject (SkIcon);
				// Skill and element icons appear only for entries above 0, while a resistance icon
				// with its number is made for every element.
				for (int i = 0; i < Param.SkillNum; i++) {
					if (Data.D_Play.SkillAttack [i] > 0) {
						CopyObjectatSameParent("Sprites/battleicon/skill"+i,SkIcon);
					}
				}
				DeleteCopyObject (ElIcon);
				for (int i = 0; i < Param.ElementNum; i++) {
					if (Data.D_Play.ElementAttack [i] > 0) {
						CopyObjectatSameParent("Sprites/battleicon/element"+i,ElIcon);
					}
				}
				DeleteCopyObject (ElRIcon);
				for (int i = 0; i < Param.ElementNum; i++) {
					GameObject copy = CopyObjectatSameParentER("Sprites/battleicon/element"+i,ElRIcon);
					copy.GetComponent<Text>().text = string.Empty + Data.D_Play.ElementResist[i];
				}
			}
		}
	}
	/// <summary>
	/// Removes every sibling of the template under the shared parent but keeps the template;
	/// Destroy takes effect at the end of the frame, so the loop over children is not disturbed.
	/// </summary>
	public void DeleteCopyObject(GameObject CopyObject){
		foreach (Transform child in CopyObject.transform.parent) {
			if (child.gameObject != CopyObject) {
				Destroy (child.gameObject);
			}
		}
	}

	/// <summary>
	/// Clones the template under the same parent, optionally with a new sprite; an empty path keeps
	/// the template's sprite. Scale is reset to 1 because SetParent keeps the world transform by
	/// default.
	/// </summary>
	public GameObject CopyObjectatSameParent(string spritepath, GameObject CopyObject){
		GameObject copy = Instantiate (CopyObject);
		if (spritepath != string.Empty) {
			copy.GetComponent<Image> ().sprite = Resources.Load<Sprite> (spritepath);
		}
		copy.GetComponent<RectTransform> ().SetParent (CopyObject.GetComponent<RectTransform> ().parent);
		copy.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		copy.SetActive (true);
		return copy;
	}
	/// <summary>
	/// Works like CopyObjectatSameParent, but the sprite goes on the first child's Image, leaving
	/// the copy's own Text free for a value.
	/// </summary>
	public GameObject CopyObjectatSameParentER(string spritepath, GameObject CopyObject){
		GameObject copy = Instantiate (CopyObject);
		if (spritepath != string.Empty) {
			copy.GetComponent<RectTransform> ().GetChild (0).GetComponent<Image>().sprite = Resources.Load<Sprite> (spritepath);
		}
		copy.GetComponent<RectTransform> ().SetParent (CopyObject.GetComponent<RectTransform> ().parent);
		copy.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		copy.SetActive (true);
		return copy;
	}

	/// <summary>
	/// Sets the step size that OnclickChangeStatus uses.
	/// </summary>
	public void togglechange(int a){
		bonus = a;
	}

	//------------------------------強化ボタン----------------------------------
	public void OnclickChangeStatus(int ButtonNo){

		// An even ButtonNo raises stat id = ButtonNo/2 and an odd one lowers it: ButtonNo 5 lowers
		// DE (id 2).
		int id = ButtonNo / 2;//ステータススライダーのID
		int sign = 1; //符号
		if (ButtonNo % 2 == 1) {
			sign = -1;
		}

		int realbonus = sign * bonus;//符号付きボーナス
			
		// A raise is capped at the unspent points: with 20 points, 18 used and bonus 5, only 2 are
		// added. SumusedStatusPoint comes from the last PL.calc, which changeLeftStatus runs.
		if (realbonus > 0 && Data.D_Play.StatusPoint < PL.SumusedStatusPoint + realbonus) {
			realbonus = Data.D_Play.StatusPoint - PL.SumusedStatusPoint;
		}




		if (sign == 1) {
			switch (id) {
			case 0: Data.D_Play.StHP += realbonus;
				break;
			case 1: Data.D_Play.StAT += realbonus;	
				break;
			case 2: Data.D_Play.StDE += realbonus;
				break;
			case 3: Data.D_Play.StINT += realbonus;
				break;
			case 4: Data.D_Play.StSPD += realbonus;
				break;
			case 5: Data.D_Play.StLUK += realbonus;
				break;
			}
			PL.calc ();
		}

		// Lowering stops at 0: StAT 3 with bonus 10 becomes 0, and the second test then fails, so
		// nothing more is subtracted.
		if (sign == -1) {
			switch (id) {
			case 0: 
				if (Data.D_Play.StHP + realbonus<0) 
					Data.D_Play.StHP = 0;
				if (Data.D_Play.StHP + realbonus>= 0) 
					Data.D_Play.StHP += realbonus;
				break;
			case 1: 
				if (Data.D_Play.StAT + realbonus<0) 
					Data.D_Play.StAT = 0;
				if (Data.D_Play.StAT + realbonus >= 0)
					Data.D_Play.StAT += realbonus;	
				break;
			case 2: 
				if (Data.D_Play.StDE + realbonus<0) 
					Data.D_Play.StDE = 0;
				if (Data.D_Play.StDE + realbonus >= 0) 
					Data.D_Play.StDE += realbonus;
				break;
			case 3:
				if (Data.D_Play.StINT + realbonus<0) 
					Data.D_Play.StINT = 0;
				if (Data.D_Play.StINT + realbonus >= 0) 
					Data.D_Play.StINT += realbonus;
				break;
			case 4: 
				if (Data.D_Play.StSPD + realbonus<0) 
					Data.D_Play.StSPD = 0;
				if (Data.D_Play.StSPD + realbonus >= 0) 
					Data.D_Play.StSPD += realbonus;
				break;
			case 5: 
				if (Data.D_Play.StLUK + realbonus<0) 
					Data.D_Play.StLUK = 0;
				if (Data.D_Play.StLUK + realbonus >= 0) 
					Data.D_Play.StLUK += realbonus;
				break;
			}
			PL.calc ();
		}
		changeLeftStatus ();
	}

	//------------------------------強化ボタン----------------------------------

	public void changeLeftStatus(){
		// Recalculates first so the figures and the unspent count match the current allocation.
		PL.calc ();
		Name.text = string.Empty + Data.D_Play.name;
		HP.text = "HP:" + (int)PL.HP;
		AT.text = "攻撃:" + (int)PL.AT;
		DE.text = "防御:" + (int)PL.DE;
		IT.text = "精神:" + (int)PL.IT;
		SP.text = "敏捷:" + (int)PL.SP;
		LK.text = "幸運:" + (int)PL.LK;
		// Shown as unspent/total.
		StatusPoint.text = string.Concat (Data.D_Play.StatusPoint-PL.SumusedStatusPoint, "/", Data.D_Play.StatusPoint);
	
		// The first child of each stat label shows the raw points allocated to that stat.
		HP.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text> ().text = " " + Data.D_Play.StHP + "P";
		AT.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text> ().text = " " + Data.D_Play.StAT + "P";
		DE.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text> ().text = " " + Data.D_Play.StDE + "P";
		IT.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text> ().text = " " + Data.D_Play.StINT + "P";
		SP.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text> ().text = " " + Data.D_Play.StSPD + "P";
		LK.GetComponent<RectTransform> ().GetChild (0).GetComponent<Text> ().text = " " + Data.D_Play.StLUK + "P";



	}
}
