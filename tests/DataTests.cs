/*
 * Checks that player data is kept. A separate process run of the built example saves Data.dat
 * under XDG_DATA_HOME, and a second run reads it back. SavePlayerData must write every property so
 * that reading the file returns the same values. Map.Parse must split a map string into its
 * '#'-separated sections, and a section left empty becomes null.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    static string Fields(PlayerData data)
    {
        // Every public property as name=value, comma-joined, so one string comparison covers every
        // field the type has.
        return string.Join(",", typeof(PlayerData).GetProperties().Select(p => p.Name + "=" + p.GetValue(data)));
    }

    /// <summary>A run of the built example as its own process, with its data under that folder.</summary>
    static string Run(string dataHome, string commands)
    {
        // Runs the example from the test output folder and feeds it typed command lines on
        // standard input.
        var start = new ProcessStartInfo("dotnet", "Example.dll") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true };
        // The run puts its data folder under this variable, which the test then looks into.
        start.Environment["XDG_DATA_HOME"] = dataHome;
        using (var process = Process.Start(start))
        {
            process.StandardInput.Write(commands);
            // Closing the input ends the command stream for the run.
            process.StandardInput.Close();
            // Output is read to the end before waiting, so a full output pipe cannot hold the
            // process up.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void PlayerDataOutlivesTheRun()
    {
        // A fresh folder for each run of the test, so no earlier data is read.
        string home = Path.Combine(Path.GetTempPath(), "gridpuzzle-runs-" + Guid.NewGuid());
        try
        {
            string first = Run(home, "click PlayButton\nkey RightArrow 60\npress FastButton\nkey RightArrow 40\nkey DownArrow 60\nrelease\nwait 1\nquit\n");
            Assert.True(File.Exists(Path.Combine(home, "GridPuzzle", "Data.dat")));
            // The second run reads the saved data at start; its T1 line must report alpha 1.
            string second = Run(home, "click PlayButton\nframes 2\nshow T1\nquit\n");
            Assert.Contains(second.Split('\n'), line => line.StartsWith("T1 ") && line.Contains("alpha 1"));
            Assert.DoesNotContain("Exception", first + second);
        }
        finally
        {
            // Recursive, because the run creates a GridPuzzle subfolder.
            Directory.Delete(home, true);
        }
    }

    [Fact]
    public void DataHelperSavesEveryField()
    {
        // Each bool field is saved as both true and false, since the pairs take opposite values.
        foreach (bool on in new[] { true, false })
        {
            var data = new PlayerData { CurrentLevel = 4, OpenedLevels = 5, TutorialLevel = 3, AdsStop = on, ShowTutorial = !on, Sounds = on, FadeEffect = !on, GridOpacity = 0.25f, TrapOpacity = 0.75f };
            DataHelper.SavePlayerData(data);
            Assert.Equal(Fields(data), Fields(Saved));
        }
    }

    [Fact]
    public void MapParseReadsEverySectionAndLeavesOutEmptyOnes()
    {
        // The sections are rows (split by '|'), start, end, eggs, traps and checkpoints; list
        // sections split their items by '|'.
        Map map = Map.Parse("11111|10001#0,1#4,0#1,0|4,1#UpDown,0,1|Corner_DownUpRightLeft,2,0#2,0|3,0");
        // Rows "11111" and "10001" give width 5 and height 2. Data is indexed [x, y], so [1,0] is
        // 1 and [1,1] is 0.
        Assert.Equal((5, 2, 1, 0, Grid.Size.Large), (map.MapMatrix.Width, map.MapMatrix.Height, map.MapMatrix.Data[1, 0], map.MapMatrix.Data[1, 1], map.GridSize));
        Assert.Equal((new Vector2(0, 1), new Vector2(4, 0)), (map.PointerStartPoint, map.PointerEndPoint));
        Assert.Equal(new[] { (1, 0), (4, 1) }, map.Eggs.Select(e => (e.X, e.Y)));
        Assert.Equal(new[] { "UpDown,0,1", "Corner_DownUpRightLeft,2,0" }, map.Traps.Select(t => t.MoveDirection + "," + t.StartX + "," + t.StartY));
        Assert.Equal(new[] { new Vector2(2, 0), new Vector2(3, 0) }, map.CheckPoints);

        Map bare = Map.Parse("1111111111#0,0#9,0");
        // Only three sections: the grid size is Meidum and every list is null.
        Assert.True(bare.GridSize == Grid.Size.Meidum && bare.Eggs == null && bare.Traps == null && bare.CheckPoints == null);
        Map gaps = Map.Parse("11111#0,0#4,0###2,0");
        // Empty sections between '#' marks are null, and later sections still land in their
        // places.
        Assert.True(gaps.Eggs == null && gaps.Traps == null && gaps.CheckPoints.Single() == new Vector2(2, 0));
    }
}
