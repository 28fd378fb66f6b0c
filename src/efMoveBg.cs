/*
 * Scrolls a background endlessly using two copies of one image. Each frame both images move left
 * by 0.1 local units. When Bg has moved a full width left, it is destroyed and Bg2 takes its
 * place. A fresh clone is then placed one width to Bg's right.
 */
using UnityEngine;
using UnityEngine.UI;

public class efMoveBg : MonoBehaviour
{
    public static MoveBg isHd;
    public Image Bg;
    public Image Bg2;
    // Start is called before the first frame update
    void Start()
    {
        isHd = GetComponent<MoveBg>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // The width is read before any swap. Because the clone copies Bg, both images share this
        // width.
        float width = Bg.GetComponent<RectTransform>().sizeDelta.x;
        if (Bg.GetComponent<RectTransform>().localPosition.x <= -width)
        {
            Destroy(Bg.gameObject);
            Bg = Bg2;
            Bg2 = null;
        }
        if (Bg2 == null)
        {
            GameObject newbg = Instantiate(Bg.gameObject, Bg.transform.parent);
            newbg.name = Bg.name;
            Bg2 = newbg.GetComponent<Image>();
            // Example: with Bg at x 0 and width 800, the clone is placed at x 800, so the two
            // images sit edge to edge.
            Bg2.GetComponent<RectTransform>().localPosition = Bg.GetComponent<RectTransform>().localPosition + new Vector3(width, 0, 0);
        }
        // The step is a fixed amount per frame, so the scroll speed depends on the frame rate.
        Bg.GetComponent<RectTransform>().localPosition -= new Vector3(0.1f, 0, 0);
        Bg2.GetComponent<RectTransform>().localPosition -= new Vector3(0.1f, 0, 0);
    }
}
