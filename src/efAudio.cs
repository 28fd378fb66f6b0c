using UnityEngine;

public class efAudio : MonoBehaviour
{
    public AudioSource SEaudioSource;
    public AudioSource audioSource;

    public AudioClip BGM;
    public AudioClip BattleBGM;
    public AudioClip Over;
    public AudioClip ClearBGM;

    public AudioClip MenuSelect;

    public AudioClip[] Selist = new AudioClip[3];

    public static efAudio isHd;

    void Start()
    {
        // AudioSourceコンポーネントを取得してオブジェクトにアタッチする.
        audioSource = gameObject.AddComponent<AudioSource>();
        // Music plays on a newly added AudioSource, while sound effects use the assigned
        // SEaudioSource.
        audioSource.clip = BGM;
        audioSource.Play();                 // 生成と同時に再生
        audioSource.loop = true;
        // isHd gives other classes this component; changeVolume then applies the saved volumes.
        isHd = GetComponent<efAudio>();
        changeVolume();
    }

    /// <summary>
    /// A message other than the four names keeps the current clip and restarts it from the
    /// beginning.
    /// </summary>
    public void ChangeBGM(string message)
    {
        if(message=="Over")
        {
            audioSource.clip = Over;
        }
        if (message == "Clear")
        {
            audioSource.clip = ClearBGM;
        }
        if (message == "Battle")
        {
            audioSource.clip = BattleBGM;
        }
        if (message == "BGM")
        {
            audioSource.clip = BGM;
        }
        audioSource.Play();
    }

    /// <summary>
    /// Reads the volumes from Data.system, so call it again after changing them.
    /// </summary>
    public void changeVolume()
    {
        audioSource.volume = Data.system.BGMvolume;
        SEaudioSource.volume = Data.system.SEvolume;
    }

    /// <summary>
    /// SENo indexes Selist, which has three slots (0 to 2).
    /// </summary>
    public void OnceSE(int SENo)
    {
        SEaudioSource.PlayOneShot(Selist[SENo]);
    }

    public void onclickMSE()
    {
        SEaudioSource.PlayOneShot(MenuSelect);
    }

}
