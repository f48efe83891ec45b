/*
 * Each test plays level 2 and moves the pointer with arrow keys to check how traps meet it. A trap
 * reaching the pointer loses the level, and the rebuilt level puts the pointer back at (0,0) and
 * trap 0 at (5,2). An interstitial panel appears only after MapEvents.lastTime is moved 180
 * seconds back. Trap routes are traced with Watch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static UnityEngine.KeyCode;

public class TrapTests : PlayTest
{
    [Fact]
    public void TrapOnThePointerLosesAndRestartsTheLevel()
    {
        PlayLevel(2);
        Go(RightArrow, 9, 0);
        Go(DownArrow, 9, 1);
        // The reference is kept so that the test can see this pointer object destroyed, since
        // Unity's == reports a destroyed object as null.
        var pointer = PointerObject;
        Key(DownArrow, 1);
        WaitFor(() => Log.Contains("Audio: MapManager plays Lose"));
        Assert.True(pointer == null);

        WaitFor(() => PointerObject != null);
        Assert.Equal(new Vector2(0, 0), PointerAt);
        Assert.Equal(new Vector2(5, 2), Trap(0).CurrentPosition);
        Assert.True(Camera.main.GetComponent<Shake>().shake > 0);
        Assert.NotNull(MapEvents.lastTime);
        Assert.DoesNotContain(Log, line => line.StartsWith("Interstitial ad"));
    }

    [Fact]
    public void LosingShowsAnInterstitialOnce180SecondsHavePassed()
    {
        PlayLevel(2);
        // Backdating the last ad time by 180 seconds lets the next loss bring up the ad panel.
        MapEvents.lastTime = DateTime.Now.AddSeconds(-180);
        Go(RightArrow, 9, 0);
        Go(DownArrow, 9, 1);
        Key(DownArrow, 1);
        WaitFor(() => Find("ShowAdPanel(Clone)") != null);

        // Once the panel closes, time must run at scale 1 again and lastTime must have been
        // refreshed.
        WaitFor(() => PointerObject != null && Find("ShowAdPanel(Clone)") == null);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(DateTime.Now - MapEvents.lastTime.Value < TimeSpan.FromSeconds(60));
    }

    [Fact]
    public void SteppingOntoATrapLosesAtOnce()
    {
        PlayLevel(2);
        Go(RightArrow, 9, 0);
        Go(DownArrow, 9, 1);
        // With trap 0 at (9,2), right below the pointer at (9,1), the next down key steps onto it.
        WaitForTrap(0, 9, 2);
        var pointer = PointerObject.GetComponent<PointerMovement>().PointerScript;
        Key(DownArrow, 1);
        Assert.Contains("Audio: MapManager plays Lose", Log);
        // The loss is logged within that single key press, and the pointer's position is still
        // (9,1).
        Assert.Equal(new Vector2(9, 1), pointer.CurrentPosition);
    }

    [Fact]
    public void TrapTurnsAtTheMapsEdgeAndAtAWall()
    {
        PlayLevel(2);
        var squares = new List<Vector2>();
        var turns = Watch(0, 2, squares);
        // Trap 0 stays on row 2, turning first at (9,2) and then at (5,2), and never enters a
        // square left of column 5.
        Assert.Equal(new[] { new Vector2(9, 2), new Vector2(5, 2) }, turns);
        Assert.All(squares, square => Assert.True(square.y == 2 && square.x >= 5, square.ToString()));
    }

    [Fact]
    public void TrapTurnsBeforeTheEndPoint()
    {
        PlayLevel(2);
        // No level's trap runs into its end point: the lower trap is put on the bottom row, heading for (9,9).
        Trap(1).CurrentPosition = new Vector2(7, 9);
        Trap(1).MoveDirection = TrapManager.MovementDirection.LeftRight;
        var squares = new List<Vector2>();
        // Heading right from (7,9), the trap must turn at (8,9) rather than enter (9,9).
        Assert.Equal(new[] { new Vector2(8, 9) }, Watch(1, 1, squares));
        Assert.DoesNotContain(new Vector2(9, 9), squares);
    }

    /// <summary>Runs frames until the trap has turned that many times: the squares where it turned.</summary>
    static List<Vector2> Watch(int trap, int turns, List<Vector2> squares)
    {
        var turnedAt = new List<Vector2>();
        // Each frame's direction is compared with the last one seen. A change records the square
        // the trap stands on in that frame, so the list fills in turn order.
        var direction = Trap(trap).MoveDirection;
        WaitFor(() => turnedAt.Count == turns, () =>
        {
            squares.Add(Trap(trap).CurrentPosition);
            if (Trap(trap).MoveDirection != direction)
            {
                direction = Trap(trap).MoveDirection;
                turnedAt.Add(Trap(trap).CurrentPosition);
            }
        });
        return turnedAt;
    }
}
