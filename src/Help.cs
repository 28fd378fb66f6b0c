/*
 * Button handler that opens the tutorial of the type passed in.
 */
using UnityEngine;

public class Help : MonoBehaviour {
	public void Onclick(int TutrialType){
		Tutrial.Create(0,TutrialType);
	}
}
