/*
 * Options popup that pauses the game while open and writes volume and speed settings into
 * Data.system.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionCanvas : MonoBehaviour {
	
	public Slider BGMVolume;
	public Slider SEVolume;
	public Toggle doublesp;

	public int chkload;

    // Start is called before the first frame update
    void Start()
	{
		SEVolume.value = Data.system.SEvolume; 
		BGMVolume.value = Data.system.BGMvolume;
		// chkload turns 1 only after the sliders are filled, so onvaluechange ignores any calls
		// before that.
		chkload = 1;
		if (Data.system.speedchk == 1)
		{
			// speedchk 2 is shown as the double-speed toggle on, 1 as off.
			doublesp.isOn = false;
		}
		if (Data.system.speedchk == 2)
		{
			doublesp.isOn = true;
		}
		Time.timeScale = 0;
	}

	public void onvaluechange()
	{
		if (chkload == 1)
		{
			Data.system.BGMvolume = BGMVolume.value;
			Data.system.SEvolume = SEVolume.value;
			if (efAudio.isHd != null) { 
				efAudio.isHd.changeVolume();
			}
		}
	}

	// このゲームオブジェクトを生成するメソッド
	public static void Create()
	{
		// Prefabから"OptionCanvas"のゲームオブジェクトを生成する
		Instantiate(Resources.Load("Prefabs/OptionCanvas"));
	}


	public void Destroythis()
	{ 
		// Undoes the pause set in Start before the popup is removed.
		Time.timeScale = 1;
		Destroy(gameObject);
	}

	public void doublespeed()
	{
		bool flgON = doublesp.isOn;    // on/offどちらかを返す
		if (flgON == true)
		{
			Data.system.speedchk = 2;
		}
		if (flgON == false)
		{
			Data.system.speedchk = 1;
		}
		Debug.Log(""+ Data.system.speedchk);
	}
}
