/*
 * Scrolls a ticker of tip strings across the screen. Start publishes this component through the
 * static isHd field and fills ex. Update then calls move about every 0.8 seconds. move clones
 * Originalob when no copy exists and shifts that copy left in fixed steps. Once the copy is far
 * enough left it is destroyed, so the next call starts a new random tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveText : MonoBehaviour
{
    public static MoveText isHd;
    public GameObject Originalob;
    public GameObject CopyOb;
    private float interval = 0.8f;
    public string[] ex = new string[30];
    // Start is called before the first frame update
    void Start()
    {
        isHd = GetComponent<MoveText>();
        txt();
    }

    // Update is called once per frame
    void Update()
    {
        // The check runs before the decrement, so the first move happens about 0.8 seconds after
        // start. Because the text only moves on these ticks, it jumps rather than sliding
        // smoothly.
        if(interval < 0)
        {
            move();
            interval = 0.8f;
        }
        interval -= Time.deltaTime;
    }

    public void move()
    {
        if (CopyOb == null)
        {
            CopyOb = Instantiate(Originalob, Originalob.transform.parent);
            CopyOb.SetActive(true);
            // Anchors x from 1 to 2 place the copy one parent-width wide, just past the parent's
            // right edge.
            CopyOb.GetComponent<RectTransform>().anchorMax = new Vector2(2, 1);
            CopyOb.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
            // The int overload of Random.Range excludes the upper bound, so only the six filled
            // entries 0 to 5 of the 30-slot array can be chosen.
            int i = Random.Range(0, 6);
            CopyOb.GetComponent<Text>().text = ex[i];
            CopyOb.GetComponent<RectTransform>().sizeDelta = new Vector2(CopyOb.GetComponent<Text>().preferredWidth, 0);
        }
        if (CopyOb != null)
        {
            CopyOb.GetComponent<RectTransform>().anchorMax -= new Vector2(0.04f, 0);
            CopyOb.GetComponent<RectTransform>().anchorMin -= new Vector2(0.04f, 0);
        }
        // Starting from anchorMin.x of 1 and moving 0.04 per call, the value first drops below
        // -1.6 after about 66 calls, roughly 53 seconds at 0.8 seconds each.
        if (CopyOb.GetComponent<RectTransform>().anchorMin.x < -1.6f)
        {
            Destroy(CopyOb);
            CopyOb = null;
        }
    }

    public void txt()
    {
        ex[0] = "消費アイテムは装備しないと使えないよ";
        ex[1] = "実は戦闘中に装備の変更や購入ができるよ.時間に余裕があれば回復アイテムを買ったり装備したりできるよ";
        ex[2] = "戦闘中にステータスの変更ができるよ.時間はないけどボス前にはステータスを調整しよう";
        ex[3] = "設定から音量の調整やゲームの説明を見ることができるよ";
        ex[4] = "スキルの中でも回復に関するものは特に有用なので見かけたらぜひ使ってみよう";
        ex[5] = "ステージを進めてすごく遠くに出発するとスタミナの消費がちょっと多くなるよ";
    }
}
