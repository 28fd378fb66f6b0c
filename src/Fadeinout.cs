/*
 * Every DeltaTime seconds p grows by 0.1 and the text alpha becomes 1 − sin(p), reaching 0 near p
 * ≈ 1.57.
 */
using UnityEngine;
using UnityEngine.UI;
public class Fadeinout : MonoBehaviour {

	private float timeleft; 
	public float DeltaTime = 0.0333f; 
	float p = 0;

	void Update () {

		timeleft -= Time.deltaTime; 
		if (timeleft <= 0) { 
			timeleft = DeltaTime;
			p += 0.1f;
			GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 1 - Mathf.Sin(p)); 
		} 
	}
}
