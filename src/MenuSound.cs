/*
 * Loads the menu select clip once at start and plays it as a one-shot through efAudio.isHd's SE
 * source on each click.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuSound : MonoBehaviour
{

	// SEを再生する際に使うAudioSource
	public AudioSource SEaudioSource;
	public AudioClip MenuSelect;
	// Use this for initialization
	void Start()
	{
		// プレハブから生成されたAudioSourceのAudio Clipにあらかじめ
		// プリハブに登録してあるものを読み込んで登録しておく。
		this.MenuSelect = Resources.Load("Sounds/SE/select") as AudioClip;

	}

	public void onclickSound()
	{
		this.SEaudioSource = efAudio.isHd.SEaudioSource;
		// SEを再生
		SEaudioSource.PlayOneShot(MenuSelect);
	}
}
