// Stand-in for the Google Mobile Ads service: no network. LoadAd makes an ad loaded, Show prints a
// line naming the ad and uses it up. A rewarded video, once shown, is watched to the end: it raises
// OnAdRewarded and then OnAdClosed on the next frame, never inside Show. With watchedToEnd false it
// is closed early: OnAdClosed alone.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        readonly string unitId;
        bool loaded, destroyed;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { unitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = true; }

        public void Show()
        {
            if (loaded && !destroyed) Console.WriteLine("ad: banner shown (" + unitId + ")");
        }

        public void Hide() { }

        public void Destroy()
        {
            if (!destroyed) Console.WriteLine("ad: banner removed (" + unitId + ")");
            destroyed = true;
        }
    }

    public class InterstitialAd
    {
        readonly string unitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { unitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: interstitial shown (" + unitId + ")");
        }
    }

    /// <summary>One object for the whole program, as in the service.</summary>
    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public bool watchedToEnd = true;
        string unitId;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            unitId = adUnitId;
            loaded = true;
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: rewarded video shown (" + unitId + ")");
            new GameObject("rewarded video").AddComponent<Playback>().ad = this;
        }

        internal void Watched()
        {
            if (watchedToEnd) OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        class Playback : MonoBehaviour
        {
            public RewardBasedVideoAd ad;

            void Update()
            {
                Destroy(gameObject);
                ad.Watched();
            }
        }
    }
}
