// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): there is no ad network here, so no ad ever
// fills. LoadAd raises OnAdFailedToLoad ("No fill") on the next frame; nothing is raised after Destroy.
using System;
using UnityEngine;

#pragma warning disable CS0067 // events an unfilled ad never raises

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// InterstitialAd and BannerView each wrap an UnfilledAd, whose scheduled failure callback is
    /// dropped if Destroy comes first. Show only logs a line.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();

        private AdSize()
        {
        }
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class InterstitialAd
    {
        private readonly UnfilledAd ad;

        public InterstitialAd(string adUnitId)
        {
            ad = new UnfilledAd("Interstitial ad " + adUnitId);
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            ad.Load(args => OnAdFailedToLoad?.Invoke(this, args));
        }

        public void Show()
        {
            Debug.Log(ad.Name + ": not loaded, nothing shown");
        }

        public void Destroy()
        {
            ad.Destroy();
        }
    }

    public class BannerView
    {
        private readonly UnfilledAd ad;

        /// <summary>
        /// Size and position are ignored here, whereas the real BannerView uses them to size and
        /// place the banner.
        /// </summary>
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            ad = new UnfilledAd("Banner ad " + adUnitId);
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            ad.Load(args => OnAdFailedToLoad?.Invoke(this, args));
        }

        public void Destroy()
        {
            ad.Destroy();
        }
    }

    internal class UnfilledAd
    {
        private bool destroyed;

        internal UnfilledAd(string name)
        {
            Name = name;
        }

        internal string Name { get; }

        internal void Load(Action<AdFailedToLoadEventArgs> raiseFailed)
        {
            Player.NextFrame(() =>
            {
                if (destroyed)
                {
                    return;
                }
                Debug.Log(Name + ": request failed: No fill");
                raiseFailed(new AdFailedToLoadEventArgs { Message = "No fill" });
            });
        }

        internal void Destroy()
        {
            if (!destroyed)
            {
                destroyed = true;
                Debug.Log(Name + ": destroyed");
            }
        }
    }
}
