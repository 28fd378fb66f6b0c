using UnityEngine;

public class CloseApp : MonoBehaviour {

    // アプリが閉じられたときに自動的に呼ばれる
    void OnApplicationPause(bool pauseStatus)
    {
        // On pause the stop time is kept in whole seconds.
        if (pauseStatus == true)
        {
            //quit_time値を保存
            Data.system.StopTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;
            SaveLoad.Save();
        }
        // On resume stamina recovery is applied for the time spent away.
        if (pauseStatus == false)
        {
            MainMgr.StaminaHeal();
        }
    }

    /// <summary>
    /// Quit saves the same way as pause so the stop time is stored either way.
    /// </summary>
    void OnApplicationQuit()
    {
        Data.system.StopTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;
        SaveLoad.Save();
    }
}
