/*
 * Shows a combatant's status and element icons by cloning template images. AddCond and AddEl clone
 * a template, load its sprite from Resources, place the clone under the template's parent and
 * reveal the label. Clear destroys everything there except the templates and hides both labels.
 */
using UnityEngine;

    public class BattleIconBar : MonoBehaviour
    {
        public GameObject ElementBar;
        public GameObject ConditionBar;
        public GameObject ElementText;
        public GameObject ConditionText;

        public void AddCond(int i)//状態異常をアイコン化
        {
            ConditionText.SetActive(true);
            GameObject Obj = Instantiate(ConditionBar);
            // Condition indexes map to sprites 0→2, 2→4 and 3→5; any other index loads skill0.
            int k = 0;
            if (i == 0)//狂化
            {
                k = 2;
            }
            if (i == 2)//封印
            {
                k = 4;
            }
            if (i == 3)//鈍間
            {
                k = 5;
            }
            
            Obj.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Sprites/battleicon/skill" + k);
            //スプライトをセットしている
            Obj.GetComponent<RectTransform>().SetParent(ConditionBar.GetComponent<RectTransform>().parent);
            //ここで親子関係を再度定義
            Obj.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
            Obj.SetActive(true);
         }

        public void AddEl(int i)//属性をアイコン化
        {
            ElementText.SetActive(true);
            GameObject Obj = Instantiate(ElementBar);
            Obj.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("Sprites/battleicon/element" + i);
            Obj.GetComponent<RectTransform>().SetParent(ElementBar.GetComponent<RectTransform>().parent);
            // SetParent keeps world scale by default, so the local scale is reset to 1 to match
            // the layout.
            Obj.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
            Obj.SetActive(true);
        }
        

        public void Clear()
        {
            // Destroy takes effect at the end of the frame, so old icons stay in the hierarchy
            // until then, even if new ones are added right after Clear.
            foreach (Transform n in ElementBar.transform.parent)
            {
                if (n.gameObject != ElementBar)
                {
                    Destroy(n.gameObject);
                }
            }
            foreach (Transform n in ConditionBar.transform.parent)
            {
                if (n.gameObject != ConditionBar)
                {
                    Destroy(n.gameObject);
                }
            }
        ElementText.SetActive(false);
        ConditionText.SetActive(false);
    }
    }
