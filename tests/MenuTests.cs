/*
 * Drives the menu panels through clicks and keys. The level selector pages through its buttons and
 * plays an opened level at once. Options take effect and are saved at once, and reset restores the
 * values that Play starts with. Pausing shows a banner each time, with a video only the first
 * time, and resuming destroys the banner. Escape closes an open panel, otherwise it opens the exit
 * panel, except for an ad panel.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The selector's button list; child 0 comes before the level buttons.
    /// </summary>
    static Transform Content { get { return Find("LevelSelectorPanel(Clone)/Content").transform; } }
    static string LevelText { get { return Find("CurrentLevelText").GetComponent<Text>().text; } }

    int Since(int from, string start)
    {
        // Counts the matching lines logged after index from, so each pause round is counted on its
        // own.
        return Log.Skip(from).Count(line => line.StartsWith(start));
    }

    [Fact]
    public void LevelSelectorShowsPagesAndPlaysAnOpenedLevelAtOnce()
    {
        // Level 1 is current and level 2 is opened.
        PlayLevel(1, 2);
        Click("LevelSelectorButton");
        // Level 1 is current, level 2 opened is shown as done, and level 3 is still closed.
        Assert.Equal(new[] { "CurrentLevelButton(Clone)", "DoneLevelButton(Clone)", "UnOpenedButton(Clone)" },
            Enumerable.Range(1, 3).Select(i => Content.GetChild(i).name));

        string[] pages = { "But_10", "But_15", "But_20", "But_25", "But_30" };
        // Walks from the last page back to the first, so the first page is selected when the loop
        // ends.
        for (int page = 4; page >= 0; page--)
        {
            Click(pages[page]);
            Assert.Equal(22, Content.childCount);
            // Each page holds 21 level buttons after child 0, so page p starts at level 21p+1;
            // page 4 starts at 85.
            Assert.Equal(21 * page + 1, Content.GetChild(1).GetComponent<LevelButton>().Level);
            // The selected page's button is tinted (4,4,4).
            Assert.Equal(new Color32(4, 4, 4, 255), (Color32)Find(pages[page]).GetComponent<Image>().color);
        }

        Click("UnOpenedButton(Clone)");
        // A closed level's button does nothing and leaves the panel open.
        Assert.NotNull(Find("LevelSelectorPanel(Clone)"));
        Click("DoneLevelButton(Clone)");
        Player.Frame();
        Assert.Null(Find("LevelSelectorPanel(Clone)"));
        Assert.Equal((2, "2"), (Saved.CurrentLevel, LevelText));
        // Picking an opened level during play saves it and loads it at once; level 2 has two
        // traps.
        Assert.Equal(2, Game.TrapManager.TrapGameObjects.Count);
    }

    [Fact]
    public void LevelChosenInTheMenuIsTheOnePlayStarts()
    {
        StartGame(new PlayerData { CurrentLevel = 1, OpenedLevels = 2, TutorialLevel = 4, Sounds = true, TrapOpacity = 1f });
        Click("LevelSelectorButton");
        Click("DoneLevelButton(Clone)");
        // Picked from the menu, the level is saved but the scene stays Menu until Play is clicked.
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Click("PlayButton");
        Player.Frame();
        Assert.Equal("2", LevelText);
    }

    [Fact]
    public void OptionsAreAppliedAndSavedAndTheUnpaidPurchaseChangesNothing()
    {
        PlayLevel(2);
        Click("OptionsButton");
        Click("soundButton");
        Click("MovementEffectButton");
        // Each toggle is saved as it is clicked, and trap fading follows the movement-effect
        // setting.
        Assert.False(Saved.Sounds || Saved.FadeEffect || TrapManager.FadeEffect);
        Assert.Equal("Off", Find("soundButton/Text").GetComponent<Text>().text);

        Player.SetSlider("GridOpacity/Slider", 0.5f);
        Player.SetSlider("TrapOpacity/Slider", 0.25f);
        // Slider changes apply on the following frames.
        Player.Frames(2);
        Assert.Equal((0.5f, 0.25f), (Saved.GridOpacity, Saved.TrapOpacity));
        // Grid opacity goes into the alpha of each square's texture, and trap opacity into each
        // trap's renderer colour.
        Assert.All(Game.MapManager.CurrentMapGrid.SquareGameObjects, s => Assert.Equal(0.5f, s.GetComponent<SpriteRenderer>().sprite.texture.GetPixel(1, 1).a));
        Assert.All(Game.TrapManager.TrapGameObjects, t => Assert.Equal(0.25f, t.GetComponent<SpriteRenderer>().color.a));

        Click("AdsStopButton");
        // The real store declines the payment; the failure is logged and AdsStop stays off.
        Assert.Contains("Store: purchase of 'ads_remove' failed: PaymentDeclined", Log);
        Assert.False(Saved.AdsStop || AdsManager.AdsStop);

        Click("ResetButton");
        Assert.True(Saved.Sounds && Saved.FadeEffect);
        // Reset writes the same defaults that Play uses and turns the sound effects back on as
        // well.
        Assert.True(AudioManager.AllowSFX, "reset turns the sound effects back on");
        Assert.Equal((0.11764f, 1f), (Saved.GridOpacity, Saved.TrapOpacity));
        Assert.All(Game.TrapManager.TrapGameObjects, t => Assert.Equal(1f, t.GetComponent<SpriteRenderer>().color.a));

        Click("CloseButton");
        Player.Frame();
        Assert.Null(Find("OptionsPanel(Clone)"));
    }

    [Fact]
    public void PauseShowsThePanelAVideoOnceAndABannerThatResumeDestroys()
    {
        // The video shows once per run through a private static flag, which is cleared here so
        // earlier tests do not change the result.
        typeof(UI_Buttons).GetField("videoShown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        PlayLevel(1);
        for (int pause = 0; pause < 2; pause++)
        {
            int from = Log.Count;
            Click("PauseButton");
            Player.Frames(2);
            Assert.Equal(0f, Time.timeScale);
            Assert.NotNull(Find("PausePanel(Clone)"));
            // The video ad is tried on the first pause only: one attempt, then none.
            Assert.Equal(1 - pause, Since(from, "AdColony: no ad"));
            // Each pause requests a new banner.
            Assert.Equal(1, Since(from, "Banner ad YOUR_ADMOB_BANNER_UNIT_ID: request failed: No fill"));

            from = Log.Count;
            Click("ResumeButton");
            Player.Frame();
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Find("PausePanel(Clone)"));
            // Each resume destroys the banner that pause made.
            Assert.Equal(1, Since(from, "Banner ad YOUR_ADMOB_BANNER_UNIT_ID: destroyed"));
        }

        Click("PauseButton");
        Click("MainMenuButton");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // Leaving to the menu from the paused game sets time back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EscapeClosesTheOpenPanelElseOpensTheExitPanel()
    {
        StartGame();
        Click("OptionsButton");
        Key(KeyCode.Escape, 1);
        Assert.Null(Find("OptionsPanel(Clone)"));
        // Escape with the options panel open closes that panel and opens nothing else.
        Assert.Null(Find("ExitPanel(Clone)"));

        Key(KeyCode.Escape, 1);
        Click("CancelButton");
        Assert.Null(Find("ExitPanel(Clone)"));
        Key(KeyCode.Escape, 1);
        Key(KeyCode.Escape, 1);
        // A second Escape closes the exit panel that the first one opened.
        Assert.Null(Find("ExitPanel(Clone)"));

        Key(KeyCode.Escape, 1);
        Click("ExitButton");
        // Exit quits the player.
        Assert.True(Player.HasQuit);
    }

    [Fact]
    public void EscapeLeavesAnAdPanelOpen()
    {
        StartGame();
        UI_Buttons.Me.ShowPanel(UI_Buttons.Me.AdsPanel);
        Key(KeyCode.Escape, 1);
        Assert.NotNull(Find("ShowAdPanel(Clone)"));
        // Escape neither closes the ad panel nor opens the exit panel.
        Assert.Null(Find("ExitPanel(Clone)"));
    }
}
