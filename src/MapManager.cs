/*
 * Owns the loaded map. LoadMap draws it under this object, and UnloadMap destroys those children
 * and clears the other managers' lists of spawned objects. OpenEndPoint and CloseEndPoint track
 * the end point's state and recolor it. Also builds the movement line, adding one LineRenderer
 * point per grid cell and mapping each cell to its world position.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public Map CurrentMap { get; private set; }
    public Grid CurrentMapGrid { get; set; }

    public bool IsEndPointOpened { get; private set; }

    public Object GridBorder;
    public Object EndPointPrefap;

    public Color EndPointColor_Opened;
    public Color EndPointColor_Closed;

    /// <summary>
    /// Static; LoadMap sets it to true and nothing here sets it back.
    /// </summary>
    public static bool IsMapLoaded = false;

    public Dictionary<Vector2, Vector3> LineMovementMatrixActualPosition = new Dictionary<Vector2, Vector3>();

    public void LoadMap(Map map)
    {
        CurrentMap = map;
        map.Draw(gameObject);

        IsMapLoaded = true;
    }

    public void UnloadMap(Map map)
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop and every child is visited.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }   

        CurrentMap = null;
        Managers.Instance.EggManager.Eggs.Clear();
        Managers.Instance.TrapManager.TrapGameObjects.Clear();
        Managers.Instance.CheckPointManager.CheckPointsGameobject.Clear();
        LineMovementMatrixActualPosition.Clear();
        // CurrentMapGrid must already be set when UnloadMap runs.
        CurrentMapGrid.SquareGameObjects.Clear();
        ClearLineMovementRendrer();

        Managers.ShowControllers(false);
        // Also stops the level timer coroutine that BeginGame started on UI_Panel.
        UI_Panel.Me.StopAllCoroutines();
    }

    public void OpenEndPoint()
    {
        IsEndPointOpened = true;
        CurrentMap.EndPointGameobject.GetComponent<SpriteRenderer>().color = EndPointColor_Opened;
    }

    public void CloseEndPoint()
    {
        IsEndPointOpened = false;
        CurrentMap.EndPointGameobject.GetComponent<SpriteRenderer>().color = EndPointColor_Closed;
    }

    public void AddLineMovementPosition(int matrixX, int matrixY)
    {
        LineRenderer lineMovement = Managers.Instance.LineMovementRendrer;
        var actualPosition = Map.MatrixToActualPosition(new Vector2(matrixX, matrixY), CurrentMapGrid.SquareSizeInUnit, -1);

        // numPositions++ grows the line by one and passes the old count as the index, so with 3
        // points the new one goes at index 3 and the count becomes 4.
        lineMovement.SetPosition(lineMovement.numPositions++, actualPosition);
        // Add throws if the same cell is added twice before UnloadMap clears the dictionary.
        LineMovementMatrixActualPosition.Add(new Vector2(matrixX, matrixY), actualPosition);
    }

    public LineRenderer GetLineMovementRendrer()
    {
        return Managers.Instance.LineMovementRendrer;
    }

    public void ClearLineMovementRendrer()
    {
        // Empties the line only; LineMovementMatrixActualPosition keeps its entries.
        Managers.Instance.LineMovementRendrer.numPositions = 0;
    }
}
