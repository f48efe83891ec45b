/*
 * The game's maps. A map string is "matrix#startX,startY#endX,endY#eggs#traps#checkpoints"
 * (read by Map.Parse): the matrix is its rows from top to bottom separated by '|', 1 floor and
 * 0 wall; eggs and checkpoints are "x,y|x,y", traps "Direction,x,y|..." with a
 * TrapManager.MovementDirection name; x is the column and y the row (row 0 at the top).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Maps
{
    private static readonly string[] Levels =
    {
        // 1: walls only
        "1111100000|" +
        "0000100000|" +
        "0000111110|" +
        "0000000010|" +
        "0000000010|" +
        "0011111110|" +
        "0010000000|" +
        "0011111111|" +
        "0000000001|" +
        "0000000001" +
        "#0,0#9,9",

        // 2: eggs, horizontal traps across the corridor
        "1111111111|" +
        "0000000001|" +
        "0000011111|" +
        "0000100001|" +
        "0000100001|" +
        "1111111111|" +
        "1000000000|" +
        "1111000000|" +
        "1000000000|" +
        "1111111111" +
        "#0,0#9,9#4,3|5,9#LeftRight,5,2|RightLeft,3,7",

        // 3: vertical traps across the corridor
        "1111111111|" +
        "0001000101|" +
        "0001000101|" +
        "0001000101|" +
        "0000000001|" +
        "0000000001|" +
        "1111111111|" +
        "1000100100|" +
        "1000100100|" +
        "1000100100" +
        "#0,0#0,9#7,9#UpDown,3,3|DownUp,7,1|UpDown,4,9",

        // 4: diagonal traps across the corridor
        "1111111111|" +
        "0010000101|" +
        "0100000011|" +
        "1000000001|" +
        "0000000001|" +
        "0000000001|" +
        "1000000001|" +
        "0100000011|" +
        "0010000101|" +
        "1111111111" +
        "#0,0#0,9#9,9#Corner_UpDownRightLeft,2,1|Corner_UpDownLeftRight,7,1|Corner_DownUpLeftRight,7,8|Corner_DownUpRightLeft,2,8",

        // 5: a checkpoint, eggs before and after it, traps of each kind
        "1111111111|" +
        "0000010001|" +
        "0000010001|" +
        "0000010001|" +
        "1111111111|" +
        "1000000000|" +
        "1111000001|" +
        "1000000010|" +
        "1000000100|" +
        "1111111111" +
        "#0,0#9,9#9,2|3,9#UpDown,5,3|RightLeft,3,6|Corner_DownUpLeftRight,7,8#0,4",
    };

    public static List<Func<Map>> MapSelector { get; private set; }

    public static void InitMaps()
    {
        MapSelector = new List<Func<Map>>();
        foreach (string level in Levels)
        {
            MapSelector.Add(() => Map.Parse(level));
        }
    }

    // Tutorial 1: move along the top row; at (5,0) MapT1_Staff asks for the fast button.
    public static Map MapT1()
    {
        return Map.Parse(
            "1111111111|" +
            "0000000001|" +
            "0000000001|" +
            "0000000001|" +
            "0000000001|" +
            "0000000000|" +
            "0000000000|" +
            "0000000000|" +
            "0000000000|" +
            "0000000000" +
            "#0,0#9,4");
    }

    // Tutorial 2: draw a path; the slow walk lets AcceptButton's fast-button tip come up.
    public static Map MapT2()
    {
        ShowTutorial("T1");
        return Map.Parse(
            "1111000000|" +
            "0001000000|" +
            "0001000000|" +
            "0001000000|" +
            "0000000000|" +
            "0000000000|" +
            "0000000000|" +
            "0000000000|" +
            "0000000000|" +
            "0000000000" +
            "#0,0#3,3", 2f);
    }

    // Tutorial 3: collect both eggs to open the end point; a checkpoint on the way.
    public static Map MapT3()
    {
        ShowTutorial("T3");
        return Map.Parse(
            "0000100000|" +
            "0000100000|" +
            "0000100000|" +
            "0000100000|" +
            "1111111111|" +
            "0000100000|" +
            "0000100000|" +
            "0000100000|" +
            "0000100000|" +
            "0000100000" +
            "#0,4#9,4#4,0|4,9##4,4");
    }

    // Tutorial 1 at (5,0): the fast button and its hint come up and the game waits for a press.
    public static IEnumerator MapT1_Staff()
    {
        ShowTutorial("T2");
        Managers.ShowFastButton(true);
        Managers.PauseFrames();
        yield break;
    }

    private static void ShowTutorial(string name)
    {
        GameObject.Find("Tutorials").transform.Find(name).GetComponent<CanvasGroup>().alpha = 1f;
    }
}
