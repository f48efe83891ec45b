/*
 * Contract for a native express ad view. The view is created with a unit id and a size, placed
 * either at a preset position or at x and y coordinates. It is then loaded with a request and
 * shown, hidden or destroyed. Loading, opening, closing and leaving the app are reported through
 * the five events.
 */
using System;

namespace GoogleMobileAds.Common
{
    using Api;
    internal interface INativeExpressAdClient
    {
        // Callback when a banner ad is received successfully.
        event EventHandler<EventArgs> OnAdLoaded;

        // Callback when a banner ad is failed to receive.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Callback when a full screen view is to be presented.
        event EventHandler<EventArgs> OnAdOpening;

        // Callback when the full screen view is dismissed.
        event EventHandler<EventArgs> OnAdClosed;

        // Callback when the app will be leaving the application (for example,
        // to go to the browser).
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize,
                                       AdPosition position);

        /// <summary>
        /// Overload that places the view at explicit x and y coordinates instead of a preset
        /// AdPosition.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x,
                                       int y);

        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    }
}
