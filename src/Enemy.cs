/*
 * Enemy table whose InstanceNo En entries are all created in the constructor.
 */
using UnityEngine;

[System.Serializable]
public class Enemy{

    [System.NonSerialized]
    public static int InstanceNo = 91;

    public En[] Enlist = new En[InstanceNo];

    public Enemy()
    {
        for (int i = 0; i < InstanceNo; i++)
        {
            Enlist[i] = new En();
        }
    }

}
