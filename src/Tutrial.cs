/*
 * Shows one of six tutorial canvases chosen by type. When the canvas is closed, it opens the talk
 * window at step 10 if its OpNum is positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutrial : MonoBehaviour
{
	public int OpNum;

	public void Onclick(){
		// A positive OpNum starts the talk sequence at step 10, and zero or a negative value only
		// closes this canvas.
		if (OpNum > 0) {
			StageOpening.CreateWindow (10);
		}
		Destroy (gameObject);
	}

	//生成
	public static void Create(int OpNumber,int type){
		GameObject obj = null;
		if (type == 0) {
			obj = Instantiate (Resources.Load ("Prefabs/TutrialCanvas")) as GameObject;
		}
		if (type == 1) {
			obj = Instantiate (Resources.Load ("Prefabs/MenuTut/EquipTutrial")) as GameObject;
		}
		if (type == 2) {
			obj = Instantiate (Resources.Load ("Prefabs/MenuTut/ShopTutrial")) as GameObject;
		}
		if (type == 3) {
			obj = Instantiate (Resources.Load ("Prefabs/MenuTut/StatusTutrial")) as GameObject;
		}
		if (type == 4) {
			obj = Instantiate (Resources.Load ("Prefabs/MenuTut/AdventTutrial")) as GameObject;
		}
		if (type == 5) {
			obj = Instantiate (Resources.Load ("Prefabs/MenuTut/LibraryTutrial")) as GameObject;
		}
		// OpNum is set right after Instantiate returns, so it is already in place before any click
		// on the new canvas.
		obj.GetComponent<Tutrial> ().OpNum = OpNumber;
	}

}
