/*
 * Holds shared trap settings and state: the kinds of movement direction, the opacity and fade
 * settings that Master.LoadSettings fills, and timing constants. Also keeps the colors for each
 * orientation, the flag that gates trap movement, and the list of spawned traps that
 * MapManager.UnloadMap clears.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapManager : MonoBehaviour
{
    public enum MovementDirection
    {
        UpDown,
        DownUp,
        LeftRight,
        RightLeft,
        Corner_UpDownLeftRight,
        Corner_DownUpLeftRight,
        Corner_UpDownRightLeft,
        Corner_DownUpRightLeft
    }

    public const float Orginal_Opacity = 1f;

    /// <summary>
    /// Comes from player data through Master.LoadSettings; SetColors writes it into each color's
    /// alpha.
    /// </summary>
    public static float ColorsOpacity { get; set; }
    public static float MovementSpeedEffectInSec = 0.3f;
    public static float MovementSpeedInSec = 0.1f;

    public static bool FadeEffect { get; set; }

    public bool CanMove { get; private set; }

    public Object TrapPrefap;

    public Color HorizontalColor;
    public Color VetricalColor;
    public Color CornerColor;

    public List<GameObject> TrapGameObjects { get; set; }

    public TrapManager()
    {
        // Created in the constructor, so the list exists before any Unity callback runs.
        TrapGameObjects = new List<GameObject>();
    }

    /// <summary>
    /// Keeps each color's RGB and replaces its alpha with ColorsOpacity. BeginGame calls this after
    /// LoadSettings, so the saved opacity takes effect.
    /// </summary>
    public void SetColors()
    {
        HorizontalColor = new Color(HorizontalColor.r, HorizontalColor.g, HorizontalColor.b, ColorsOpacity);
        VetricalColor = new Color(VetricalColor.r, VetricalColor.g, VetricalColor.b, ColorsOpacity);
        CornerColor = new Color(CornerColor.r, CornerColor.g, CornerColor.b, ColorsOpacity);
    }

    public void AllowMovement()
    {
        CanMove = true;
    }

    public void BlockMovement()
    {
        CanMove = false;
    }
}
