/*
 * Starts the game as the README's start does, from the Menu scene, with fresh player data in a
 * temporary persistent-data folder, and drives it through the same inputs as the typed commands.
 * The scripts keep static state, so tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();

    [ModuleInitializer]
    internal static void UseTemporaryDataFolder()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "gridpuzzle-tests-" + Environment.ProcessId);
    }

    protected GameTest()
    {
        if (DataHelper.IsPlayerDataExist())
        {
            DataHelper.DeletePlayerData();
        }
        Application.isEditor = false;
        AdsManager.AdsStop = false;
        AdsManager.adsCounter_Win = 1;
        MapEvents.lastTime = null;
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string message, string stackTrace, LogType type)
    {
        Log.Add(type == LogType.Exception ? "Exception " + message + stackTrace : message);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Assert.DoesNotContain(Log, line => line.StartsWith("Exception"));
    }

    /// <summary>Starts from the Menu scene; with data, as a player who has saved that.</summary>
    protected void StartGame(PlayerData data = null)
    {
        if (data != null)
        {
            DataHelper.SavePlayerData(data);
        }
        Host.Start();
        Player.Frame();
    }

    /// <summary>Plays a level from the Menu, past the tutorials.</summary>
    protected void PlayLevel(int level, int opened = 0)
    {
        Play(new PlayerData { CurrentLevel = level, OpenedLevels = Math.Max(level, opened), TutorialLevel = 4 });
    }

    /// <summary>Plays a tutorial level from the Menu.</summary>
    protected void PlayTutorial(int tutorial)
    {
        Play(new PlayerData { CurrentLevel = 1, OpenedLevels = 1, TutorialLevel = tutorial, ShowTutorial = true });
    }

    void Play(PlayerData data)
    {
        data.Sounds = data.FadeEffect = true;
        data.GridOpacity = 0.11764f;
        data.TrapOpacity = 1f;
        StartGame(data);
        Click("PlayButton");
        Player.Frames(2);
    }

    protected static void Click(string name)
    {
        Assert.True(Player.Click(name), "no active, interactable " + name);
        Player.Frame();
    }

    protected static void Key(KeyCode key, int frames)
    {
        Player.HoldKey(key, frames);
        Player.Frames(frames);
    }

    protected static GameObject Find(string name) { return Player.Find(name); }
    protected static float Alpha(string name) { return Find(name).GetComponent<CanvasGroup>().alpha; }
    protected static Managers Game { get { return Managers.Instance; } }
    protected static GameObject PointerObject { get { return Game.PointerManager.PointerGameObject; } }

    protected static Vector2 PointerAt
    {
        get { return PointerObject.GetComponent<PointerMovement>().PointerScript.CurrentPosition; }
    }

    protected static Vector3 World(int x, int y)
    {
        return Map.MatrixToActualPosition(new Vector2(x, y), Game.MapManager.CurrentMapGrid.SquareSizeInUnit, 0);
    }

    /// <summary>Presses the mouse on the pointer, moves it over the squares and lets go.</summary>
    protected static void DrawPath(params (int x, int y)[] squares)
    {
        Player.MoveMouse(PointerObject.transform.position);
        Player.MouseDown();
        Player.Frame();
        foreach (var square in squares)
        {
            Player.MoveMouse(World(square.x, square.y));
            Player.Frame();
        }
        Player.MouseUp();
        Player.Frame();
    }

    /// <summary>The player data as a new run would read it from the file.</summary>
    protected static PlayerData Saved
    {
        get { return BinatySerialization.DeserializeToObject(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Data.dat"))); }
    }
}
