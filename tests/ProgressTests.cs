/*
 * Plays levels through with PlayTest's routes to check progress. Collecting every egg opens the
 * end point. After a loss the pointer restarts at the active checkpoint, and eggs collected after
 * that checkpoint come back. A win saves the next level behind a fade. Every third win shows an
 * interstitial, and winning the last level shows the completed panel.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.KeyCode;

public class ProgressTests : PlayTest
{
    /// <summary>
    /// Log line of an interstitial request failing.
    /// </summary>
    const string Interstitial = "Interstitial ad YOUR_ADMOB_INTERSTITIAL_UNIT_ID: request failed: No fill";

    static string LevelText { get { return Find("CurrentLevelText").GetComponent<Text>().text; } }
    static Color EndPointColor { get { return Game.MapManager.CurrentMap.EndPointGameobject.GetComponent<SpriteRenderer>().color; } }

    static Vector2[] EggsLeft
    {
        // Collected eggs leave null entries, so only the eggs still in play are listed.
        get { return Game.EggManager.Eggs.Where(egg => egg != null).Select(egg => egg.GetComponent<Egg>().CurrentPosition).ToArray(); }
    }

    static bool CheckpointChecked
    {
        get
        {
            var selector = Game.CheckPointManager.CheckPointsGameobject.Single().GetComponent<Checkpoint_Selector>();
            // Level 5 has one checkpoint; it counts as checked when its colour equals
            // CheckedColor.
            return selector.GetComponent<SpriteRenderer>().color.Equals(selector.CheckedColor);
        }
    }

    [Fact]
    public void CollectingEveryEggOpensTheEndPoint()
    {
        PlayTutorial(3);
        Assert.False(Game.MapManager.IsEndPointOpened);
        Assert.Equal(Game.MapManager.EndPointColor_Closed, EndPointColor);

        Go(RightArrow, 4, 4);
        Go(UpArrow, 4, 0);
        Assert.False(Game.MapManager.IsEndPointOpened);
        Go(DownArrow, 4, 9);
        Assert.Empty(EggsLeft);
        // Tutorial 3's two eggs are at (4,0) and (4,9), and the end point opens only after the
        // second.
        Assert.Equal(2, Count("Audio: EggManager plays Collect"));
        Assert.True(Game.MapManager.IsEndPointOpened);
        Assert.Equal(Game.MapManager.EndPointColor_Opened, EndPointColor);
    }

    [Fact]
    public void AfterALossThePointerStartsAtTheActiveCheckpoint()
    {
        PlayLevel(5);
        ReachLevel5Checkpoint();
        Assert.Contains("Audio: CheckPointManager plays CheckPoint", Log);
        Assert.True(CheckpointChecked);

        Go(DownArrow, 0, 5);
        // The step after (0,5) goes into a trap's lane, which costs a loss and restarts the level.
        LoseStepping(DownArrow);
        Assert.Equal(new Vector2(0, 4), PointerAt);
        Assert.True(CheckpointChecked);
        // The egg at (9,2), taken before the checkpoint, stays collected; only (3,9) is back.
        Assert.Equal(new[] { new Vector2(3, 9) }, EggsLeft);
    }

    [Fact]
    public void EggsCollectedPastTheCheckpointAreBackAfterALoss()
    {
        PlayLevel(5);
        ReachLevel5Checkpoint();
        ReachLevel5LastEgg();
        Assert.True(Game.MapManager.IsEndPointOpened);

        Go(RightArrow, 5, 9);
        LoseStepping(RightArrow);
        Assert.Equal(new[] { new Vector2(3, 9) }, EggsLeft);
        // The egg taken after the checkpoint returns, so the end point closes again.
        Assert.False(Game.MapManager.IsEndPointOpened);
    }

    [Fact]
    public void WinningSavesTheProgressAndLoadsTheNextLevel()
    {
        PlayLevel(1);
        WinLevel1();
        Assert.Contains("Audio: MapManager plays Win", Log);
        float fade = 0;
        // Polls the saved file each frame and records the highest fade-panel alpha seen until
        // level 2 is saved.
        WaitFor(() => Saved.CurrentLevel == 2, () => fade = Math.Max(fade, Alpha("FADEPANEL")));
        // The screen fades almost fully out before the next level is saved.
        Assert.True(fade > 0.9f);
        Assert.Equal(2, Saved.OpenedLevels);

        WaitFor(() => LevelText == "2");
        Assert.Equal(new Vector2(0, 0), PointerAt);
        // The win counter starts at 1 and counts this win, and 2 is below the interstitial's turn.
        Assert.Equal(2, AdsManager.adsCounter_Win);
        Assert.DoesNotContain(Interstitial, Log);
        // The fade clears once level 2 has loaded.
        WaitFor(() => Alpha("FADEPANEL") == 0);
    }

    [Fact]
    public void EveryThirdWinShowsAnInterstitial()
    {
        PlayLevel(1);
        WinLevel1();
        WaitFor(() => LevelText == "2" && PointerObject != null);
        WinLevel2();
        WaitFor(() => LevelText == "3" && PointerObject != null);
        Assert.DoesNotContain(Interstitial, Log);

        WinLevel3();
        WaitFor(() => LevelText == "4");
        Assert.Equal(1, Count(Interstitial));
        // The counter goes 1, 2, 3; the third win shows the interstitial and sets the counter back
        // to 1.
        Assert.Equal(1, AdsManager.adsCounter_Win);
    }

    [Fact]
    public void WinningTheLastLevelShowsTheGameCompletedPanel()
    {
        PlayLevel(5);
        ReachLevel5Checkpoint();
        ReachLevel5LastEgg();
        Go(RightArrow, 5, 9);
        // Waits for trap 2 to reach (9,6) before crossing its lane to the end point at (9,9).
        Cross(2, 9, 6, RightArrow, 9, 9);
        Player.Frames(2);
        Assert.NotNull(Find("GameCompletedPanel(Clone)"));
        Assert.Contains("Audio: MapManager plays GameCompleted", Log);
        Assert.Contains(Interstitial, Log);
        // The last level completed leaves no map loaded.
        Assert.Null(Game.MapManager.CurrentMap);
        // The saved current level equals the number of maps, which is the last level.
        Assert.Equal(Maps.MapSelector.Count, Saved.CurrentLevel);
    }
}
