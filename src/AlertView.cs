using UnityEngine;

public class AlertView : MonoBehaviour {

	public GameObject HealStaminaButton;
	public UnityEngine.UI.Text title,ex;        
	public string stitle,sex;
	public Fade fade;
	public int Alerttype;       
	public AlertView isHd;

	// Use this for initialization
	void Start () {
		fade = transform.GetChild (0).GetChild (0).GetChild (0).gameObject.GetComponent<Fade> ();
		fade.FadeIn (0.4f,()=>{});
		if (Alerttype == (int)Alert.noStamina) {
			HealStaminaButton.SetActive (true);
			ex.text = string.Empty;
			title.text = "スタミナが足りません";
		}
		if (Alerttype == 1) {
			ex.text = sex;
			title.text = stitle;
		}
	}

	public void OnclickEnd(){
		ex.text = string.Empty;
		title.text = string.Empty;
		fade.FadeOut(0.4f, () => {});
		// Destroying at 0.5 s lets the 0.4 s fade-out finish first.
		Invoke ("Destroythis",0.5f);
	}

	/// <summary>
	/// Costs one crystal and sets stamina to 5, with the heal time that two runs from full leave,
	/// only when stamina is under 5 and a crystal is left; the alert closes either way.
	/// </summary>
	public void OnclickHealStamina(){
		if (Data.D_Play.Stamina < 5 &&Data.D_Play.Crystal >0 ) {
			Data.D_Play.Crystal--;
			Data.D_Play.Stamina = 5;	
			Data.D_Play.StaminaHealTime = 2 * (MainMgr.staminatime - 1);
		}

		OnclickEnd ();
	}

	//アラート表示生成
	public static void Create(int i,string title,string explane){
		GameObject tGameObject = (GameObject)Instantiate(Resources.Load("Prefabs/AlertCanvas"));
		tGameObject.GetComponent<AlertView> ().Alerttype = i;
		tGameObject.GetComponent<AlertView> ().stitle = title;
		tGameObject.GetComponent<AlertView> ().sex = explane;
	}

	public void Destroythis(){
		Destroy (gameObject);
	}

	public void admovie(){
		AdmobMgr.isHd.LoadMovieStart ();
	}
}
