/*
 * A clicked row toggles check between 0 and 1, showing white when checked and grey otherwise; sell
 * and warehouse lists read check.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellBar : MonoBehaviour
{

	public int listNo;
	public int itemNo;
	public int check;

	// Use this for initialization
	void Start()
	{
		check = 0;
		GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f);
	}

	public void Onclick()
	{
		check = (check + 1) % 2;
		if (check == 1)
		{
			GetComponent<Image>().color = new Color(1, 1, 1);
		}
		else
		{
			GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f);
		}
	}
}
