/*
 * Item table filled by index range: tools first, weapons from 30, guards from 100.
 */
using UnityEngine;

public class Item:It{

    [System.NonSerialized]
    public static int InstanceNo = 150;
    //0-30ツール
    //30-100武器
    //100-150防具
    public It[] Itemlist = new It[InstanceNo];
    

    public Item()
    {
        for (int i = 0; i < InstanceNo; i++)
        {
            Itemlist[i] = new It();
        }
    }
}
