/*
 * Shows the end-of-run result window. CreateResult instantiates the ResultCanvas prefab and stores
 * the RunRes kind in type. Start finds the Fade under the canvas, applies a mask texture and fades
 * in over 0.3 s. The fade-in callback shows the window and fills in the stage name, the distance
 * reached, the gold and the dropped items from MainMgr. Clear and Return list the drops, while
 * Over shows only a message. Onclick hides the window, resets the run distance, returns to the
 * main menu and destroys the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultMgr : MonoBehaviour {
    public Text ex;
    public Text Gold;
    public Text DropItem;
    public Fade fade;
    int type;

	// Use this for initialization
	void Start (){
        // The Fade component sits two children deep under this canvas, and the result window is
        // the first child below it.
        fade = GetComponent<RectTransform>().GetChild(0).GetChild(0).GetComponent<Fade>();
        fade.GetComponent<FadeImage>().UpdateMaskTexture(Resources.Load("Sprites/Mask/mask3") as Texture);

        //---フェード--------
        fade.FadeIn(0.3f, () => {
            GetComponent<RectTransform>().GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
            if (type == (int)RunRes.Clear)
            {
                ex.text = Data.D_Stage.Stagelist[MainMgr.isHd.stNo].name
                        + "を冒険し" + Data.D_Stage.NowDist + "mまで到達した";
                Gold.text = "" + MainMgr.isHd.tmpGold + "G";
                string s = string.Empty;
                // tmpDroplist holds item indices, and the first tmpdropno of them are listed one
                // per line.
                for(int i=0; i< MainMgr.isHd.tmpdropno; i++)
                {
                    s += Data.D_Item.Itemlist[MainMgr.isHd.tmpDroplist[i]].Itemname() + "\n";
                }
                DropItem.text = s;
            }
            else if (type == (int)RunRes.Over)
            {
                ex.text = Data.D_Stage.Stagelist[MainMgr.isHd.stNo].name
                        +"を冒険し" + Data.D_Stage.NowDist + "mで力尽きた.....\n" +
                          "前のステージに戻ってレベル上げとアイテムの収集をしよう";
                Gold.text = string.Empty;
                DropItem.text = string.Empty;
            }
            else if (type == (int)RunRes.Return)
            {
                ex.text = Data.D_Stage.Stagelist[MainMgr.isHd.stNo].name
                        +"を冒険し" + Data.D_Stage.NowDist + "mで帰還した";
                Gold.text = "" + MainMgr.isHd.tmpGold + "G";
                string s = string.Empty;
                for (int i = 0; i < MainMgr.isHd.tmpdropno; i++)
                {
                    // Return lists plain names, while Clear uses Itemname with its rarity marker.
                    s += Data.D_Item.Itemlist[MainMgr.isHd.tmpDroplist[i]].name + "\n";
                }
                DropItem.text = s;
            }
        });
        //---------------------
	}



    public void Onclick()
    {
        GetComponent<RectTransform>().GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);//window1をがふけ
        // Distance is cleared before going back to the menu, so the next run starts at 0.
        Data.D_Stage.NowDist = 0;
        MainMgr.isHd.BackMainMenu();
        Destroy(this.gameObject);
    }

    public static void CreateResult(int i)
    {
        GameObject gameObject = Instantiate(Resources.Load("Prefabs/ResultCanvas")) as GameObject;
        // type is set straight after Instantiate, before Unity calls Start, so the fade callback
        // sees the right result kind.
        gameObject.GetComponent<ResultMgr>().type = i;
    }
}
