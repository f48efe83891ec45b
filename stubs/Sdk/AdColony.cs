// Stand-in for the AdColony SDK (AdColony): no ad is ever available, so a request is answered on
// the next frame with a log line only; OnRequestInterstitial and OnClosed are never raised.
using System;
using UnityEngine;

#pragma warning disable CS0067 // events no ad ever raises

namespace AdColony
{
    public class InterstitialAd
    {
    }

    public class AdOptions
    {
        public bool ShowPrePopup { get; set; }
        public bool ShowPostPopup { get; set; }
    }

    public class AppOptions
    {
        public AdOrientationType AdOrientation { get; set; }
    }

    public static class Ads
    {
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<InterstitialAd> OnClosed;

        public static void Configure(string appId, AppOptions options, params string[] zoneIds)
        {
            Debug.Log("AdColony: configured app " + appId + " with " + zoneIds.Length + " zone(s)");
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions options)
        {
            Player.NextFrame(() => Debug.Log("AdColony: no ad for zone " + zoneId));
        }

        public static void ShowAd(InterstitialAd ad)
        {
            Debug.Log("AdColony: no ad to show");
        }
    }
}
