/*
 * Helpers for playing levels through with the arrow keys: walking the pointer to a square,
 * waiting beside a trap's lane until the trap is at the lane's far end, and the routes that win
 * levels 1, 2, 3 and 5 (src/Maps.cs).
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.KeyCode;

public abstract class PlayTest : GameTest
{
    /// <summary>Holds the arrow key until the pointer stands on (x, y), then lets the step end.</summary>
    protected static void Go(KeyCode key, int x, int y)
    {
        WaitFor(() => PointerAt == new Vector2(x, y), () => Player.HoldKey(key, 1));
        Player.Frames(2);
    }

    /// <summary>Waits until the trap arrives at (farX, farY), then goes on to (x, y) across its lane.</summary>
    protected static void Cross(int trap, int farX, int farY, KeyCode key, int x, int y)
    {
        WaitForTrap(trap, farX, farY);
        Go(key, x, y);
    }

    /// <summary>Runs frames until the trap steps onto (x, y).</summary>
    protected static void WaitForTrap(int trap, int x, int y)
    {
        WaitFor(() => Trap(trap).CurrentPosition != new Vector2(x, y));
        WaitFor(() => Trap(trap).CurrentPosition == new Vector2(x, y));
    }

    /// <summary>Runs frames (doing the action before each) until the condition holds.</summary>
    protected static void WaitFor(Func<bool> condition, Action each = null)
    {
        for (int i = 0; i < 900 && !condition(); i++)
        {
            each?.Invoke();
            Player.Frame();
        }
        Assert.True(condition(), "timed out");
    }

    /// <summary>A moving trap of the level, in the map's order (fading copies left out).</summary>
    protected static Trap Trap(int index)
    {
        return Game.TrapManager.TrapGameObjects.Select(t => t.GetComponent<TrapMovement>()).Where(t => t.CanMove).ElementAt(index).TrapScript;
    }

    /// <summary>One step into a trap's lane, then waits for the loss and the restarted level.</summary>
    protected void LoseStepping(KeyCode key)
    {
        int losses = Count("Audio: MapManager plays Lose");
        Key(key, 1);
        WaitFor(() => Count("Audio: MapManager plays Lose") > losses);
        WaitFor(() => PointerObject != null);
    }

    protected int Count(string line)
    {
        return Log.Count(l => l == line);
    }

    protected static void WinLevel1()
    {
        Go(RightArrow, 4, 0);
        Go(DownArrow, 4, 2);
        Go(RightArrow, 8, 2);
        Go(DownArrow, 8, 5);
        Go(LeftArrow, 2, 5);
        Go(DownArrow, 2, 7);
        Go(RightArrow, 9, 7);
        Go(DownArrow, 9, 9);
    }

    protected static void WinLevel2()
    {
        Go(RightArrow, 9, 0);
        Go(DownArrow, 9, 1);
        Cross(0, 5, 2, DownArrow, 9, 5);
        Go(LeftArrow, 4, 5);
        Go(UpArrow, 4, 3);
        Go(DownArrow, 4, 5);
        Go(LeftArrow, 0, 5);
        Go(DownArrow, 0, 6);
        Cross(1, 3, 7, DownArrow, 0, 9);
        Go(RightArrow, 9, 9);
    }

    protected static void WinLevel3()
    {
        Go(RightArrow, 2, 0);
        Cross(0, 3, 3, RightArrow, 6, 0);
        Cross(1, 7, 3, RightArrow, 9, 0);
        Go(DownArrow, 9, 6);
        Go(LeftArrow, 7, 6);
        Go(DownArrow, 7, 9);
        Go(UpArrow, 7, 6);
        Go(LeftArrow, 5, 6);
        Cross(2, 4, 9, LeftArrow, 0, 6);
        Go(DownArrow, 0, 9);
    }

    /// <summary>Level 5 from the start to its checkpoint (0,4), collecting the egg (9,2).</summary>
    protected static void ReachLevel5Checkpoint()
    {
        Go(RightArrow, 4, 0);
        Cross(0, 5, 4, RightArrow, 9, 0);
        Go(DownArrow, 9, 4);
        Go(LeftArrow, 6, 4);
        Cross(0, 5, 0, LeftArrow, 0, 4);
    }

    /// <summary>Level 5 from its checkpoint to the egg (3,9).</summary>
    protected static void ReachLevel5LastEgg()
    {
        Go(DownArrow, 0, 5);
        Cross(1, 3, 6, DownArrow, 0, 9);
        Go(RightArrow, 3, 9);
    }
}
