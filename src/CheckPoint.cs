/*
 * Represents one checkpoint on a map grid. Draw spawns the checkpoint prefab at the world position
 * of its grid cell, scales it for the grid size and registers it with CheckPointManager. It shows
 * the checkpoint as checked if it is the active one. ParseToArray turns a serialized list into
 * grid coordinates.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckPoint : IDrawable
{
    private Vector2 Position;
    private Vector2 gridSquareSize;
    public readonly int size;

    public CheckPoint(Vector2 position, Vector2 gridSquareSize, Grid.Size size)
    {
        Position = position;
        this.gridSquareSize = gridSquareSize;
        // Stores the Grid.Size value as an int; Draw divides the prefab scale by a tenth of it.
        this.size = (int)size;
    }

    public GameObject Draw(GameObject onObject)
    {
        var cp = Managers.Instance.InstantiateObject(Managers.Instance.CheckPointManager.CPPrefap, onObject.transform, true) as GameObject;
        cp.transform.SetParent(Managers.Instance.MapManager.transform);
        cp.transform.position = Map.MatrixToActualPosition(Position, gridSquareSize, cp.transform.position.z);
        // Grid size 10 leaves the scale unchanged, while size 20 divides it by 2 and so halves it.
        cp.transform.localScale /= size / 10f;
        Managers.Instance.CheckPointManager.CheckPointsGameobject.Add(cp);
        cp.GetComponent<Checkpoint_Selector>().Position = Position;

        // GetActiveCheckPoint returns null when no checkpoint is active, and the comparison is
        // then false.
        if (Managers.Instance.CheckPointManager.GetActiveCheckPoint() == Position)
        {
            cp.GetComponent<Checkpoint_Selector>().SetCheck(true);
        }

        return cp;
    }

    /// <summary>
    /// Expects pairs "x,y" joined by '|', so "2,3|5,1" gives (2,3) and (5,1). An entry without a
    /// comma or with non-integer text throws.
    /// </summary>
    public static Vector2[] ParseToArray(string cpData)
    {
        List<Vector2> res = new List<Vector2>();

        var points = cpData.Split('|');
        foreach (var item in points)
        {
            var indexes = item.Split(',');
            res.Add(new Vector2(int.Parse(indexes[0]), int.Parse(indexes[1])));
        }

        return res.ToArray();
    }
}
