using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : GameTest
{
    static string Clock { get { return Find("UIPANEL/Time/Timer").GetComponent<Text>().text; } }

    // The clock reads the wall clock once a second of game time, so the test sleeps for real.
    static void RunASecond()
    {
        Thread.Sleep(1100);
        Player.Frames(61);
    }

    [Fact]
    public void HudShowsTheLevelAndAClockThatCancelCountingStops()
    {
        PlayLevel(2);
        Assert.Equal("2", Find("CurrentLevelText").GetComponent<Text>().text);
        Assert.Equal("00:00", Clock);

        RunASecond();
        Assert.Equal("00:01", Clock);

        Click("CancelCountingButton");
        RunASecond();
        Assert.Equal("00:01", Clock);
    }
}
