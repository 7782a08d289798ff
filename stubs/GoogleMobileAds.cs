// Stand-in for the Google Mobile Ads plugin: no network and nothing drawn, only what src/ and the
// host call. An ad loads at once, and a reward video is watched to its end.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { BottomRight }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        /// <summary>
        /// The banner shows as soon as it loads; there is no screen to draw it on.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
        }
    }

    public class InterstitialAd
    {
        /// <summary>
        /// How many interstitials were shown in this run, for the host.
        /// </summary>
        public static int shown;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public void Show()
        {
            if (loaded)
            {
                shown++;
                loaded = false;
            }
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        bool loaded;

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
        }

        /// <summary>
        /// Plays the loaded video to its end: the reward, then the close. Nothing when none is
        /// loaded.
        /// </summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
