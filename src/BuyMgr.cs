/*
 * Builds the shop's buy list for the chosen tab and carries out purchases against the shared save
 * data in Data. Onclick stores the tab and calls CreateList, which clears the old rows, adds the
 * tab's fixed entries, then adds store-level unlocks whose item type matches the tab. Each row
 * clones the bar template and tags its BuyBar with a number that, once clicked, sits in
 * BuyBar.SelectNo for OnclickBuyButton to read; every purchase also feeds StoreLV.isHd, which must
 * already be set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyMgr : MonoBehaviour
{

	public GameObject bar;
	private int No;
	/// <summary>
	/// Last chosen tab: 0 is the warehouse tab, 8 the monster-book tab, the rest sell items.
	/// </summary>
	public int listtype;
	public static BuyMgr isHd;

	public ItemIcon img;

	private void Start()
	{
		CreateList(0);
		isHd = GetComponent<BuyMgr>();
	}

	public void Onclick(int buttonNo)
	{
		listtype = buttonNo;
		CreateList(buttonNo);
	}

	public void CreateList(int i)
	{

		// Clearing the selection keeps a number picked on the previous tab from being bought on
		// this one.
		BuyBar.SelectNo = -1;

		// まずは既存のスロットを全て抹殺
		foreach (Transform n in bar.transform.parent)
		{
			if (n.gameObject != bar)
			{
				GameObject.Destroy(n.gameObject);
			}
		}

		switch (i)
		{
			case 0:
				// The warehouse offer appears only past tutorial step 32 and until it is built; -4
				// marks it as the special entry.
				if (Data.system.TutrialCheck > 32 && Data.system.whousecheck == 0) {
					AddSpecialList("倉庫建設", "100000", -4);
				}
				break;
			case 1:
				AddItemList(30);
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
			case 5:
				break;
			case 6:
				break;
			case 7:
				if (Data.system.TutrialCheck < 35)
				{
					AddItemList(0);
				}
				break;
			case 8:
				MonsList();
				break;
		}

		if (Data.system.TutrialCheck != 34)
		{
			// Tab i lists unlocked items of type i - 1, e.g. tab 1 shows type 0 items; at tutorial
			// step 34 no unlocks are added.
			StoreLVAdd(i - 1);
		}
	}

	public void MonsList()
	{
		for (int i = 0; i < Enemy.InstanceNo; i++)
		{
			// Only monsters killed at least once whose book is not yet bought are offered.
			if (Data.D_Enemy.Enlist[i].s_kill > 0 && Data.system.LibraryChk[i] != 1)
			{
				AddmonsList(i);
			}
		}
	}

	/// <summary>
	/// Thresholds add up, so level 5 also gets everything from levels 1, 2 and 4; AddItemListCheck
	/// then keeps only the tab's type.
	/// </summary>
	public void StoreLVAdd(int i)
	{
		if (Data.D_Play.StoreLV >= 1) { 
			AddItemListCheck(32, i);
			AddItemListCheck(101, i);
			AddItemListCheck(110, i);
		}
		if (Data.D_Play.StoreLV >= 2)
		{
			AddItemListCheck(35, i);
			AddItemListCheck(102, i);
		}
		if (Data.D_Play.StoreLV >= 4)
		{
			AddItemListCheck(105, i);
		}
		if (Data.D_Play.StoreLV >= 5)
		{
			AddItemListCheck(33, i);
			AddItemListCheck(107, i);
		}
		if (Data.D_Play.StoreLV >= 6)
		{
			AddItemListCheck(36, i);
			AddItemListCheck(111, i);
		}
		if (Data.D_Play.StoreLV >= 7)
		{
			AddItemListCheck(108, i);
		}
		if (Data.D_Play.StoreLV >= 10)
		{
			AddItemListCheck(40, i);
			AddItemListCheck(41, i);
			AddItemListCheck(42, i);
			AddItemListCheck(43, i);
		}
		if (Data.D_Play.StoreLV >= 12)
		{
			AddItemListCheck(116, i);
		}
		if (Data.D_Play.StoreLV >= 13)
		{
			AddItemListCheck(117, i);
		}
		if (Data.D_Play.StoreLV >= 14)
		{
			AddItemListCheck(123, i);
		}
		if (Data.D_Play.StoreLV >= 16)
		{
			AddItemListCheck(120, i);
			AddItemListCheck(48, i);
		}
		if (Data.D_Play.StoreLV >= 18)
		{
			AddItemListCheck(131, i);
			AddItemListCheck(46, i);
		}
		if (Data.D_Play.StoreLV >= 20)
		{
			AddItemListCheck(132, i);
		}
		if (Data.D_Play.StoreLV >= 23)
		{
			AddItemListCheck(56, i);
		}
		if (Data.D_Play.StoreLV >= 26)
		{
			AddItemListCheck(115, i);
		}
		if (Data.D_Play.StoreLV >= 28)
		{
			AddItemListCheck(55, i);
			AddItemListCheck(45, i);
		}
		if (Data.D_Play.StoreLV >= 41)
		{
			AddItemListCheck(140, i);
			AddItemListCheck(120, i);
		}
		if (Data.D_Play.StoreLV >= 52)
		{
			AddItemListCheck(145, i);
		}
	}

	public void AddmonsList(int No)
	{
		// Prefab元から生成、Image,Text,Button(object)が子要素に。
		GameObject item = Instantiate(bar, bar.transform.parent);
		item.SetActive(true);
		item.transform.GetChild(0).GetComponent<Text>().text = Data.D_Enemy.Enlist[No].name + "の書";
		// Book price rises by 1500 for every pair of monster indices, e.g. index 5 costs (5 / 2 +
		// 1) * 1500 = 4500.
		item.transform.GetChild(1).GetComponent<Text>().text = "" + (No / 2 + 1) * 1500;
		item.transform.GetChild(2).GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/iconx1");
		item.transform.GetChild(3).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/iconx4");
		item.GetComponent<BuyBar>().itemNo = No;
	}

	public void AddItemListCheck(int itemNo, int selectNo)
	{
		if (selectNo == (int)Data.D_Item.Itemlist[itemNo].itype)
		{
			AddItemList(itemNo);
		}
	}

	public void AddSpecialList(string name, string ex, int itemNo)
	{
		// Prefab元から生成、Image,Text,Button(object)が子要素に。
		GameObject item = Instantiate(bar);
		item.SetActive(true);
		item.transform.SetParent(bar.transform.parent);
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.GetChild(0).GetComponent<Text>().text = name;
		item.transform.GetChild(1).GetComponent<Text>().text = ex;
		item.transform.GetChild(3).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/iconx4");
		item.GetComponent<BuyBar>().itemNo = itemNo;
	}


	public void AddItemList(int No)
	{
		// Prefab元から生成、Image,Text,Button(object)が子要素に。
		GameObject item = Instantiate(bar);
		item.SetActive(true);
		item.transform.SetParent(bar.transform.parent);
		item.transform.localScale = new Vector3(1, 1, 1);
		item.transform.GetChild(0).GetComponent<Text>().text = Data.D_Item.Itemlist[No].Itemname();
		item.transform.GetChild(1).GetComponent<Text>().text = "" + Data.D_Item.Itemlist[No].Gold;
		item.transform.GetChild(2).GetChild(0).GetComponent<ItemIcon>().setItem(No);
		item.transform.GetChild(3).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/iconx4");
		item.GetComponent<BuyBar>().itemNo = No;
	}

	public void OnclickBuyButton()
	{
		// The listtype checks keep the warehouse and book tabs out of this branch, and
		// short-circuiting keeps -1 from indexing Itemlist.
		if (BuyBar.SelectNo != -1 && listtype != 0 && listtype != 8 && Data.D_Play.Gold >= Data.D_Item.Itemlist[BuyBar.SelectNo].Gold)
		{
			int vacant = SearchVacant();
			if (vacant != -1)
			{
				Data.D_Play.HaveList[vacant] = BuyBar.SelectNo;
				Data.D_Play.Gold -= Data.D_Item.Itemlist[BuyBar.SelectNo].Gold;
				// Store experience gains half the price, e.g. a 300 gold item adds 150.
				StoreLV.isHd.plusStoreLV(Data.D_Item.Itemlist[BuyBar.SelectNo].Gold / 2);
				Data.system.LibraryItemChk[BuyBar.SelectNo] = 1;
			}
			else
			{
				AlertView.Create(1, "リュックがいっぱいです", "これ以上持てないよ");
			}
		}

		// Construction costs a flat 100000 gold and CreateList stops offering it once whousecheck
		// is 1.
		if (listtype == 0&&BuyBar.SelectNo == -4&&Data.D_Play.Gold >= 100000)
		{
			Data.system.whousecheck = 1;
			Data.D_Play.Gold -= 100000;
			StoreLV.isHd.enable();
			// Rebuilt so the built warehouse disappears from the list.
			CreateList(0);
		}
		if (listtype == 8 )
		{
			// Same price formula as AddmonsList; the range check keeps -1 and -4 from indexing
			// LibraryChk.
			if (Data.D_Play.Gold >= (BuyBar.SelectNo / 2 + 1) * 1500&&BuyBar.SelectNo>=0&&BuyBar.SelectNo< Enemy.InstanceNo)
			{
				Data.system.LibraryChk[BuyBar.SelectNo] = 1;
				Data.D_Play.Gold -= (BuyBar.SelectNo / 2 + 1) * 1500;
				// Books add a tenth of their price to store experience, e.g. index 5 adds 450.
				StoreLV.isHd.plusStoreLV((BuyBar.SelectNo / 2 + 1) * 150);
			}
			// Rebuilding drops the bought book and resets the selection, also after a failed
			// purchase.
			CreateList(8);
		}
	}

	/// <summary>
	/// Returns the first empty (-1) backpack slot, or -1 when all Player.HaveMax slots are filled;
	/// warehouse.outWhouse uses it too.
	/// </summary>
	public static int SearchVacant()
	{
		int ret = -1;

		for (int n = 0; n < Player.HaveMax; n++)
		{
			if (Data.D_Play.HaveList[n] == -1)
			{
				ret = n;
				break;
			}
		}

		return ret;
	}
}
