using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Possible types of native ads. Each platform implements a different set of native ad types.
    /// iOS has a primary, app-install ad type, while Android has the more flexible custom ad type.
    /// If you are an Android-only app, consider using
    /// GoogleMobileAds.Api.NativeAdType.CustomTemplate.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A native ad type specifically designed with branding and customizability in mind. All
        /// image loading is in the hands of the publisher.
        /// </summary>
        CustomTemplate,
    }
}
