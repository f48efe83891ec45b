/*
 * Shared types for the Audience Network bridge: banner size choices, callback delegates for
 * banner, interstitial and native ads, and an internal settings interface. AdSize members take the
 * implicit values 0, 1 and 2 in declaration order. Each ad kind has a public parameterless success
 * callback and a public string error callback, plus internal versions that add a leading int
 * uniqueId.
 */
using System;

namespace AudienceNetwork
{
    /// <summary>
    /// An enum that represents the possible ad sizes for banner ads.
    /// </summary>
    public enum AdSize
    {
        /// <summary>
        /// The ad size for a 320x50 banner ad.
        /// </summary>
        BANNER_HEIGHT_50,

        /// <summary>
        /// The ad size for a 728x90 banner ad.
        /// </summary>
        BANNER_HEIGHT_90,

        /// <summary>
        /// The ad size for a 300x250 banner ad.
        /// </summary>
        RECTANGLE_HEIGHT_250,
    }

    /// <summary>
    /// Delegate for adView that has loaded successfully.
    /// </summary>
    public delegate void FBAdViewBridgeCallback();

    /// <summary>
    /// Delegate for adView that has encountered an error.
    /// </summary>
    /// <param name="error">The error .</param>
    public delegate void FBAdViewBridgeErrorCallback(string error);

    /// <summary>
    /// Same as the public error callback plus a leading uniqueId, so one handler can receive events
    /// for several ad objects and tell them apart.
    /// </summary>
    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);

    /// <summary>
    /// Success counterpart that carries only the uniqueId.
    /// </summary>
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);

    /// <summary>
    /// Delegate for interstitial ad view that has loaded successfully.
    /// </summary>
    public delegate void FBInterstitialAdBridgeCallback();

    /// <summary>
    /// Delegate for interstitial ad that has encountered an error.
    /// </summary>
    /// <param name="error">The error .</param>
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);

    /// <summary>
    /// Interstitial version of the same id-first error callback.
    /// </summary>
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);

    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);

    /// <summary>
    /// Delegate for native ad view that has loaded successfully.
    /// </summary>
    public delegate void FBNativeAdBridgeCallback();

    /// <summary>
    /// Delegate for native ad that has encountered an error.
    /// </summary>
    /// <param name="error">The error .</param>
    public delegate void FBNativeAdBridgeErrorCallback(string error);

    /// <summary>
    /// Native-ad version of the same id-first error callback.
    /// </summary>
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);

    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);

    /// <summary>
    /// Delegate for native ad that has calculated validation.
    /// </summary>
    /// <param name="success">If set to <c>true</c> success.</param>
    public delegate void FBNativeAdHandlerValidationCallback(bool success);

    /// <summary>
    /// An interface for a bridge object that gathers configuration information.
    /// </summary>
    internal interface IAdSettingsBridge
    {
        /// <summary>
        /// Add a device as a test device. Any device added will receive test ads for all placements in your app.
        /// </summary>
        /// <param name="deviceID">Device ID.</param>
        void addTestDevice(string deviceID);

        /// <summary>
        /// Set the url prefix to use when making ad requests.
        /// </summary>
        /// <param name="urlPrefix">URL prefix.</param>
        void setUrlPrefix(string urlPrefix);
    }
}
