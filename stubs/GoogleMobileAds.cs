// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): an ad service can't be reached here.
// An ad loads at once and "shows" by printing; a rewarded video rewards, then closes. With the setting
// ADS_NO_FILL=1 no ad loads.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }
    public class AdFailedToLoadEventArgs : EventArgs { }

    public abstract class Ad
    {
        protected bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public bool IsLoaded() => loaded;

        internal virtual void Forget()
        {
            loaded = false;
            OnAdLoaded = null;
            OnAdFailedToLoad = null;
            OnAdClosed = null;
        }

        protected void Load(string adUnitId)
        {
            loaded = Environment.GetEnvironmentVariable("ADS_NO_FILL") != "1";
            Console.WriteLine("[ads] load " + adUnitId + (loaded ? "" : ": no fill"));
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
        }

        protected void Close()
        {
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : Ad
    {
        readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => Load(adUnitId);
        public void Show()
        {
            Console.WriteLine("[ads] interstitial shown");
            Close();
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        internal override void Forget()
        {
            base.Forget();
            OnAdRewarded = null;
        }
        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);
        public void Show()
        {
            Console.WriteLine("[ads] rewarded video shown");
            OnAdRewarded?.Invoke(this, new Reward());
            Close();
        }
    }
}
