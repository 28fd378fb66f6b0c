/*
 * Refreshes the HUD a few times a second from the shared Data and MainMgr state, rather than on
 * every frame. DisplayUpdate writes the stamina boxes, stamina timer, gold, distance, level,
 * experience and HP. When MainMgr's drop count changes, it pulses the drop icon through a series
 * of delayed coroutine steps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Display : MonoBehaviour {

    public Text Stamina;
    public Text Gold;
    public Text distance;
    public Text Crystal;
    public Text name;
    public Text lv;
    public Text exp;
    public Slider exslider;
    public Slider HPslider;
    public Text Hp;
    public Text DropItemNum;
    public GameObject DropIcon;

    /// <summary>
    /// Seven boxes, one per stamina point; Stamina must stay within 0 to 7 so that both loops stay
    /// inside the array.
    /// </summary>
    public GameObject[] StaminaBox = new GameObject[7];

    public int tmpDropNo2=0;

    /// <summary>
    /// Countdown to the next refresh: the first comes after 0.4 s, then one every 0.3 s.
    /// </summary>
    float dispinv = 0.4f;
	void Update () {
        if (dispinv < 0)
        {
            DisplayUpdate();
            dispinv = 0.3f;
        }
        dispinv -= Time.deltaTime;
	}

    public void DisplayUpdate()
    {
        string s = string.Empty;

        // The first Stamina boxes are shown and the rest hidden; for example, Stamina 3 shows
        // boxes 0 to 2 and hides 3 to 6.
        for (int i = 0; i < Data.D_Play.Stamina; i++)
        {
            StaminaBox[i].SetActive(true);
        }

        for (int i = Data.D_Play.Stamina; i < 7; i++)
        {
            Debug.Log("i="+i);
            Debug.Log("stamina="+Data.D_Play.Stamina);
            StaminaBox[i].SetActive(false);
        }

        // StaminaHealTime in seconds is taken modulo 240 and split into minutes and seconds: 185
        // shows " 0:03:05", and 250 wraps to " 0:00:10".
        int tm = Data.D_Play.StaminaHealTime % 240 / 60;
        s += (" 0:" + tm.ToString().PadLeft(2, '0'));
        tm = Data.D_Play.StaminaHealTime % 240 % 60;
        s += (":" + tm.ToString().PadLeft(2, '0'));

        Stamina.text = s;
        Gold.text     = Data.D_Play.Gold.ToString() + " G";
        distance.text = Data.D_Stage.NowDist.ToString() + "m地点";
        Crystal.text  = Data.D_Play.Crystal.ToString() + " C";
        name.text     = Data.D_Play.name;
        lv.text       = "LV" + Data.D_Play.lv.ToString();
        exp.text      = "exp " + Data.D_Play.exp.ToString() + "/" + MainMgr.calExp();
        exslider.value = (float)Data.D_Play.exp / MainMgr.calExp();
        HPslider.value = (float)(Data.D_Play.HP / Data.D_Play.maxHP);
        Hp.text = "HP  " + Data.D_Play.HP + "/" + Data.D_Play.maxHP;
        DropItemNum.text = "× " + MainMgr.isHd.tmpdropno;
        // tmpDropNo2 holds the last count shown, so the pulse plays once per change.
        if (tmpDropNo2 != MainMgr.isHd.tmpdropno)
        {
            tmpDropNo2 = MainMgr.isHd.tmpdropno;
            itemAnimBeat(DropIcon);
        }
    }


    /// <summary>
    /// Scales the icon up by 1.1 × 1.1 × 1.1 × 1.2 ≈ 1.6 over 0.3 s, then divides by the same
    /// factors by 0.7 s. Each call multiplies and divides by equal amounts, so overlapping pulses
    /// still end at the starting scale.
    /// </summary>
    public void itemAnimBeat(GameObject tmp)
    {
        RectTransform tmpR = tmp.GetComponent<RectTransform>();
        tmpR.localScale = tmpR.localScale * 1.1f;

        StartCoroutine(DelayMethod(0.1f, () =>
        {
            RectTransform tmpR2 = tmp.GetComponent<RectTransform>();
            tmpR2.localScale = tmpR2.localScale * 1.1f;    
        }));

        StartCoroutine(DelayMethod(0.2f, () =>
        {
            RectTransform tmpR2 = tmp.GetComponent<RectTransform>();
            tmpR2.localScale = tmpR2.localScale * 1.1f;
        }));

        StartCoroutine(DelayMethod(0.3f, () =>
        {
            RectTransform tmpR2 = tmp.GetComponent<RectTransform>();
            tmpR2.localScale = tmpR2.localScale * 1.2f;
        }));

        StartCoroutine(DelayMethod(0.4f, () =>
        {
            RectTransform tmpR2 = tmp.GetComponent<RectTransform>();
            tmpR2.localScale = tmpR2.localScale / 1.2f;
        }));

        StartCoroutine(DelayMethod(0.5f, () =>
        {
            RectTransform tmpR2 = tmp.GetComponent<RectTransform>();
            tmpR2.localScale = tmpR2.localScale / 1.1f;
        }));
        StartCoroutine(DelayMethod(0.6f, () =>
        {
            RectTransform tmpR2 = tmp.GetComponent<RectTransform>();
            tmpR2.localScale = tmpR2.localScale / 1.1f;
        }));
        StartCoroutine(DelayMethod(0.7f, () =>
        {
            RectTransform tmpR2 = tmp.GetComponent<RectTransform>();
            tmpR2.localScale = tmpR2.localScale / 1.1f;
        }));

    }

    //コルーチン
    IEnumerator DelayMethod(float waitTime, System.Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }
}
