// Stand-in for the ad SDK's banner and rewarded video. No ad is fetched: a banner logs what it
// does, and a rewarded video answers its load on the next frame, failing while the host has the
// network off.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("ad: banner " + adUnitId + " loaded");
        }

        public void Show()
        {
            Debug.Log("ad: banner shown");
        }

        public void Hide()
        {
            Debug.Log("ad: banner hidden");
        }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        bool loaded;

        /// <summary>Answered on the next frame, as the SDK answers later.</summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            new GameObject("RewardBasedVideoAd").AddComponent<Answer>().ad = this;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Plays a loaded video at once.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("ad: video played");
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        class Answer : MonoBehaviour
        {
            public RewardBasedVideoAd ad;

            void Update()
            {
                Destroy(gameObject);
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    Debug.Log("ad: video failed to load");
                    ad.OnAdFailedToLoad?.Invoke(ad, new AdFailedToLoadEventArgs { Message = "No network" });
                    return;
                }
                Debug.Log("ad: video loaded");
                ad.loaded = true;
            }
        }
    }
}
