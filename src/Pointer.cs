/*
 * The ball the player moves: its matrix position, and drawing it on the map.
 */
using UnityEngine;

/// <summary>
/// Draw copies the pointer prefab under the object it is given, places it at the world position of
/// CurrentPosition, and links this object and the copy both ways through PointerMovement and
/// PointerManager.
/// </summary>
public class Pointer : IDrawable
{
    private readonly Vector2 gridSquareSizeInUnit;
    private readonly int size;

    public Pointer(Vector2 position, Vector2 gridSquareSizeInUnit, Grid.Size size)
    {
        CurrentPosition = position;
        this.gridSquareSizeInUnit = gridSquareSizeInUnit;
        this.size = (int)size;
    }

    public Vector2 CurrentPosition { get; set; }

    public GameObject Draw(GameObject onObject)
    {
        var pointer = Managers.Instance.InstantiateObject(Managers.Instance.PointerManager.PointerPrefap, onObject.transform, true) as GameObject;
        pointer.transform.position = Map.MatrixToActualPosition(CurrentPosition, gridSquareSizeInUnit, pointer.transform.position.z);
        // Dividing by size over 10 shrinks the prefab's 0.7 scale; a size of 20 gives 0.35.
        pointer.transform.localScale /= size / 10f;
        pointer.GetComponent<PointerMovement>().PointerScript = this;
        Managers.Instance.PointerManager.PointerGameObject = pointer;

        return pointer;
    }
}
