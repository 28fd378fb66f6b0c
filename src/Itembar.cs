/*
 * Handles one row of an item list. Start fills in the item's name, its icon and a star sprite for
 * its bookmark state, or shows only the selection icon when itemNo is negative. Clicking the row
 * copies its numbers into static fields shared by every row and asks T_Equip.insHd to update for
 * that item. Clicking the star toggles the bookmark in Data.D_Play.HaveBookM.
 */
using UnityEngine;
using UnityEngine.UI;

public class Itembar : MonoBehaviour {

	public int itemNo = -1;
	public int listindex = -1;
	public Text itemname;
	public static int SelectItemNo = -1;
	public static int SelectListindex = -1;
	public int book;
	public static int Bookm;

	public Image SelectIcon;

	public ItemIcon img;

	// Use this for initialization
	void Start () {
		if(itemNo >= 0){
			itemname.text = Data.D_Item.Itemlist[itemNo].Itemname ();
			transform.GetChild (2).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/icon/star"+Data.D_Play.HaveBookM[listindex]);
			SelectIcon.gameObject.SetActive (false);
			img.setItem (itemNo);
			img.gameObject.SetActive (true);
		}else{
			SelectIcon.gameObject.SetActive (true);
			img.gameObject.SetActive (false);
		}
	}

	public void onclick(){
		SelectItemNo = itemNo;
		SelectListindex = listindex;	
		T_Equip.insHd.UpdateParam (SelectItemNo);
		Bookm = book;
	}

	public void onclickBkm(){
		if (listindex >= 0) {
			// Adding 1 modulo 2 flips 0 to 1 and 1 to 0, and the star sprite name is built from
			// the new value, for example "star1".
			Data.D_Play.HaveBookM [listindex] = (Data.D_Play.HaveBookM [listindex] + 1) % 2 ; 
			transform.GetChild (2).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/icon/star"+Data.D_Play.HaveBookM[listindex]);
			book = Data.D_Play.HaveBookM [listindex];
		}
	}

}
