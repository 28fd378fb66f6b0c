/*
 * Plays a timed overlay. Each frame the bar slides 5 units left while the fade image's alpha rises
 * in 0.02 steps past 0.31, falls back to 0 and repeats; after count seconds, 1.9 by default, the
 * object destroys itself. Create spawns the prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bosseffect : MonoBehaviour {
	public RectTransform Bar;
	public Image Fade;
	public int mode=0;
	public float count=1.9f;

	void Update()
    {
        Bar.localPosition -= new Vector3(5.0f, 0, 0);
        if (Fade.color.a < 0.31f&&mode==0)
        {
            Fade.color += new Color(0, 0, 0, 0.02f);
        }
        else
        {
            mode = 1;
        }
        if (mode==1)
        {
            if(Fade.color.a > 0)
            {
                Fade.color -= new Color(0, 0, 0, 0.02f);
            }
            else
            {
                mode = 0;
            }
        }
        count -= Time.deltaTime;
        if (count < 0)
        {
            Destroythis();
        }
	}

    public static void Create()
    {
          UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Bosseffect"));
    }

    public void Destroythis()//画面から消える
    {
        Destroy(this.gameObject);
    }

}
