/*
 * Saved system record: tutorial flag, tick timestamps, running totals, audio volumes and library
 * flags. LibraryItemChk is sized from Item.InstanceNo at construction, and Data grows it when a
 * loaded save is shorter.
 */
using UnityEngine;

[System.Serializable]
public class SYS
{
    public int TutrialCheck = 0;

    public long StopTime=0;

    public long startDate = 0;

    public long sumplaytime = 0;

    public long playstarttime = 0;

    public long sumpEnemydeath = 0;

    public long sumGold = 0;

    public long sumDist = 0;

    public int overAd = 0;

    public int whousecheck = 0;

    public int[] LibraryChk = new int[100];
    public int[] LibraryItemChk = new int[Item.InstanceNo];

    public float BGMvolume = 0.7f;
    public float SEvolume = 0.7f;
    public int speedchk = 1;

    public SYS()
    {
        for(int i=0; i<100; i++)
        {
            LibraryChk[i] = 0;
        }
        for (int i = 0; i < Item.InstanceNo; i++)
        {
            LibraryItemChk[i] = 0;
        }
    }
}
