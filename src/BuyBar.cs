/*
 * Clicked shop rows copy their itemNo into the shared static SelectNo.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyBar : MonoBehaviour
{

	// 生成時に付与されることでそれの番号を特定できる。
	public int itemNo;

	public static int SelectNo = -1;


	// ここで一時的に参照する。
	public void Onclick()
	{
		SelectNo = itemNo;
	}
}
