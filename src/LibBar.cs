/*
 * Stores this bar's item number as the shared selection, then notifies LibMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibBar : MonoBehaviour {

	public int itemNo;
	public static int SelectNo = -1;

	public void Onclick()
	{
		SelectNo = itemNo;
		LibMgr.isHd.OnclickMonButton();
	}
}
