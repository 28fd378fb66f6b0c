/*
 * Runs a bottom smart banner and a rewarded video through the Google Mobile Ads plugin, and
 * restores stamina when a video reward arrives. Start keeps the component in the static isHd and
 * requests both ads. Closing a video requests the next one. A load failure shows an alert and
 * starts a coroutine that checks reachability every 30 seconds before reloading.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Takes a Type and keeps nothing, so it only marks whatever it is applied to.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}

public class AdmobMgr : MonoBehaviour
{
    /// <summary>
    /// Kept so BannerHide and BannerShow can act on it; they do nothing while it is null.
    /// </summary>
    private BannerView bannerView;
    public RectTransform Tab;
    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// RequestRew runs again after every close and retry on the shared instance, so this flag stops
    /// the handlers being added more than once; without it, one reward would restore stamina and
    /// show the alert several times.
    /// </summary>
    private bool rewardBasedEventHandlersSet = false;
    public static AdmobMgr isHd;
    public int chkenum = 0;

    // Use this for initialization
    void Start()
    {
        isHd = GetComponent<AdmobMgr>();

        // RewardBasedVideoAdの初回登録
        RequestBanner();
        RequestRew();
    }
    // 動画広告呼び出し
    void RequestRew()
    {
        // IDの文字を英数の半角にする
        string adUnitId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().Build();
        // ビデオ広告をロードして準備する
        rewardBasedVideo.LoadAd(request, adUnitId);

        if (!rewardBasedEventHandlersSet)
        {
            // 実行中に渡す変数を登録する
            rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;// we want reward user.
            rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoRewardedClosed; // we want to reload ad;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoRewardedFailed;
            rewardBasedEventHandlersSet = true;
        }
    }
    // Requests a Banner ad. バナー広告呼び出し
    void RequestBanner()
    {
        // IDの文字を英数の半角にする
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void BannerHide()//バナー広告を隠す
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
    public void BannerShow()//バナー広告を表示する
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }
    public void LoadMovieStart()//動画広告呼び出し
    {
        // Does nothing if no video has finished loading yet.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {//広告を見た時の挙動
        AlertView.Create(1, string.Empty, "視聴完了しました.スタミナを回復します");

        // Stamina is set to 7, not increased, and its heal timer is reset.
        Data.D_Play.StaminaHealTime = 0;
        Data.D_Play.Stamina = 7;

    }

    public void HandleRewardBasedVideoRewardedClosed(object sender, EventArgs args)
    {//広告を見終わってから次の広告を呼び出す(footerを推奨)
        RequestRew();
    }
    public void HandleRewardBasedVideoRewardedFailed(object sender, AdFailedToLoadEventArgs args)
    {//接続が悪いとき
        AlertView.Create(1, string.Empty, "ロードに失敗しました.通信環境の良いところでやり直してください");
        // Each failure starts another coroutine alongside any already waiting, and each one resets
        // the shared chkenum.
        StartCoroutine(_waitConnectReward());
    }
    IEnumerator _waitConnectReward()//ネットに再接続
    {
        chkenum = 0;
        //         状態ネットに再接続しないループ
        while (true)
        {
            // x秒待ってからループはじめにリターン
            yield return new WaitForSeconds(30);
            chkenum++;
            // chkenum counts this retry's checks, so a reload happens only while it is below 2.
            if (Application.internetReachability != NetworkReachability.NotReachable && chkenum < 2)
            {
                RequestRew();//次の広告を呼び出す(footerを推奨)
                break;
            }
        }
    }

}
