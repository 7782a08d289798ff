// Stand-in for the Google Mobile Ads plugin: no network and nothing drawn, only what src/ and the
// host call. An ad loads at once, an interstitial is closed at the end of the frame that shows it,
// and a reward video is watched to its end.
using System;
using System.Collections.Generic;
using UnityEngine;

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
        /// <summary>
        /// The banners loaded and not yet destroyed, which outlive the scene that made them.
        /// </summary>
        public static HashSet<BannerView> onScreen = new HashSet<BannerView>();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        /// <summary>
        /// The banner shows as soon as it loads; there is no screen to draw it on.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            onScreen.Add(this);
        }

        public void Destroy()
        {
            onScreen.Remove(this);
        }
    }

    public class InterstitialAd
    {
        /// <summary>
        /// How many interstitials were seen to their close in this run, for the host.
        /// </summary>
        public static int shown;
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        /// <summary>
        /// The loaded ad is seen to the end of the frame, when the player closes it; one destroyed
        /// before then is torn down unseen.
        /// </summary>
        public void Show()
        {
            if (loaded)
            {
                Engine.nextFrame += Close;
                loaded = false;
            }
        }

        void Close()
        {
            shown++;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
            Engine.nextFrame -= Close;
        }
    }

    public class Reward : EventArgs
    {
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
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
