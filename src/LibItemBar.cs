/*
 * Publishes this bar's item number as the selection and refreshes LibItemMgr's panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibItemBar : MonoBehaviour {

	public int itemNo;
	public static int SelectNo = -1;

	public void Onclick()
	{
		SelectNo = itemNo;
		LibItemMgr.isHd.OnclickButton();
	}
}
