/*
 * Tracks the store level gained from money spent and earned at the shop and shows its progress
 * bar. BuyMgr and Sell call plusStoreLV through isHd, which may raise several levels at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreLV : MonoBehaviour
{

	public GameObject Lvup;
	public static StoreLV isHd;

	public Text StoreMoneyText;
	public Text StoreLVText;
	public Slider Storeslider;
	public Toggle Tab;
	public Text message;
	public Button whouse;

	// Use this for initialization
	void Start()
	{
		isHd = GetComponent<StoreLV>();
		if (Data.system.whousecheck == 0)
		{
			whouse.enabled = false;
			whouse.GetComponent<RectTransform>().GetChild(0).GetComponent<Text>().color = new Color(0.4f, 0.4f, 0.4f);
		}
	}
	public void enable()
	{
		whouse.enabled = true;
	}

	public void plusStoreLV(int money)
	{
		Data.D_Play.SumSellMoney += money;
		// 理論値を計算してあげましょいね
		while (Data.D_Play.SumSellMoney > (int)(Mathf.Pow(Data.D_Play.StoreLV + 1, 2) * 100))
		{
			Data.D_Play.StoreLV++;
			LVUpStoreEvent();
		}
		DisplayStoreLV();
	}

	// レベル経験値表示
	public void DisplayStoreLV()
	{
		int lv = Data.D_Play.StoreLV;
		float NeedEXP = Mathf.Pow(lv + 1, 2) * 100;
		float NowlvEXP = Mathf.Pow(lv, 2) * 100;
		float subEXP = NeedEXP - NowlvEXP;

		// (現在のEXP - 現在Lv必要経験値) / (現在Lv + 1EXP - 現在Lv EXP) = 差異計算
		Storeslider.value = (Data.D_Play.SumSellMoney - NowlvEXP) / subEXP;
		StoreLVText.text = "店LV" + Data.D_Play.StoreLV;
		StoreMoneyText.text = "" + (Data.D_Play.SumSellMoney - (int)NowlvEXP) + " /" + (int)subEXP + "";
	}
	public void ToggleOn()
	{
		if (Tab.isOn)
		{
			if (Data.system.TutrialCheck == 30 && Data.Tutchk % 3 != 0)
			{
				Tutrial.Create(0, 2);
				// Multiplying Tutchk by 3 records this tip as shown; step 31 follows once Tutchk
				// is a multiple of 30.
				Data.Tutchk *= 3;
			}
			if (Data.Tutchk % 30 == 0 && Data.system.TutrialCheck < 31)
			{
				Data.system.TutrialCheck = 31;
			}
			DisplayStoreLV();
			if (Data.system.TutrialCheck == 34)
			{
				message.text = "今はあんまり売れるものがないんじゃ....";
			}
			if (Data.system.TutrialCheck < 34)
			{
				message.text = "いらっしゃいませ！！";

			}
			if (Data.system.TutrialCheck > 34)
			{
				message.text = "いらっしゃい！！すまんがあれ以来傷薬は在庫がないのじゃ";
			}
		}
	}

	public void LVUpStoreEvent()
	{
		// Prefab元から生成、Image,Text,Button(object)が子要素に。
		GameObject item = Instantiate(Lvup, Lvup.transform.parent);
		item.SetActive(true);
	}

}
