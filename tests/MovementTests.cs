/*
 * Moves the pointer on level 1 and tutorial 3 with arrow keys, direction buttons, the stick, the
 * fast button and Space. It checks where the pointer stops at a wall, the map edge, a closed end
 * point, or a stick kept within its dead zone. The speed-up tests compare the distance covered in
 * 20 frames with speed / 3 and check that the speed drops back after release.
 */
using UnityEngine;
using Xunit;

public class MovementTests : GameTest
{
    // Level 1's corridor: (0,0)..(4,0), down to (4,2), right to (8,2); walls all around.
    [Fact]
    public void ArrowKeysDirectionButtonsAndStickMoveThePointerUntilAWall()
    {
        PlayLevel(1);

        // Held 60 frames, the pointer runs right until the wall past (4,0), even though the key is
        // still down.
        Key(KeyCode.RightArrow, 60);
        Assert.Equal(new Vector2(4, 0), PointerAt);
        // The on-screen position matches the square's world position to 3 decimals.
        Assert.Equal(World(4, 0).x, PointerObject.transform.position.x, 3);

        // The stick sits at screen (190, 160); 40 px down is about 0.55 world units.
        Assert.True(Player.Press("Analog", new Vector2(190, 160)));
        Player.Drag(new Vector2(190, 120));
        Player.Frames(60);
        Player.Release();
        Player.Frames(10);
        // A drag of 40 px down is past the dead zone and moves the pointer down the corridor to
        // (4,2).
        Assert.Equal(new Vector2(4, 2), PointerAt);

        Assert.True(Player.Press("right"));
        Player.Frames(90);
        Player.Release();
        Player.Frames(10);
        // Held 90 frames, the "right" button carries the pointer to the corridor's end at (8,2).
        Assert.Equal(new Vector2(8, 2), PointerAt);
        Assert.Equal(World(8, 2).y, PointerObject.transform.position.y, 3);
    }

    [Fact]
    public void MapEdgeStopsThePointer()
    {
        PlayLevel(1);

        Key(KeyCode.UpArrow, 30);
        Assert.True(Player.Press("left"));
        Player.Frames(30);
        Player.Release();

        // Up and left from (0,0) are both off the map, so the pointer stays at the start square.
        Assert.Equal(new Vector2(0, 0), PointerAt);
        Assert.Equal(World(0, 0).x, PointerObject.transform.position.x, 3);
    }

    [Fact]
    public void StickWithinItsDeadZoneDoesNotMove()
    {
        PlayLevel(1);

        Assert.True(Player.Press("Analog", new Vector2(190, 160)));
        // 15 px to the right stays within the dead zone.
        Player.Drag(new Vector2(205, 160));
        Player.Frames(30);
        Player.Release();

        Assert.Equal(new Vector2(0, 0), PointerAt);
    }

    // Tutorial 3: row 4 leads from (0,4) to the end point at (9,4), closed until both eggs are in.
    [Fact]
    public void ClosedEndPointStopsThePointer()
    {
        PlayTutorial(3);
        Assert.False(Game.MapManager.IsEndPointOpened);

        // 150 frames are enough to reach the end point if it were open.
        Key(KeyCode.RightArrow, 150);

        Assert.Equal(new Vector2(8, 4), PointerAt);
        Assert.Equal(World(8, 4).x, PointerObject.transform.position.x, 3);
        // The pointer stops one square short of the closed end point, and no win is played.
        Assert.DoesNotContain(Log, line => line.Contains("plays Win"));
    }

    [Fact]
    public void HoldingTheFastButtonWalksThePathHalfAgainAsFast()
    {
        PlayLevel(1);
        DrawPath((4, 0), (4, 2), (8, 2));
        // A drawn path shows the fast button.
        Assert.Equal(1f, Alpha("FastButton"));
        Click("AcceptButton");
        float start = PointerObject.transform.position.x;
        float speed = PointerManager.MovementSpeed;

        Assert.True(Player.Press("FastButton"));
        // Holding the button sets the speed to 1.5 times the base speed for as long as it is held.
        Assert.Equal(speed * 1.5f, PointerManager.MovementSpeed);
        Player.Frames(20);

        // 20 frames at the base speed cover no more than speed / 3 units.
        float covered = PointerObject.transform.position.x - start;
        Assert.True(covered > speed / 3, "covered " + covered);
        Player.Release();
        // Releasing it restores the base speed right away.
        Assert.Equal(speed, PointerManager.MovementSpeed);
    }

    [Fact]
    public void SpaceSpeedsThePointerUpInTheEditor()
    {
        // The Space speed-up works only in the editor; GameTest sets isEditor back to false for
        // each test.
        Application.isEditor = true;
        PlayLevel(1);
        float speed = PointerManager.MovementSpeed;

        Player.HoldKey(KeyCode.Space, 20);
        Key(KeyCode.RightArrow, 20);
        Assert.Equal(speed * 1.5f, PointerManager.MovementSpeed);
        float covered = PointerObject.transform.position.x - World(0, 0).x;
        Assert.True(covered > speed / 3, "covered " + covered);

        Player.Frame();
        // One frame after Space is no longer held, the base speed is back.
        Assert.Equal(speed, PointerManager.MovementSpeed);
    }
}
