/*
 * Builds a width-by-height ARGB32 texture without mipmaps. The interior is filled with color, the
 * top row and right column are drawn in borderColor, and the bottom row and left column are drawn
 * in color.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TextureHelper : MonoBehaviour
{
    public static Texture2D CreateTexture2D(int width,int height,Color color,Color borderColor)
    {
        Texture2D tex = new Texture2D(width, height, TextureFormat.ARGB32, false);
        // Kutu rengi
        for (int x = 1; x < width-1; x++)
        {
            for (int y = 1; y < height-1; y++)
            {
                tex.SetPixel(x, y, color);
            }
        }

        //Alt çerçeve
        for (int x = 0; x < width; x++)
        {
            tex.SetPixel(x, 0, color);
        }

        //Üst çerçeve
        for (int x = 0; x < width; x++)
        {
            tex.SetPixel(x, height - 1, borderColor);
        }

        //Sol çerçeve
        for (int y = 0; y < height; y++)
        {
            tex.SetPixel(0, y, color);
        }

        //Sağ çerçeve
        for (int y = 0; y < height; y++)
        {
            tex.SetPixel(width - 1, y, borderColor);
        }

        // SetPixel changes only the CPU copy of the texture, and Apply uploads it, so the texture
        // must be applied before it is rendered.
        tex.Apply();
        return tex;
    }
}
