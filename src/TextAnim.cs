/*
 * gen clones a template Text under the same parent, sets its string, and doubles its scale when
 * userAttack is positive. The clone's Update destroys it once its Animator's first layer passes
 * one full play, that is, when normalizedTime goes above 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAnim : MonoBehaviour {

    static TextAnim isHd;

    void Update()
    {
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0)
        {
            Destroy(this.gameObject);
        }
    }

    public static void gen(string s, Text tx,int userAttack)
    {
        GameObject go = Instantiate(tx.gameObject);
        go.GetComponent<RectTransform>().SetParent(tx.transform.parent, false);
        isHd = go.GetComponent<TextAnim>();
        go.SetActive(true);
        go.GetComponent<Text>().text = s;

        if (userAttack > 0)
        {
            RectTransform rt = go.GetComponent<RectTransform>();
            rt.localScale = rt.localScale * 2;
        }

    }
}
