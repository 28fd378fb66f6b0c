/*
 * Shows an item library as a list of bars, one per item index, plus a detail panel for the
 * selected item. An item's name appears only once Data.system.LibraryItemChk marks it. A bar click
 * stores its index in the static LibItemBar.SelectNo and calls OnclickButton through isHd, which
 * rebuilds the icon rows and stat texts. Each refill destroys the clones beside a template object
 * and clones it again, so every template must stay under its parent.
 */
using UnityEngine.UI;
using UnityEngine;

public class LibItemMgr : MonoBehaviour {

	public static LibItemMgr isHd;

	public GameObject bar;
	public ItemIcon img;
	public Text name;

	public GameObject SkIcon;
	public GameObject ElIcon;
	public GameObject ElRIcon;

	public Text HP;
	public Text AT;
	public Text DE;
	public Text IT;
	public Text SP;
	public Text LK;

	public Image item;

	void Start () {
		CreateList ();
		isHd = GetComponent<LibItemMgr>();
	}
	
	public void ToggleOn(bool tog)
	{
		CreateList ();
		LibItemBar.SelectNo=-1;
		OnclickButton ();
	}
	public void CreateList()
	{
		LibItemBar.SelectNo = -1;
		// Keeps the template and removes earlier bars; Destroy is deferred to the end of the
		// frame, so enumerating the parent while destroying is not disturbed.
		foreach(Transform n in bar.transform.parent){
			if(n.gameObject!=bar)
			Destroy(n.gameObject);
		}
		for(int i=0;i<Item.InstanceNo;i++){
			AddItemList (i);
		}
	}

	public void AddItemList(int i){
		GameObject copy = Instantiate (bar, bar.transform.parent);
		copy.SetActive (true);
		// Locked entries get itemNo -1, so clicking one sets SelectNo to -1 and OnclickButton
		// clears the panel instead.
		if(Data.system.LibraryItemChk[i]>0){
			copy.GetComponent<LibItemBar> ().itemNo = i;
			copy.transform.GetChild (0).GetComponent<Text> ().text = Data.D_Item.Itemlist [i].Itemname();
		}else{
			copy.GetComponent<LibItemBar> ().itemNo = -1;
		}
	}

	public void OnclickButton()
	{
		if (LibItemBar.SelectNo != -1) {
			int selectitem = LibItemBar.SelectNo;
			DeleteCopyObject (SkIcon);
			// Skill and element icons appear only for entries above zero.
			for (int i = 0; i < Param.SkillNum; i++) {
				if (Data.D_Item.Itemlist [selectitem].SkillAttack [i] > 0) {
					CopyObjectatSameParent ("Sprites/battleicon/skill" + i, SkIcon);
				}
			}
			DeleteCopyObject (ElIcon);
			for (int i = 0; i < Param.ElementNum; i++) {
				if (Data.D_Item.Itemlist [selectitem].ElementAttack [i] > 0) {
					CopyObjectatSameParent ("Sprites/battleicon/element" + i, ElIcon);
				}
			}
			DeleteCopyObject (ElRIcon);
			// Every element gets a resist entry, with its value written into the clone's own Text,
			// so 0 or -3 is shown too.
			for (int i = 0; i < Param.ElementNum; i++) {
				GameObject copy = CopyObjectatSameParentER ("Sprites/battleicon/element" + i, ElRIcon);
				copy.GetComponent<Text> ().text = "" + Data.D_Item.Itemlist [selectitem].ElementResist [i];
			}
			// The int cast drops the fraction: a stat of 12.7 shows as 12.
			HP.text = "HP  : " + (int)Data.D_Item.Itemlist[selectitem].maxHP;
			AT.text = "攻撃: " + (int)Data.D_Item.Itemlist[selectitem].AT;
			DE.text =  "防御: " + (int)Data.D_Item.Itemlist[selectitem].DE;
			LK.text =  "幸運: " + (int)Data.D_Item.Itemlist[selectitem].LK;
			SP.text =  "敏捷: " + (int)Data.D_Item.Itemlist[selectitem].SP;
			IT.text =  "精神: " + (int)Data.D_Item.Itemlist[selectitem].IT;
			name.text = Data.D_Item.Itemlist[selectitem].Itemname();
			img.setItem (selectitem);
		} else {
			name.text = "";
			DeleteCopyObject (SkIcon);
			DeleteCopyObject (ElIcon);
			DeleteCopyObject (ElRIcon);
			HP.text = "HP  : ";
			AT.text = "攻撃: ";
			DE.text =  "防御: ";
			LK.text =  "幸運: ";
			SP.text =  "敏捷: ";
			IT.text =  "精神: ";
			name.text = "";
			img.removeItem ();
		}
	}
	public void DeleteCopyObject(GameObject CopyObject)
	{
		foreach(Transform n in CopyObject.transform.parent){
			if(n.gameObject!=CopyObject)
				Destroy(n.gameObject);
		}
	}
	/// <summary>
	/// Instantiate without a parent and SetParent keep the world transform, so localScale is reset
	/// to 1 afterwards; an empty spritepath keeps the template's sprite.
	/// </summary>
	public GameObject CopyObjectatSameParent(string spritepath, GameObject CopyObject)
	{
		GameObject copy = Instantiate (CopyObject);
		if (spritepath != "") {
			copy.GetComponent<Image> ().sprite = Resources.Load<Sprite>(spritepath);
		}
		copy.GetComponent <RectTransform>().SetParent (CopyObject.GetComponent <RectTransform> ().parent);
		copy.GetComponent <RectTransform>().localScale = new Vector3 (1, 1, 1);
		copy.SetActive (true);
		return copy;
	}
	/// <summary>
	/// Puts the sprite on the first child, leaving the root's Text free for the resist number.
	/// </summary>
	public GameObject CopyObjectatSameParentER(string spritepath, GameObject CopyObject)
	{
		GameObject copy = Instantiate (CopyObject);
		if (spritepath != "") {
			copy.GetComponent <RectTransform> ().GetChild(0).GetComponent<Image> ().sprite = Resources.Load<Sprite>(spritepath);
		}
		copy.GetComponent <RectTransform>().SetParent (CopyObject.GetComponent <RectTransform> ().parent);
		copy.GetComponent <RectTransform>().localScale = new Vector3 (1, 1, 1);
		copy.SetActive (true);
		return copy;
	}
}
