/*
 * Builds the tile layer of the current map. It creates one square GameObject for every matrix cell
 * whose value is 1, and all of them share a single generated sprite. Each square gets a collider,
 * a MatrixInfo holding its (column, row), the "Grid" layer and an outline child. Square size comes
 * from the map's pixel size divided by the matrix width and height. The constructor reads
 * Managers.Instance.MapManager.CurrentMap, so that map must be assigned before a Grid is created.
 */
using UnityEngine;
using System.Collections.Generic;

public class Grid : IDrawable
{
    public const float Orginal_Opacity = 0.11764f;
    public enum Size
    {
        Large = 5,
        Meidum = 10,
        Small = 15,
        xSmall = 20,
        xxSmall = 25,
        xxxSmall = 30
    }


    public List<GameObject> SquareGameObjects { get; set; }

    private readonly Matrix MapMatrix;
    public Color SqaureColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1f);
    private readonly Color32 SperatorColor = new Color32(189, 242, 242, 80);
    public Grid()
    {
        SquareGameObjects = new List<GameObject>();
        MapMatrix = Managers.Instance.MapManager.CurrentMap.MapMatrix;
        // The alpha is replaced by the static ColorsOpacity, so it has to be set before
        // construction. If it is never set it is 0, which gives a fully transparent alpha.
        SqaureColor = new Color(SqaureColor.r, SqaureColor.g, SqaureColor.b, ColorsOpacity);
    }
    public static float ColorsOpacity { get; set; }

    // How many pixel each square in map grid have
    public Vector2 SquareSizeInPixel
    {
        get
        {
            // Each square's share of the map's pixel size, for example a 600 by 600 pixel map with
            // a 10 by 10 matrix gives 60 by 60 pixels per square.
            return new Vector2(Map.ActualWidth / MapMatrix.Width, Map.ActualHeight / MapMatrix.Height);
        }
    }
   
    
    public Vector2 SquareSizeInUnit
    {
        get
        {
            return new Vector2(CameraHelper.PixelToUnit(Map.ActualWidth / MapMatrix.Width), CameraHelper.PixelToUnit(Map.ActualHeight / MapMatrix.Height));
        }
    }

    public GameObject Draw(GameObject onObject)
    {
        var SqaureSizeInPixel = this.SquareSizeInPixel;
        // Pivot (0,1) puts the sprite's origin at its top-left corner. Pixels-per-unit equal to
        // UnitToPixel(1) makes the sprite's world size match the square size in units.
        Sprite mapSprite = Sprite.Create(
            CreateTexture(),
            new Rect(0, 0, (int)SqaureSizeInPixel.x, (int)SqaureSizeInPixel.y),
            new Vector2(0, 1),
            CameraHelper.UnitToPixel(1f));

        Vector3 AreaSize = mapSprite.bounds.size;

        // Percent coordinates (0,0) map to the top-left corner of the map's collider, which is
        // where the first square goes.
        Vector3 FirstPosition = Map.DrivedToRelativePosition(new Vector3(0, 0));
        Vector3 TempPosition = FirstPosition;
        for (int Row = 0; Row < MapMatrix.Data.GetLength(0); Row++)
        {
            TempPosition.x = FirstPosition.x;
            for (int Column = 0; Column < MapMatrix.Data.GetLength(1); Column++)
            {
                // Cells other than 1 get no object, but the x step below still runs for them, so
                // the squares that are drawn keep their matrix layout.
                if (MapMatrix.Data[Row, Column] == 1)
                {
                    GameObject newObject = new GameObject();
                    newObject.transform.SetParent(onObject.transform);
                    newObject.transform.position = TempPosition;
                    var renderer = newObject.AddComponent<SpriteRenderer>();
                    renderer.sprite = mapSprite;
                    newObject.AddComponent<BoxCollider2D>();
                    // x holds the column and y holds the row, which is the order MatrixInfo and
                    // the path code compare against.
                    newObject.AddComponent<MatrixInfo>().Position = new Vector2(Column, Row);
                    newObject.layer = LayerMask.NameToLayer("Grid");
                    SquareGameObjects.Add(newObject);

                    //Outline draw
                    GameObject lineObject = (GameObject)Managers.Instance.InstantiateObject(Managers.Instance.MapManager.GridBorder, newObject.transform, false);
                    Outline outline = new Outline(this.SquareSizeInUnit, Column, Row);
                    outline.Draw(lineObject);
                }
                TempPosition.x += AreaSize.x;
            }
            // Rows advance downward, because the world y axis points up while matrix rows count
            // down the screen.
            TempPosition.y -= AreaSize.y;
        }

        return null;

    }

    public Texture2D CreateTexture()
    {
        return TextureHelper.CreateTexture2D(
            (int)SquareSizeInPixel.x,
            (int)SquareSizeInPixel.y,
            new Color(SqaureColor.r, SqaureColor.g, SqaureColor.b, ColorsOpacity),
            SperatorColor);
    }
}
