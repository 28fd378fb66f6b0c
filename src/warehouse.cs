/*
 * Moves items between the backpack (HaveList) and the warehouse (Whouse) using two checkable
 * lists. CreateList rebuilds both lists from the arrays, tagging each row's SellBar with the item
 * and its slot, and intoWhouse or outWhouse move the checked rows into the first free slot on the
 * other side before rebuilding.
 */
using UnityEngine;
using UnityEngine.UI;

public class warehouse : MonoBehaviour
{

	public GameObject havebox;
	public GameObject whousebox;
	public static warehouse isHd;

	public Text havnum;
	public Text wahnum;

	private void Start()
	{
		isHd = GetComponent<warehouse>();
	}


	public void CreateList()
	{
		// まずは既存のスロットを全て抹殺
		foreach (Transform n in havebox.transform.parent)
		{
			if (n.gameObject != havebox)
			{
				GameObject.Destroy(n.gameObject);
			}
		}
		// itemスロットを作成
		GameObject item;
		for (int i = 0; i < Player.HaveMax; i++)
		{
			if (Data.D_Play.HaveList[i] != -1)
			{
				item = Instantiate(havebox, havebox.transform.parent);
				item.SetActive(true);
				item.transform.GetChild(0).GetComponent<ItemIcon>().setItem(Data.D_Play.HaveList[i]);
				item.GetComponent<SellBar>().itemNo = Data.D_Play.HaveList[i];
				item.GetComponent<SellBar>().listNo = i;
			}
		}
		// まずは既存のスロットを全て抹殺
		foreach (Transform n in whousebox.transform.parent)
		{
			if (n.gameObject != whousebox)
			{
				GameObject.Destroy(n.gameObject);
			}
		}
		// itemスロットを作成
		for (int i = 0; i < Player.wMax; i++)
		{
			if (Data.D_Play.Whouse[i] != -1)
			{
				item = Instantiate(whousebox, whousebox.transform.parent);
				item.SetActive(true);
				item.transform.GetChild(0).GetComponent<ItemIcon>().setItem(Data.D_Play.Whouse[i]);
				item.GetComponent<SellBar>().itemNo = Data.D_Play.Whouse[i];
				item.GetComponent<SellBar>().listNo = i;
			}
		}
		// The rows destroyed above stay counted until the frame ends, so the items are counted instead.
		havnum.text = "" + System.Array.FindAll(Data.D_Play.HaveList, n => n != -1).Length +"/" +Player.HaveMax;
		wahnum.text = "" + System.Array.FindAll(Data.D_Play.Whouse, n => n != -1).Length + "/" + Player.wMax;
	}

	public void intoWhouse()
	{
		// The code treats each template as the first child, so rows are read from index 1.
		int boxnum = havebox.transform.parent.childCount - 1;

		for (int i = 0; i < boxnum; i++)
		{
			SellBar bar = havebox.transform.parent.GetChild(i + 1).GetComponent<SellBar>();
			if (bar.check == 1)
			{
				int num = -1;
				for (int j = 0; j < Player.wMax; j++)
				{
					if (Data.D_Play.Whouse[j] == -1)
					{
						num = j;
						break;
					}
				}
				// A full warehouse stops the transfer, leaving the rest of the checked items in
				// the backpack.
				if (num == -1)
				{
					break;
				}

				Data.D_Play.Whouse[num] = Data.D_Play.HaveList[bar.listNo];
				Data.D_Play.HaveList[bar.listNo] = -1;
				// The vacated backpack slot loses its HaveBookM mark, so it does not carry over to
				// whatever lands there next.
				Data.D_Play.HaveBookM[bar.listNo] = 0;
			}
		}
		CreateList();
	}

	public void outWhouse()
	{
		int boxnum = whousebox.transform.parent.childCount - 1;

		for (int i = 0; i < boxnum; i++)
		{

			SellBar bar = whousebox.transform.parent.GetChild(i + 1).GetComponent<SellBar>();
			if (bar.check == 1)
			{
				int no = BuyMgr.SearchVacant();
				if (no == -1)
				{
					// A full backpack stops the transfer; the remaining checked items stay stored.
					break;
				}
				Data.D_Play.HaveList[no] = Data.D_Play.Whouse[bar.listNo];
				Data.D_Play.Whouse[bar.listNo] = -1;


			}

		}
		CreateList();
	}




}
