/*
 * Builds the sell list of held items and sells either the checked rows or everything not
 * protected. Each row clones the bar template and records the item number and its backpack slot in
 * SellBar, and selling pays a tenth of the item's price, which also counts toward store
 * experience.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Sell : MonoBehaviour
{

	public GameObject bar;
	public static Sell isHd;

	private void Start()
	{

		isHd = GetComponent<Sell>();
	}


	public void CreateList()
	{
		// まずは既存のスロットを全て抹殺
		foreach (Transform n in bar.transform.parent)
		{
			if (n.gameObject != bar)
			{
				GameObject.Destroy(n.gameObject);
			}
		}

		for (int i = 0; i < Player.HaveMax; i++)
		{

			if (Data.D_Play.HaveList[i] != -1)
			{
				Debug.Log(Data.D_Play.HaveList[i]);
				// Prefab元から生成、Image,Text,Button(object)が子要素に。
				GameObject item = Instantiate(bar);
				item.SetActive(true);
				item.transform.SetParent(bar.transform.parent);
				item.transform.localScale = new Vector3(1, 1, 1);
				item.transform.GetChild(0).GetComponent<Text>().text = Data.D_Item.Itemlist[Data.D_Play.HaveList[i]].Itemname();
				// Sell price is a tenth of Gold with integer division, e.g. 305 pays 30.
				item.transform.GetChild(1).GetComponent<Text>().text = "" + Data.D_Item.Itemlist[Data.D_Play.HaveList[i]].Gold / 10;
				item.transform.GetChild(2).GetChild(0).GetComponent<ItemIcon>().setItem(Data.D_Play.HaveList[i]);
				item.transform.GetChild(3).GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/iconx4");
				item.GetComponent<SellBar>().itemNo = Data.D_Play.HaveList[i];
				item.GetComponent<SellBar>().listNo = i;
			}
		}
	}

	public void AllSell()
	{
		// The code treats the template as the first child, so rows are counted and read from index
		// 1.
		int boxnum = bar.transform.parent.childCount - 1;

		for (int i = 0; i < boxnum; i++)
		{
			SellBar sellbar = bar.transform.parent.GetChild(i + 1).GetComponent<SellBar>();
			// Rows whose slot is marked 1 in HaveBookM are skipped.
			if (sellbar.check == 1&& Data.D_Play.HaveBookM[sellbar.listNo] != 1)
			{
				Data.D_Play.Gold += Data.D_Item.Itemlist[sellbar.itemNo].Gold / 10;
				Data.D_Play.HaveList[sellbar.listNo] = -1;
				StoreLV.isHd.plusStoreLV(Data.D_Item.Itemlist[sellbar.itemNo].Gold / 10);
			}
		}
		CreateList();
	}

	public void AllitemSell()
	{
		if (YNCanvas.lockDoublewindow == false) { 
			YNCanvas.Create(1, "全て売却", "装備中,お気に入り中のアイテム以外を全て売却します。よろしいですか？");
		}
		if (YNCanvas.chk == true)
		{
			for (int i = 0; i < Player.HaveMax; i++)
			{
				// Only slots with HaveBookM 0 are sold, matching the dialog's promise to keep
				// equipped and favourite items.
				if(Data.D_Play.HaveList[i] != -1 && Data.D_Play.HaveBookM[i] == 0)
				{
					Data.D_Play.Gold += Data.D_Item.Itemlist[Data.D_Play.HaveList[i]].Gold / 10 ;
					StoreLV.isHd.plusStoreLV(Data.D_Item.Itemlist[Data.D_Play.HaveList[i]].Gold / 10);
					Data.D_Play.HaveList[i] = -1;
				}
			}

			CreateList();
		}
	}
}
