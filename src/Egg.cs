/*
 * Holds an egg's grid position, which EggManager uses as the key of its collected-egg record, and
 * a parser for the serialized egg list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Egg : MonoBehaviour
{
    public Egg(Vector2 matrixPosition)
    {
        this.CurrentPosition = matrixPosition;
    }

    public Vector2 CurrentPosition { get; set; }
}

public struct EggMetaData
{
    public int X;
    public int Y;

    public EggMetaData(int x, int y)
    {
        this.X = x;
        this.Y = y;
    }

    /// <summary>
    /// Uses the same "x,y|x,y" format as CheckPoint.ParseToArray, so "4,0" gives one entry with X 4
    /// and Y 0.
    /// </summary>
    public static EggMetaData[] ParseToArray(string eggsData)
    {
        List<EggMetaData> res = new List<EggMetaData>();

        var eggs = eggsData.Split('|');
        foreach (var item in eggs)
        {
            var indexes = item.Split(',');
            res.Add(new EggMetaData(int.Parse(indexes[0]), int.Parse(indexes[1])));
        }

        return res.ToArray();
    }
}
