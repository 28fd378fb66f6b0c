/*
 * Enemy record: Param stats plus drop numbers and a saved kill count.
 */
using UnityEngine;

[System.Serializable]
public class En : Param {

    [System.NonSerialized]
    public int DropItem1No = -1;

    [System.NonSerialized]
    public int DropItem2No = -1;

    [SerializeField]
    public int s_kill = 0;


}
