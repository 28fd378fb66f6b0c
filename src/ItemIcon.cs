/*
 * Shows an item's sprite and rarity frame. setItem loads the sprite by item number and shows only
 * the boxParent child that matches the item's rarity; removeItem clears the sprite and hides every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemIcon : MonoBehaviour
{
    public Image img;
    public RectTransform boxParent;

    public void setItem(int itemNo)
    {
        //アイテム画像ロード
        img.sprite = Resources.Load<Sprite>("Sprites/ItemIcon/" + itemNo);
        //アイテムレアリティ設定
        //すべて非表示に
        foreach (Transform box in boxParent.transform)
        {
            box.gameObject.SetActive(false);
        }
        //レアリティに応じた一つ目表示
        int rareNum = Data.D_Item.Itemlist[itemNo].rare;
        // The rarity value is used directly as a child index, so boxParent's children must be
        // ordered by rarity; for example, rare 2 shows the third child.
        boxParent.transform.GetChild(rareNum).gameObject.SetActive(true);
    }

    public void removeItem()
    {
        img.sprite = null;
        //すべて非表示に
        foreach (Transform box in boxParent.transform)
        {
            box.gameObject.SetActive(false);
        }
    }
}
