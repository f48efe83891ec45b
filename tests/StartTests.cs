/*
 * Starting the game must land in the menu with the tutorial flag set and the app activation
 * logged. Pressing play must then load the main scene at the first tutorial level, drawn with the
 * pointer on square (0,0). A numbered level must come up with its traps, eggs and checkpoint, and
 * with its end point still closed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void MenuCreatesPlayerDataAndPlayDrawsTheFirstTutorial()
    {
        StartGame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(Saved.ShowTutorial);
        Assert.Contains("Facebook: app activated", Log);

        Click("PlayButton");
        // Two frames are run before the main scene is checked.
        Player.Frames(2);

        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal("T", Find("CurrentLevelText").GetComponent<Text>().text);
        Assert.NotEmpty(Game.MapManager.CurrentMapGrid.SquareGameObjects);
        Assert.Equal(new Vector2(0, 0), PointerAt);
        // The pointer's world x must match square (0,0) to three decimal places.
        Assert.Equal(World(0, 0).x, PointerObject.transform.position.x, 3);
    }

    [Fact]
    public void LevelDrawsTrapsEggsAndCheckpoint()
    {
        PlayLevel(5);
        Assert.Equal("5", Find("CurrentLevelText").GetComponent<Text>().text);
        Assert.Equal(3, Game.TrapManager.TrapGameObjects.Count);
        Assert.Equal(2, Game.EggManager.Eggs.Count);
        Assert.Single(Game.CheckPointManager.CheckPointsGameobject);
        Assert.False(Game.MapManager.IsEndPointOpened);
    }
}
