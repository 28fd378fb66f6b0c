/*
 * Stage table of InstanceNo Sta entries, plus the selected stage number and the current run
 * distance NowDist.
 */
using UnityEngine;

[System.Serializable]
public class Stage : Sta {

    [System.NonSerialized]
    public static int InstanceNo = 40;

    public int selectstageNo = 0;

    public int NowDist = 0;

    public Sta[] Stagelist = new Sta[InstanceNo];

    public Stage()
    {
        for (int i = 0; i < InstanceNo; i++)
        {
            Stagelist[i] = new Sta();
        }
    }

}
