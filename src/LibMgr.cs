/*
 * Shows the monster library: a grid of killed monsters and a detail panel for the selected one.
 * CreateList rebuilds the grid from enemy kill counts, drawing unbought entries as black
 * silhouettes, and OnclickMonButton fills or clears the panel from LibBar.SelectNo. Icon rows are
 * built by cloning a hidden template into its own parent after DeleteCopyObject has removed
 * earlier clones.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibMgr : MonoBehaviour
{

	public GameObject bar;
	public static LibMgr isHd;

	public ItemIcon img;
	public Text name;
	public Text exp;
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
	public Text itemname;

	// Use this for initialization
	void Start()
	{
		// CreateList resets LibBar.SelectNo to -1, so the following call starts with an empty
		// panel.
		CreateList();
		OnclickMonButton();
		isHd = GetComponent<LibMgr>();
	}

	public void ToggleOn()
	{
		CreateList();
	}
	public void CreateList()
	{
		LibBar.SelectNo = -1;
		// まずは既存のスロットを全て抹殺
		foreach (Transform n in bar.transform.parent)
		{
			if (n.gameObject != bar)
			{
				GameObject.Destroy(n.gameObject);
			}
		}
		for (int x = 0; x < Enemy.InstanceNo; x++)
		{
			AddItemList(x);
		}
	}

	public void AddItemList(int i)
	{
		// Prefab元から生成、Image,Text,Button(object)が子要素に。
		if (Data.D_Enemy.Enlist[i].s_kill > 0)
		{
			GameObject item = Instantiate(bar, bar.transform.parent);
			item.SetActive(true);
			item.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Monster/mon" + i);
			if (Data.system.LibraryChk[i] != 1)
			{
				item.transform.GetChild(0).GetComponent<Image>().color = new Color(0, 0, 0);
			}
			item.GetComponent<LibBar>().itemNo = i;
			// Unbought entries store -1, the same value OnclickMonButton treats as nothing
			// selected.
			if (Data.system.LibraryChk[i] != 1)
			{
				item.GetComponent<LibBar>().itemNo = -1;
			}
		}

	}
	public void OnclickMonButton()
	{
		if (LibBar.SelectNo != -1)
		{
			int selectmon = LibBar.SelectNo;
			DeleteCopyObject(SkIcon);
			for (int n = 0; n < Param.SkillNum; n++)
			{
				// One icon per skill or element the monster uses, where the loop index selects the
				// sprite file.
				if (Data.D_Enemy.Enlist[selectmon].SkillAttack[n] > 0)
				{
					CopyObjectatSameParent("Sprites/battleicon/skill" + n, SkIcon);
				}
			}
			DeleteCopyObject(ElIcon);
			for (int n = 0; n < Param.ElementNum; n++)
			{
				if (Data.D_Enemy.Enlist[selectmon].ElementAttack[n] > 0)
				{
					CopyObjectatSameParent("Sprites/battleicon/element" + n, ElIcon);
				}
			}
			DeleteCopyObject(ElRIcon);
			// Resistances get one entry for every element, with the value as text, even when it is
			// zero.
			for (int n = 0; n < Param.ElementNum; n++)
			{
				GameObject reco = CopyObjectatSameParentER("Sprites/battleicon/element" + n, ElRIcon);
				reco.GetComponent<Text>().text = "" + Data.D_Enemy.Enlist[selectmon].ElementResist[n];
			}
			// Stats are cast to int, so fractional values are cut off.
			HP.text = "HP  : " + (int)Data.D_Enemy.Enlist[selectmon].maxHP;
			AT.text = "攻撃: " + (int)Data.D_Enemy.Enlist[selectmon].AT;
			DE.text = "防御: " + (int)Data.D_Enemy.Enlist[selectmon].DE;
			LK.text = "幸運: " + (int)Data.D_Enemy.Enlist[selectmon].LK;
			SP.text = "敏捷: " + (int)Data.D_Enemy.Enlist[selectmon].SP;
			IT.text = "精神: " + (int)Data.D_Enemy.Enlist[selectmon].IT;
			name.text = Data.D_Enemy.Enlist[selectmon].name;
			exp.text = "" + Data.D_Enemy.Enlist[selectmon].exp;
			// A negative DropItem1No means no drop, so the drop is left empty as on an unbought page.
			if (Data.D_Enemy.Enlist[selectmon].DropItem1No >= 0)
			{
				itemname.text = Data.D_Item.Itemlist[Data.D_Enemy.Enlist[selectmon].DropItem1No].Itemname();
				img.setItem(Data.D_Enemy.Enlist[selectmon].DropItem1No);
			}
			else
			{
				itemname.text = "";
				img.removeItem();
			}

		}
		else
		{
			// With no selection every field is blanked and all icon clones are removed.
			name.text = "";
			exp.text = "";
			DeleteCopyObject(SkIcon);
			DeleteCopyObject(ElIcon);
			DeleteCopyObject(ElRIcon);
			HP.text = "HP  : ";
			AT.text = "攻撃: ";
			DE.text = "防御: ";
			LK.text = "幸運: ";
			SP.text = "敏捷: ";
			IT.text = "精神: ";
			name.text = "";
			exp.text = "";
			itemname.text = "";
			img.removeItem();
		}
	}

	/// <summary>
	/// Deletes every sibling of the template, leaving only the template so later copies start from
	/// an empty row.
	/// </summary>
	public void DeleteCopyObject(GameObject CopyObject)
	{
		// 既にある子要素を全てデストロイ
		foreach (Transform n in CopyObject.transform.parent)
		{
			if (n.gameObject != CopyObject)
			{
				GameObject.Destroy(n.gameObject);
			}
		}
	}
	public GameObject CopyObjectatSameParent(string spritepath, GameObject CopyObject)
	{
		// Prefab元から生成、Image,Text,Button(object)が子要素に。
		GameObject item = Instantiate(CopyObject);
		// An empty path keeps the template's own sprite.
		if (spritepath != "")
		{
			item.GetComponent<Image>().sprite = Resources.Load<Sprite>(spritepath);
		}
		item.GetComponent<RectTransform>().SetParent(CopyObject.GetComponent<RectTransform>().parent);
		item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		item.SetActive(true);

		return item;
	}
	/// <summary>
	/// Same as CopyObjectatSameParent but puts the sprite on the first child, leaving the root's
	/// Text free for the resistance value.
	/// </summary>
	public GameObject CopyObjectatSameParentER(string spritepath, GameObject CopyObject)
	{
		GameObject item = Instantiate(CopyObject);
		if (spritepath != "")
		{
			item.GetComponent<RectTransform>().GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(spritepath);
		}
		item.GetComponent<RectTransform>().SetParent(CopyObject.GetComponent<RectTransform>().parent);
		item.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		item.SetActive(true);


		return item;
	}
}
