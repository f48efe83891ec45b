/*
 * Native ad loader contract: LoadAd starts a request, and outcomes arrive through its failure or
 * loaded events.
 */
using System;

namespace GoogleMobileAds.Common
{
    using Api;
    internal interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
