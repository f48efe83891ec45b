/*
 * A new player is walked from the menu through the three tutorials and into level 1. Along the way
 * the test checks when each hint fades in and out, the pauses where time scale drops to 0 until
 * the fast button is pressed, and the saved progress at the end. A second test checks that letting
 * go of the fast button while a tutorial is being won doesn't carry over into the next tutorial's
 * walking speed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.KeyCode;

public class TutorialTests : PlayTest
{
    [Fact]
    public void NewPlayerPlaysTheThreeTutorialsThenLevelOne()
    {
        StartGame();
        Click("PlayButton");
        Player.Frames(2);
        // Tutorial 1: at (5,0) the game waits for the fast button, held to the end point.
        Go(RightArrow, 5, 0);
        Assert.Equal(1f, Alpha("Tutorials/T2"));
        // Time stays frozen while hint T2 is shown, until the fast button is pressed.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Player.Press("FastButton"));
        Player.Tap(1);
        Go(RightArrow, 9, 0);
        Assert.Equal(0f, Alpha("Tutorials/T2"));
        WaitFor(() => PointerAt == new Vector2(9, 4), () => Player.HoldKey(DownArrow, 1));
        Player.Release();

        // Tutorial 2: draw a path and accept it; on the slow walk the game waits for the fast button.
        WaitFor(() => Alpha("Tutorials/T1") == 1f);
        DrawPath((3, 0), (3, 3));
        // Drawing the path hides hint T1.
        Assert.Equal(0f, Alpha("Tutorials/T1"));
        Click("AcceptButton");
        WaitFor(() => Alpha("Tutorials/pointerFastButton") == 1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Player.Press("FastButton"));
        WaitFor(() => PointerAt == new Vector2(3, 3));
        Player.Release();

        // Tutorial 3: both eggs open the end point.
        WaitFor(() => Alpha("Tutorials/T3") == 1f);
        Assert.Equal(new Vector2(0, 4), PointerAt);
        Player.Tap(1);
        Go(RightArrow, 4, 4);
        Assert.Equal(0f, Alpha("Tutorials/T3"));
        Go(UpArrow, 4, 0);
        Go(DownArrow, 4, 9);
        Go(UpArrow, 4, 4);
        Go(RightArrow, 9, 4);

        WaitFor(() => Find("CurrentLevelText").GetComponent<Text>().text == "1");
        // Once level 1 is loaded, the tutorial objects are gone and the pointer is back at (0,0).
        Assert.Null(Find("Tutorials"));
        Assert.Equal(new Vector2(0, 0), PointerAt);
        Assert.False(Saved.ShowTutorial);
        Assert.Equal(4, Saved.TutorialLevel);
        Assert.Equal(1, Saved.CurrentLevel);
    }

    [Fact]
    public void LettingGoOfTheFastButtonDuringTheWinKeepsTheNextTutorialsSpeed()
    {
        PlayTutorial(1);
        Go(RightArrow, 5, 0);
        Assert.True(Player.Press("FastButton"));
        Go(RightArrow, 9, 0);
        // The down key is held until the pointer object disappears, so the win happens while the
        // fast button is still pressed.
        WaitFor(() => PointerObject == null, () => Player.HoldKey(DownArrow, 1));
        Player.Release();

        WaitFor(() => Alpha("Tutorials/T1") == 1f);
        DrawPath((3, 0));
        Click("AcceptButton");
        WaitFor(() => Alpha("Tutorials/pointerFastButton") == 1f);
        // The starting x is read at the pause, before the fast button is pressed, so that the four
        // fast frames can be measured against it.
        float start = PointerObject.transform.position.x;
        Assert.True(Player.Press("FastButton"));
        Player.Frames(4);

        // Tutorial 2 walks at 2 units a second; held, 3, so 4 frames (1/15 s) cover 0.2 units.
        Assert.Equal(3f, PointerManager.MovementSpeed);
        Assert.Equal(0.2f, PointerObject.transform.position.x - start, 3);
        Player.Release();
    }
}
