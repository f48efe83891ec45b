/*
 * Converts between screen pixels and world units for the main orthographic camera, and reports its
 * visible size in units. InitCamera must run first, because the pixel ratio is cached.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraHelper : MonoBehaviour
{
    static float pixelPerUnit;
    public static void InitCamera()
    {
        // A 1080-pixel-high screen with orthographic size 5 gives 108 pixels per unit, so
        // UnitToPixel(1.5) truncates to 162.
        pixelPerUnit = Screen.height / 2f / Camera.main.orthographicSize;
    }
    public static float CameraWidth
    {
        get
        {
            Camera cam = Camera.main;
            var height = 2F * cam.orthographicSize;
            return height * cam.aspect;
        }
    }

    public static float CameraHeight
    {
        get
        {
            return 2F * Camera.main.orthographicSize;
        }
    }

    public static int UnitToPixel(float unit)
    {
        return (int)(unit * pixelPerUnit);
    }
    public static float PixelToUnit(int pixel)
    {
        return pixel / pixelPerUnit;
    }

}
