/*
 * Checks the ad and store behaviour through the log lines the ad code writes. The menu's banner is
 * requested and then destroyed when play starts. An interstitial shows its panel and stops time
 * until its request fails. A saved AdsStop flag keeps every ad away. A store that accepts the
 * payment sets the flag and saves it.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Prefix of every banner log line; assertions add the event text to it.
    /// </summary>
    const string Banner = "Banner ad YOUR_ADMOB_BANNER_UNIT_ID: ";

    /// <summary>A store that takes the payment: the purchase goes straight to the game.</summary>
    class PaidStore : IStoreController
    {
        /// <summary>
        /// Billing instance that each purchase is handed back to.
        /// </summary>
        readonly Billing billing;

        public PaidStore(Billing billing) { this.billing = billing; }

        /// <summary>
        /// One ads-remove product, so the store offers only that purchase.
        /// </summary>
        public ProductCollection products { get; } = new ProductCollection(new[] { new Product(new ProductDefinition(Billing.AdsRemove, ProductType.Consumable), true) });

        public void InitiatePurchase(Product product)
        {
            // The purchase is processed inside this call, with no payment step that could be
            // declined.
            billing.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }

    [Fact]
    public void BannerInTheMenuIsHiddenInMainAndAnInterstitialCoversItsLoading()
    {
        StartGame();
        Player.Frame();
        // One frame after the menu loads, the banner has been requested and its failure logged.
        Assert.Contains(Banner + "request failed: No fill", Log);
        Click("PlayButton");
        Player.Frame();
        // Loading the play scene destroys the menu's banner.
        Assert.Contains(Banner + "destroyed", Log);

        AdsManager.GetInstance().ShowInterstitial();
        Assert.NotNull(Find("ShowAdPanel(Clone)"));
        // The ad panel and the paused time are in place before the request has answered.
        Assert.Equal(0f, Time.timeScale);
        Player.Frame();
        Assert.Contains("Interstitial ad YOUR_ADMOB_INTERSTITIAL_UNIT_ID: request failed: No fill", Log);
        Assert.Null(Find("ShowAdPanel(Clone)"));
        // Once the request fails, the panel is removed and time runs again.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void NoAdsOnceAdsStopIsSaved()
    {
        // AdsStop is saved before start, so the game reads it while loading.
        StartGame(new PlayerData { CurrentLevel = 1, OpenedLevels = 1, TutorialLevel = 4, AdsStop = true, Sounds = true, TrapOpacity = 1f });
        Click("PlayButton");
        Player.Frame();
        AdsManager.GetInstance().ShowInterstitial();
        Assert.Null(Find("ShowAdPanel(Clone)"));
        Click("PauseButton");
        Player.Frames(2);
        Assert.NotNull(Find("PausePanel(Clone)"));
        // No banner, interstitial or video log line at all, even after pausing.
        Assert.DoesNotContain(Log, line => line.StartsWith("Banner") || line.StartsWith("Interstitial") || line.StartsWith("AdColony"));
    }

    [Fact]
    public void PaidPurchaseStopsTheAdsAndSavesIt()
    {
        StartGame();
        Player.Frame();
        Assert.Contains("Store: initialized with 1 product(s)", Log);
        // Swaps in the paying store after the game's own store has initialized, so the next
        // purchase succeeds.
        Billing.GetInstance().OnInitialized(new PaidStore(Billing.GetInstance()), null);

        Click("OptionsButton");
        Click("AdsStopButton");
        // Both the saved file and the static flag carry the purchase.
        Assert.True(Saved.AdsStop && AdsManager.AdsStop);
        Assert.Equal(0.3f, Alpha("AdsStopButton"));
        // The bought button is faded to 0.3 and no longer takes clicks.
        Assert.False(Find("AdsStopButton").GetComponent<CanvasGroup>().interactable);

        Click("CloseButton");
        Click("PlayButton");
        Player.Frame();
        Assert.True(Log.Contains(Banner + "destroyed"), "the menu's banner goes once ads are bought");
    }
}
