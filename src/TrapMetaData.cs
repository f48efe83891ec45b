/*
 * Holds trap setup values parsed from text. Entries are separated by '|' and fields by ',' in the
 * order direction name, start x, start y. Any malformed entry throws, and then no array is
 * returned.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public struct TrapMetaData
{

    public TrapManager.MovementDirection MoveDirection;
    public int StartX;
    public int StartY;
    public TrapMetaData(TrapManager.MovementDirection moveDirection, int startX, int startY)
    {
        this.MoveDirection = moveDirection;
        this.StartX = startX;
        this.StartY = startY;
        this.TrapObject = null;
    }
    public GameObject TrapObject { get; private set; }
    /// <summary>
    /// Because TrapMetaData is a struct, this changes only the copy it is called on, such as an
    /// array element accessed in place.
    /// </summary>
    public void SetTrapObject(GameObject trap)
    {
        TrapObject = trap;
    }

    public static TrapMetaData[] ParseToArray(string trapsData)
    {
        var list = new List<TrapMetaData>();
        var traps = trapsData.Split('|');

        foreach (var trap in traps)
        {
            var att = trap.Split(',');

            list.Add(new TrapMetaData(
                (TrapManager.MovementDirection)Enum.Parse(typeof(TrapManager.MovementDirection), att[0]),
                int.Parse(att[1]),
                int.Parse(att[2])
                ));
        }
        return list.ToArray();
    }

}
