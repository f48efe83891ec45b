/*
 * Covers drawing a path with the mouse on level 1's corridor. A drag over the grid fills in every
 * square along straight runs from the last square. The path is kept only while no wall lies
 * between. Going back over the path trims it, and Accept walks the pointer along it. Switching
 * direction mode or a double tap cancels a path; AssertNoPath checks the path list, the line
 * renderer, the accept button and the line-movement flag together.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PathTests : GameTest
{
    static Vector2[] Path
    {
        // The path squares, in the order the map manager's keys enumerate them.
        get { return Game.MapManager.LineMovementMatrixActualPosition.Keys.ToArray(); }
    }

    static void AssertNoPath()
    {
        Assert.Empty(Path);
        Assert.Equal(0, Game.LineMovementRendrer.numPositions);
        Assert.Equal(0f, Alpha("AcceptButton"));
        Assert.False(Game.PointerManager.IsLineMovementActive);
    }

    // Level 1's corridor: (0,0)..(4,0), down to (4,2), right to (8,2).
    [Fact]
    public void DrawnPathShowsTheAcceptButtonAndAcceptingWalksIt()
    {
        PlayLevel(1);

        DrawPath((4, 0), (4, 2));

        // Three mouse points fill in all 7 squares from (0,0) to (4,2). Drawing alone does not
        // move the pointer, and it hides the stick.
        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, 0), new Vector2(3, 0), new Vector2(4, 0), new Vector2(4, 1), new Vector2(4, 2) }, Path);
        Assert.Equal(7, Game.LineMovementRendrer.numPositions);
        Assert.Equal(1f, Alpha("AcceptButton"));
        Assert.Equal(0f, Alpha("DirectionsAnalog"));
        Assert.Equal(new Vector2(0, 0), PointerAt);

        Click("AcceptButton");
        Player.Wait(2);

        // After Accept the pointer walks the path and ends on its last square.
        Assert.Equal(new Vector2(4, 2), PointerAt);
        Assert.Equal(World(4, 2).y, PointerObject.transform.position.y, 3);
        AssertNoPath();
        // With the path used up, the stick shows again.
        Assert.Equal(1f, Alpha("DirectionsAnalog"));
    }

    [Fact]
    public void DirectionModeButtonAndDoubleTapCancelAPath()
    {
        PlayLevel(1);

        DrawPath((4, 0));
        Click("ButtonDirections");
        // Switching mode clears a drawn path at once.
        AssertNoPath();
        Assert.Equal(1f, Alpha("DirectionsAnalog"));

        // Back in path mode for the double-tap case.
        Click("ButtonDirections");
        DrawPath((4, 0));
        Assert.Equal(5, Path.Length);
        Player.Tap(2);
        Player.Frame();
        // A double tap clears a path of 5 squares.
        AssertNoPath();
        Assert.Equal(1f, Alpha("DirectionsAnalog"));

        Player.Wait(1);
        // A cancelled path is never walked.
        Assert.Equal(new Vector2(0, 0), PointerAt);
    }

    [Fact]
    public void DirectionModeStopsDrawing()
    {
        PlayLevel(1);
        Click("ButtonDirections");

        DrawPath((4, 0));

        // In direction mode the mouse draws nothing.
        Assert.Empty(Path);
        Assert.Equal(0f, Alpha("AcceptButton"));
    }

    [Fact]
    public void MovingBackOverThePathShortensIt()
    {
        PlayLevel(1);

        DrawPath((4, 0), (4, 2), (4, 1), (2, 0));

        // Going back to (4,1) trims the path there, and (2,0) trims it to 3 squares.
        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, 0) }, Path);
        Assert.Equal(3, Game.LineMovementRendrer.numPositions);

        Click("AcceptButton");
        Player.Wait(2);
        // Accept walks only the trimmed path.
        Assert.Equal(new Vector2(2, 0), PointerAt);
    }

    [Fact]
    public void SquaresOutOfLineOrPastAWallAreNotAdded()
    {
        PlayLevel(1);

        // (4,2) is not in line with (0,0); from (4,0), (4,3) is a wall before (4,5).
        DrawPath((4, 2), (4, 0), (4, 5));

        Assert.Equal(new Vector2(4, 2), Path.Last());
        // (4,2) is skipped. (4,0) adds 5 squares, and (4,5) adds only (4,1) and (4,2), which makes
        // 7.
        Assert.Equal(7, Path.Length);
    }
}
