/*
 * A moving trap: its matrix position and direction, and drawing it on the map. An effect copy
 * (the fading trail of a move) is drawn the same way but never moves.
 */
using UnityEngine;

/// <summary>
/// Draw copies the trap prefab, places it and scales it like Pointer.Draw, tints it by direction,
/// and registers it in TrapManager.TrapGameObjects. An effect copy is drawn the same way, but its
/// TrapMovement.CanMove is false.
/// </summary>
public class Trap : IDrawable
{
    private readonly bool isEffect;

    public Trap(TrapManager.MovementDirection moveDirection, Vector2 gridSquareSizeInUnit, int x, int y, Grid.Size size, bool isEffect)
    {
        MoveDirection = moveDirection;
        GridSqaureSizeInUnit = gridSquareSizeInUnit;
        CurrentPosition = new Vector2(x, y);
        Size = (int)size;
        this.isEffect = isEffect;
    }

    public Vector2 CurrentPosition { get; set; }
    public TrapManager.MovementDirection MoveDirection { get; set; }
    public Vector2 GridSqaureSizeInUnit { get; private set; }
    public int Size { get; private set; }

    public GameObject Draw(GameObject onObject)
    {
        TrapManager trapManager = Managers.Instance.TrapManager;
        var trap = Managers.Instance.InstantiateObject(trapManager.TrapPrefap, onObject.transform, true) as GameObject;
        trap.transform.position = Map.MatrixToActualPosition(CurrentPosition, GridSqaureSizeInUnit, trap.transform.position.z);
        // The scale is Size over 10, as in Pointer.Draw; with Size 20, 0.7 becomes 0.35.
        trap.transform.localScale /= Size / 10f;

        // Vertical pairs get VetricalColor and horizontal pairs get HorizontalColor; every other
        // direction, such as the Corner_ directions, falls to CornerColor.
        switch (MoveDirection)
        {
            case TrapManager.MovementDirection.UpDown:
            case TrapManager.MovementDirection.DownUp:
                trap.GetComponent<SpriteRenderer>().color = trapManager.VetricalColor;
                break;
            case TrapManager.MovementDirection.LeftRight:
            case TrapManager.MovementDirection.RightLeft:
                trap.GetComponent<SpriteRenderer>().color = trapManager.HorizontalColor;
                break;
            default:
                trap.GetComponent<SpriteRenderer>().color = trapManager.CornerColor;
                break;
        }

        // Each drawn trap, including effect copies, is added to this list.
        trapManager.TrapGameObjects.Add(trap);
        TrapMovement movement = trap.GetComponent<TrapMovement>();
        movement.TrapScript = this;
        movement.CanMove = !isEffect;

        return trap;
    }
}
