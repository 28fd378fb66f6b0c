/*
 * A stage icon button on the select map: a click stores its StageNo in the static NowSelectStageNo
 * and fills the info panel with the stage's name, unlock requirements, best distance and drops.
 * Every frame each icon compares itself with that shared selection to tint its image, show the
 * Hand marker and pulse its size. Stages 25 and 26 get their own sprites, and stage 25 uses larger
 * scales and other colours.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class selectBtn: MonoBehaviour {
	public int StageNo;//ステージ番号
	public Text t_StageName, t_Stageexp, t_StageDist, t_StageItem;//ステージ表示欄
	public GameObject Hand;

	public static int NowSelectStageNo = 0; //現在カーソルの指し示しているステージ番号

	
	void Start () {
		// The stage 0 icon selects itself on start, so the panel is filled before any click.
		if (StageNo == 0)//test用
			Onclick();
	}
	
	// Update is called once per frame
	void Update () {

		if (StageNo != 25) {
		if (StageNo == NowSelectStageNo) {
			transform.GetChild (0).GetComponent<Image> ().color = new Color (0.9f, 0.4f, 0.6f);
				Hand.SetActive (true);
			// a counts tenths of a second: a multiple of 10 sets scale 1.05, any other multiple of
			// 5 sets 1.0, and other values leave the scale as it is. The icon therefore swaps size
			// every half second, large at Time.time 2.0 and normal at 2.5.
			int a = (int)(Time.time*10);
			if (a % 10 == 0) {
					transform.GetChild (0).GetComponent<RectTransform> ().localScale = new Vector3 (1.05f, 1.05f, 1);
			} else if (a % 5 == 0) {
					transform.GetChild (0).GetComponent<RectTransform> ().localScale = new Vector3 (1.05f, 1.05f, 1) / 1.05f;
			} 
		} 
		else {
				transform.GetChild (0).GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			transform.GetChild (0).GetComponent<Image> ().color = new Color (0.6f, 0.5f, 1f);
				Hand.SetActive (false);
		}
		}

		if (StageNo == 25) {
			if (StageNo == NowSelectStageNo) {
				transform.GetChild (0).GetComponent<Image> ().color = new Color (0.9f, 0.6f, 0.6f);
				Hand.SetActive (true);
				int a = (int)(Time.time*10);
				if (a % 10 == 0) {
					transform.GetChild (0).GetComponent<RectTransform> ().localScale = new Vector3 (1.5f, 1.5f, 1);
				} else if (a % 5 == 0) {
					// 1.5/1.1 gives a scale of about 1.36.
					transform.GetChild (0).GetComponent<RectTransform> ().localScale = new Vector3 (1.5f, 1.5f, 1) / 1.1f;
				} 
			} 
			else {
				transform.GetChild (0).GetComponent<RectTransform> ().localScale = new Vector3 (1.3f, 1.3f, 1);
				transform.GetChild (0).GetComponent<Image> ().color = new Color (0.8f, 0.7f, 0.7f);
				Hand.SetActive (false);
			}
		}

		if (StageNo == 25) //強敵
			GetComponent<Transform> ().GetChild (0).GetComponent<Image> ().sprite = Resources.Load<Sprite>("Sprites/icon/HELP");

		if (StageNo == 26) //シークレットアイテム
			GetComponent<Transform> ().GetChild (0).GetComponent<Image> ().sprite = Resources.Load<Sprite>("Sprites/icon/icon10");
    }
	
	
	public void Onclick(){
		//========== ステージ情報表示 ==========

		NowSelectStageNo = StageNo;

		t_StageName.text = Data.D_Stage.Stagelist [NowSelectStageNo].name;

		t_Stageexp.text = "ステージ解放条件\n";
		// Only next stages whose s_pop is still 0 are listed, each with the ClearDist distance it
		// needs.
		for (int i = 0; i < Data.D_Stage.Stagelist [NowSelectStageNo].nextnum; i++) {
			if (Data.D_Stage.Stagelist [NowSelectStageNo].nextId [i] != -1) {
				int NID = Data.D_Stage.Stagelist [NowSelectStageNo].nextId [i];
				if (Data.D_Stage.Stagelist [NID].s_pop == 0) {
					t_Stageexp.text += Data.D_Stage.Stagelist [NowSelectStageNo].ClearDist [i] + "m " + Data.D_Stage.Stagelist [NID].name + "\n";
				}
			}
		}

		t_StageDist.text = "最高到達距離\n"+Data.D_Stage.Stagelist [NowSelectStageNo].s_Dist+"m";

		string item = "ドロップ\n";
		for (int i = 0; i < Data.D_Stage.Stagelist [NowSelectStageNo].itemnum; i++) {
			// DropItem entries index Itemlist directly.
			item += Data.D_Item.Itemlist [Data.D_Stage.Stagelist [NowSelectStageNo].DropItem [i]].name + "\n";
		}
		t_StageItem.text = item;
	}
}
