/*
 * Starts the game as the engine would: the Menu scene first, then typed input, one command a line
 * (see README.md), with the game's log printed as it comes.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Application.logMessageReceived += (message, stackTrace, type) =>
            Console.WriteLine(type == LogType.Exception ? message + Environment.NewLine + stackTrace : message);
        Host.Start();
        Console.WriteLine("Menu loaded. Commands: frames, wait, key, click, press, drag, release, slider, mouse, mousedown, mouseup, tap, show, quit.");
        Player.Run(Console.In, Console.Out);
    }
}
