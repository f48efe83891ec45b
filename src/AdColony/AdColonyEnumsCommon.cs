/*
 * Enumerations shared by the AdColony plugin: ad orientation, service status, alert and push
 * notification flags, zone kinds and purchase engagement kinds. Members with explicit values keep
 * stable numbers. Status Unknown is 0, which is also the default of an unset field of that type.
 * The two notification enums are marked Flags, so their members can be combined with bitwise OR,
 * and None at 0 means no bits are set.
 */
namespace AdColony
{
    /// <summary>
    /// Orientation type.
    /// </summary>
    public enum AdOrientationType
    {
        /// <summary>
        /// Only show ad in portrait mode.
        /// </summary>
        AdColonyOrientationPortrait = 0,

        /// <summary>
        /// Only show ad in landscape mode.
        /// </summary>
        AdColonyOrientationLandscape = 1,

        /// <summary>
        /// Only show ad in any orientation.
        /// </summary>
        AdColonyOrientationAll = 2,
    };

    /// <summary>
    /// AdColony system status types.
    /// </summary>
    public enum PubServicesStatusType
    {
        /// <summary>
        /// Status not yet set or unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Not available for this device.
        /// </summary>
        Unavailable = 1,

        /// <summary>
        /// Service connecting.
        /// </summary>
        Connecting = 2,

        /// <summary>
        /// Service connected and available.
        /// </summary>
        Available = 3,

        /// <summary>
        /// Service connected but disabled/hidden.
        /// </summary>
        Invisible = 4,

        /// <summary>
        /// Service connected and available but may not show ads due to maintenance.
        /// </summary>
        Maintenance = 5,

        /// <summary>
        /// Service connected and available but are showing of ads disabled (for monetization).
        /// </summary>
        Disabled = 6,

        /// <summary>
        /// Service connected and available but banned from serving ads.
        /// </summary>
        Banned = 7,
    }

    /// <summary>
    /// AdColony alert notification types.
    /// </summary>
    [System.Flags]
    public enum PubServicesNotificationType
    {
        /// <summary>
        /// No alerts.
        /// </summary>
        None = 0,

        /// <summary>
        /// Toast notifications for when users need to be aware of a developer maintenance break, 
        /// and a time estimate for when the app will return.
        /// </summary>
        Toast = 1,

        /// <summary>
        /// Alerts that a user gets for a maintenance change on the server.
        /// </summary>
        Modal = 2,
    }

    /// <summary>
    /// Push notification permissions.
    /// </summary>
    [System.Flags]
    public enum PubServicesPushNotificationType
    {
        /// <summary>
        /// Notify user of new rewards but with no badge and no sound.
        /// </summary>
        None = 0,

        /// <summary>
        /// Notify the user of new rewards with a badge.
        /// </summary>
        Badge = 1,

        /// <summary>
        /// Notify the user of new rewards with a sound.
        /// </summary>
        Sound = 2,

        /// <summary>
        /// Notify user of new rewards with an alert but no badge/sound.
        /// </summary>
        Alert = 4,
    }

    /// <summary>
    /// AdColony zone type.
    /// </summary>
    public enum AdZoneType {
        /// <summary>
        /// There are no explicit values, so members are numbered from 0 in declaration order:
        /// Interstitial 0, Banner 1, Native 2. Inserting or reordering members changes the number
        /// of anything stored or passed as an int.
        /// </summary>
        AdColonyZoneTypeInterstitial,
        AdColonyZoneTypeBanner,
        AdColonyZoneTypeNative,
    }

    /// <summary>
    /// In-app purchase engagement type.
    /// </summary>
    public enum AdsIAPEngagementType {
        /// <summary>
        /// These are also numbered implicitly: EndCard 0, Overlay 1. There is no None member, so an
        /// unset field reads as EndCard.
        /// </summary>
        AdColonyIAPEngagementEndCard,
        AdColonyIAPEngagementOverlay,
    };
}
