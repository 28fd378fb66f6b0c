/*
 * A modal yes/no dialog: Create spawns it from a prefab, sets its texts and mode, and pauses the
 * game by setting Time.timeScale to 0. The static lockDoublewindow allows one dialog at a time, so
 * Create does nothing while it is set. Each button stores its answer in chk and closes through
 * Destroythis, which resumes time, runs the mode's action, and then clears chk and the lock.
 */
using UnityEngine;
using UnityEngine.UI;

public class YNCanvas : MonoBehaviour {
	public YNCanvas isHd;
	public Text title,ex;
	public string stitle, sex;
	public static bool chk =false;//はいならtrue,いいえならfalse;

	public Fade fade;
	public int mode;

    public static bool lockDoublewindow;
    // Use this for initialization
    void Start () {
		fade = transform.GetChild (0).GetChild (0).GetChild (0).gameObject.GetComponent<Fade> ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void BtY(){
		chk = true;
		OnclickEnd ();
	}
	public void BtN(){
		chk = false;
		OnclickEnd ();
	}
	
	public void OnclickEnd(){
		ex.text = string.Empty;
		title.text = string.Empty; 
		Destroythis();
	}

	public static void Create(int mode, string title, string explane)
	{
        if (!lockDoublewindow)
        {
            
            GameObject YNC = (GameObject)Instantiate(Resources.Load("Prefabs/YNCanvas"));
            YNC.GetComponent<YNCanvas>().title.text = title;
            YNC.GetComponent<YNCanvas>().ex.text = explane;
            YNC.GetComponent<YNCanvas>().mode = mode;
            lockDoublewindow = true;

            Time.timeScale = 0;
        }
	}

	public void Destroythis(){
		 Time.timeScale = 1;
		// The mode action runs for either answer and can still read chk, which is cleared only
		// afterward.
		switch (mode) {
			case 0:
				MainMgr.isHd.GameReturn (1);
				break;
			case 1:
				Sell.isHd.AllitemSell ();
				break;
		}

        lockDoublewindow = false;
        chk = false;
        Destroy (this.gameObject);
	}
}
