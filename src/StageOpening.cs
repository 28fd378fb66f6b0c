/*
 * Plays a scripted talk sequence in which talkstep picks what appears: a talk bar, the name
 * prompt, a tutorial canvas, or an ending step. talknext and inputOK add one to talkstep and call
 * CreateTalk again, so the numbered blocks play in order until an ending step destroys the window,
 * and most ending steps first write Data.system.TutrialCheck. CreateWindow starts a sequence at a
 * given step, and the groups begin at 0, 10, 20, 30, 43, 50, 60, 70 and 80.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageOpening : MonoBehaviour
{
	//ステージ開始時説明バー
	public GameObject TalkBar, InputCanvas;
	/// <summary>
	/// Holds the most recently created bar, which UpdateC reads when it runs.
	/// </summary>
	GameObject lastBar;
	public InputField nameinputField;
	public StageOpening isHd;
	public int talkstep;
	float interval = 0.2f;

	void Start()
	{
		isHd = GetComponent<StageOpening>();
		CreateTalk();
	}

	/// <summary>
	/// Steps are checked independently, so a step value with no matching branch shows nothing.
	/// </summary>
	public void CreateTalk(){
		if (talkstep == 0) {
			CreateTalkBar ("最初に名前を入力してね", 0);
		}

		// Step 1 opens the name prompt, and inputOK moves past it instead of talknext.
		if (talkstep == 1) {
			nameInput ();
		}

		if (talkstep == 2) {
			CreateTalkBar ("遊び方をぱぱっと説明するよ", 0);
		}
		if (talkstep == 3) {
			CreateTalkBar ("ここは大陸の端の村で、色々あって今はすっごく寂れてるの！", 0);
		}
		if (talkstep == 4) {
			CreateTalkBar ("これから各地へ冒険してお宝を手に入れて村を復興することがあなたの目的だよ", 0);
		}
		if (talkstep == 5) {
			CreateTalkBar ("まずは地図から行き先を選んでね", 0);
		}
		if (talkstep == 6) {
			// For example, step 6 records 10 as the tutorial marker and then destroys this window.
			Data.system.TutrialCheck = 10;
			talkend ();
		}

		if (talkstep == 10) {
			CreateTalkBar ("なんとなく画面の見方は分かったかな？\n行き先を選択して出発、敵が現れたらタイミングよくタップすればOKだよ", 0);
		}
		if (talkstep == 11) {
			CreateTalkBar ("旗までたどり着いたらステージクリア！一度クリアしたステージは次からはどこまでも進むことができるよ", 0);
		}
		if (talkstep == 12) {
			CreateTalkBar ("まずはこのステージをクリアしよう", 0);
		}
		if (talkstep == 13) {
			Data.system.TutrialCheck = 20;
			// The run is started before this window is destroyed.
			MainMgr.isHd.Runstart ();
			talkend ();
		}

		if (talkstep == 20) {
			CreateTalkBar ("この辺りの敵は大したことないから簡単だったかな？", 0);
		}
		if (talkstep == 21) {
			CreateTalkBar ("ステータスは自分の強さを確認できるよ.LvUpで手に入ったポイントを使って強化もできるから忘れずに", 0);
		}
		if (talkstep == 22) {
			CreateTalkBar ("冒険でお宝をゲットしたら装備を選んで装備してね。今はまだ大丈夫だけど、モンスターが強くなってくると装備がないと厳しい戦いになるよ..", 0);
		}
		if (talkstep == 23) {
			CreateTalkBar ("ショップでは余ったアイテムを売ったり、逆にアイテムを買うことが出来るよ。最初は品揃えが悪いけど\n収益はそのまま村の復興につながるからあなたがたくさんアイテムを売買してくれると品揃えも豊富になるよ。",0);
		}
		if (talkstep == 24) {
			CreateTalkBar ("説明はこんなところかな。そういえば、ここから東にいったところで希少な鉱物が発見されたって噂よ。まずはそこへ行ってみるといいよ", 0);
		}
		if (talkstep == 25) {
			Data.system.TutrialCheck = 30;
			talkend ();
		}
		if (talkstep == 30) {
			CreateTalkBar ("そろそろ属性とスキルについて説明するね", 0);
		}
		if (talkstep == 31) {
			CreateTalkBar ("属性はこの世界を作る要素のことで、炎とか水とかたくさんの種類があるよ", 0);
		}
		if (talkstep == 32) {
			// Steps 32, 38 and 44 create a tutorial prefab instead of a talk bar.
			Instantiate (Resources.Load ("Prefabs/MenuTut/ElCanvas"));
		}
		if (talkstep == 33) {
			CreateTalkBar ("属性は攻撃する時と、防御する時の二種類に分かれてて,防具や武器によって決まるよ.装備によっては特定の属性に弱くなることもあるから気をつけて",0);
		}
		if (talkstep == 34) {
			CreateTalkBar ("モンスターにも同じように攻撃と防御の属性があるよ。攻撃の属性はお互いにアイコンが出ているから一目でわかるけど、防御の属性はわからないよ.",0);
		}
		if (talkstep == 35) {
			CreateTalkBar ("自分の属性は装備画面で見ることができるし、モンスターの図鑑を買うとモンスターの攻撃、防御の属性も知ることができるよ.",0);
		}
		if (talkstep == 36) {
			CreateTalkBar ("まあとりあえず最初のうちはモンスターの見た目で弱点もわかるから積極的に弱点属性を狙ってこう!!!",0);
		}
		if (talkstep == 37) {
			CreateTalkBar ("スキルはステータス画面で確認できるよ.",0);
		}
		if (talkstep == 38) {
			Instantiate (Resources.Load ("Prefabs/MenuTut/SkCanvas"));
		}
		if (talkstep == 39) {
			CreateTalkBar ("スキルは色々あってどれも使えるからスキルがついてる装備があったら積極的に使ってこう.",0);
		}
		if (talkstep == 40) {
			CreateTalkBar ("チュートリアルはだいたい終わり！！これからはスタミナも消費するから気をつけよう！！.",0);
		}
		if (talkstep == 41) {
			Data.system.TutrialCheck = 32;
			MainMgr.isHd.Runstart ();
			talkend();
		}
		if (talkstep == 43) {
			CreateTalkBar ("ステータスについてもう少し説明するよ.",0);
		}
		if (talkstep == 44) {
			Instantiate (Resources.Load ("Prefabs/MenuTut/PmCanvas"));
		}
		if (talkstep == 45) {
			CreateTalkBar ("自分の状況と出発するステージに応じてステータスを振り直そう!.",0);
		}
		if (talkstep == 46) {
			Data.system.TutrialCheck = 33;
			MainMgr.isHd.Runstart ();		
			talkend();
		}
		if (talkstep == 50) {
			CreateTalkBar ("おつかれ！村も豊かになってきたんじゃない？", 0);
		}
		if (talkstep == 51) {
			// A faceNo of 1 loads Sprites/face/face1, so this line is shown with a different face
			// from the others, which use face0.
			CreateTalkBar ("たいへんじゃ！！モンスターの大群が村に！！", 1);
		}
		if (talkstep == 52) {
			CreateTalkBar ("えええ?そんないきなり？！？！.......とりあえず撃退しないと！！",0);
		}
		if (talkstep == 53) {
			CreateTalkBar ("急いで装備を整えて村に出撃しよう！！敵が強かったら別のところでレベル上げしよう",0);
		}
		if (talkstep == 54) {
			Data.system.TutrialCheck = 34;
			talkend ();
		}
		if (talkstep == 60) {
			CreateTalkBar ("ふーなんとかなったね", 0);
		}
		if (talkstep == 61) {
			CreateTalkBar ("最近なんか物騒だね...これ以上なにも起きないといいけど", 0);
		}
		if (talkstep == 62) {
			Data.system.TutrialCheck = 35;
			talkend ();
		}
		if (talkstep == 70) {
			CreateTalkBar ("変なところねここ", 0);
		}
		if (talkstep == 71) {
			CreateTalkBar ("なんの気配も感じない...今はなにもなさそうね", 0);
		}
		// This block and the one from 80 end without setting TutrialCheck, unlike the others.
		if (talkstep == 72) {
			MainMgr.isHd.Runstart ();
			talkend ();
		}
		if (talkstep == 80) {
			CreateTalkBar ("コン....コンコン",0);
		}
		if (talkstep == 81) {
			CreateTalkBar ("はーいどなた？",0);
		}
		if (talkstep == 82) {
			CreateTalkBar ("あの...最近ここの村がにぎやかって聞いて...私..鍛冶やりたくて...",0);
		}
		if (talkstep == 83) {
			CreateTalkBar ("ええ？！ほんと！！でもうーん...うちに鍛冶できるところって...あったかな..",0);
		}
		if (talkstep == 84) {
			CreateTalkBar ("あ...やっぱりそうで...",0);
		}
		if (talkstep == 85) {
			CreateTalkBar ("いやいやなければ作ればいいの！！！というわけで鍛冶屋を作る材料を集めるよ！！",0);
		}
		if (talkstep == 86) {
			// This step ends the sequence without setting TutrialCheck or starting a run.
			talkend ();
		}
	}
		

					

	public void nameInput(){
		InputCanvas.gameObject.SetActive (true);
	}

	public void inputOK(){
		// If the typed name equals this literal, AT, maxHP, Gold and SP are set to fixed values,
		// and the name is still stored afterwards.
		if (nameinputField.text == "あああでばっぐ") {
			Data.D_Play.AT = 300;
			Data.D_Play.maxHP = 200;
			Data.D_Play.Gold = 1000000;
			Data.D_Play.SP = 100;
		}
		Data.D_Play.name = nameinputField.text;
		InputCanvas.gameObject.SetActive (false);
		// After the prompt at step 1, this moves the sequence to step 2.
		talkstep = talkstep +1;
		CreateTalk ();	
	}

	public void talknext(){
		talkstep ++;
		CreateTalk ();
	}

	public void talkend(){
		Destroy (gameObject);
	}
		
	//会話バー生成
	public void CreateTalkBar(string talk,int faceNo){
		// The bar is cloned from the TalkBar template and moved under the template's parent, and
		// sibling index 0 places the newest bar first.
		lastBar = Instantiate (TalkBar);
		lastBar.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = talk;
		lastBar.transform.GetChild (0).GetChild (0).GetComponent<Image> ().sprite = Resources.Load<Sprite>("Sprites/face/face"+faceNo);
		lastBar.transform.SetParent (TalkBar.transform.parent);
		// SetParent keeps the world transform by default, which can change the local scale, so the
		// scale is reset to 1 here.
		lastBar.transform.localScale = new Vector3(1,1,1);
		lastBar.SetActive (true);
		lastBar.transform.SetSiblingIndex (0);

		// UpdateC runs 0.2 s later and reads lastBar, so a second bar created within that time
		// redirects it to the newer bar's parent.
		Invoke ("UpdateC",0.2f);

	}
	public void UpdateC(){
		// Switching the parent off and on again disables and re-enables it together with its
		// children, including the new bar.
		lastBar.transform.parent.gameObject.SetActive (false);
		lastBar.transform.parent.gameObject.SetActive (true);
	}
		
	/// <summary>
	/// talkstep is assigned right after Instantiate returns, before Start runs, so the first
	/// CreateTalk call sees step i.
	/// </summary>
	public static void CreateWindow(int i){
		GameObject tGameObject = (GameObject)Instantiate(Resources.Load("Prefabs/TalkWindow"));
		tGameObject.GetComponent<StageOpening> ().talkstep = i;
	}
}
