/*
 * Builds the stage-select map: each stage whose s_pop is above 0 gets an icon cloned from
 * StageIconPrefab, placed at a fixed local position and told its stage number. Start runs
 * checkStage, iconset and CreateStage in that order, because CreateStage reads both the
 * appearedStList flags and the iconpos table. The icon and flag arrays are static, so they outlive
 * this component, and a later CreateStage replaces any icon already stored for a stage.
 * Onclick_MainGO decides from tutorial progress and the selected stage whether a run starts or a
 * message window opens instead.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class StageSelect : MonoBehaviour {
	public RectTransform StageIconPrefab;
	public static RectTransform[] BarArray = new RectTransform[100];
	public static RectTransform[] StageiconArray = new RectTransform[100];//オブジェクトのインスタンスが格納
	/// <summary>
	/// Set to 1 once a stage has been marked as seen; CreateStage reads it to decide whether child
	/// 1 of the icon is shown.
	/// </summary>
	public static int[] appearedStList = new int[100];//見せていいマスか

	/// <summary>
	/// Static handle to this component, set once in Start.
	/// </summary>
	public static StageSelect InstHd;
    public GameObject bar;


	/// <summary>
	/// Local icon positions indexed by stage number; iconset fills entries 0 to 31.
	/// </summary>
	Vector3[] iconpos = new Vector3[100]; //アイコン配置
	// Use this for initialization
	void Start () {
        InstHd = GetComponent<StageSelect>();//selectマネージャの始めに一回取る

		checkStage ();
		iconset ();
		CreateStage ();
	}

	public void CreateStage(){
		//代入はunity上に置いたプレハブ（テンプレ）
		for (int i = 0; i < Stage.InstanceNo; i++) {
			//デバッグ文使用時はifにも注意
			if (Data.D_Stage.Stagelist [i].s_pop > 0) {
				// Destroying the stored icon first keeps a stage from ending up with two icons
				// when CreateStage runs again.
				if (StageiconArray [i] != null)
					Destroy (StageiconArray [i].gameObject);
				
				StageiconArray [i] = Instantiate (StageIconPrefab);
				// Passing false keeps the clone's local values, so the localPosition set below is
				// measured in the template's parent.
				StageiconArray [i].SetParent (StageIconPrefab.GetComponent<RectTransform> ().parent, false);
				StageiconArray [i].gameObject.SetActive(true);
				
				StageiconArray [i].localPosition = iconpos [i];

				StageiconArray [i].GetComponent<selectBtn> ().StageNo = i;
			}
			if (StageiconArray [i] != null) {
				// Child 1 is shown only on the call that finds the flag still at 0 and sets it to
				// 1; any later call hides it.
				if (appearedStList[i] == 0) {
					appearedStList [i] = 1;
					StageiconArray [i].transform.GetChild (1).gameObject.SetActive (true);
				} else {
					StageiconArray [i].transform.GetChild (1).gameObject.SetActive (false);
				}
			}
		}
	}
		
    /// <summary>
    /// Stage 26 is blocked while TutrialCheck is below 36. At tutorial step 31 only stages 0 and 1
    /// start a run, and at step 32 stages 0 to 2; for example, stage 2 at step 31 opens window 30
    /// instead.
    /// </summary>
    public void Onclick_MainGO()
    {
		if (Data.system.TutrialCheck < 36 && (selectBtn.NowSelectStageNo == 26)) {//シークレットステージ必要
			StageOpening.CreateWindow (70);
			return;
		}

		switch(Data.system.TutrialCheck) {
		case 10:
			Tutrial.Create (10,0);
			break;

		case 31:
			if(selectBtn.NowSelectStageNo >= 2){
				StageOpening.CreateWindow (30);
			}
			else{
				MainMgr.isHd.Runstart();
			}
			break;

		case 32:
				if(selectBtn.NowSelectStageNo >= 3){
					StageOpening.CreateWindow (43);
				}
				else{
					MainMgr.isHd.Runstart();
				}
				break;


		default:
				MainMgr.isHd.Runstart();
			break;
		}


    }


	/// <summary>
	/// Clears every flag below Stage.InstanceNo, then marks the stages whose s_pop is above 0.
	/// </summary>
	public void checkStage(){
		for (int i = 0; i < Stage.InstanceNo; i++) {//インスタンスもここで作れるかつインスタンスなし
			appearedStList [i] = 0;
			if (Data.D_Stage.Stagelist [i].s_pop > 0) {
				appearedStList [i] = 1;
			}
		}
	}

	void iconset(){
		iconpos [0] = new Vector3 (10.4f,	-55.73f,	0f);
		iconpos [1] = new Vector3 (22.4f,	-52.4f,		0f);
		iconpos [2] = new Vector3 (30.8f,	-42.2f,		0f);
		iconpos [3] = new Vector3 (34.3f,	-31.2f,		0f);
		iconpos [4] = new Vector3 (30.18f,	-20.1f,		0f);
		iconpos [5] = new Vector3 (41f,		-14.9f,		0f);
		iconpos [6] = new Vector3 (50.1f,	-34.86f,	0f);
		iconpos [7] = new Vector3 (45.04f,	-26.16f,	0f);
		iconpos [8] = new Vector3 (44.2f,	-37.9f,		0f);
		iconpos [9] = new Vector3 (61.8f,	-15.68f,	0f);
		iconpos[10] = new Vector3 (69.58f,  -20.57f,    0f);
		iconpos[11] = new Vector3 (76.2f,   -27.44f,	0f);
		iconpos[12] = new Vector3 (68.42f,  -36.1f,		0f);
        iconpos[13] = new Vector3 (55.2f,   -55.2f,     0f);
        iconpos[14] = new Vector3 (63.0f,   -55.2f,     0f);
        iconpos[15] = new Vector3 (63.0f,   -63.06f,    0f);
        iconpos[16] = new Vector3 (70.76f,  -57.7f,     0f);
        iconpos[17] = new Vector3 (84.0f,   -39.56f,    0f);
        iconpos[18] = new Vector3 (91.7f,   -27.9f,     0f);
        iconpos[19] = new Vector3 (99.54f,  -29.6f,     0f);
        iconpos[20] = new Vector3 (103.7f,  -20.6f,     0f);
        iconpos[21] = new Vector3 (102.7f,  -13.6f,     0f);
        iconpos[22] = new Vector3 (78.7f,   -13.6f,     0f);
        iconpos[23] = new Vector3 (69.5f,   -12.6f,     0f);
        iconpos[24] = new Vector3 (80.7f,   -70.6f,     0f);

		// Stage 25 shares stage 0's position.
		iconpos [25] = iconpos [0];			//強敵
		iconpos [26] = new Vector3 (9.2f,-64.6f,0f);
	    iconpos [27] = new Vector3 (32.7f,-64.1f,0f);
		iconpos [28] = new Vector3 (20.5f,-66.6f,0f);
		iconpos [29] = new Vector3 (56.3f, -75.2f,0f);
		iconpos [30] = new Vector3 (66.8f,-89.7f,0f);
		iconpos [31] = new Vector3 (72.8f,-87.7f,0f);
	}
}
