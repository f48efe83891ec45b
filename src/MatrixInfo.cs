/*
 * Attached to every grid square. Through mouse hover it drives the drawn path, whose squares are
 * the keys of MapManager.LineMovementMatrixActualPosition, with the last key as the path's end.
 * Hovering a square already on the path cuts the path back to it. Hovering a square in the same
 * row or column as the path's end extends the path one square at a time, stopping at a blocked
 * cell or a square already visited. isOvered keeps one hover from being handled again until the
 * mouse leaves.
 */
using UnityEngine;
using System.Linq;

public class MatrixInfo : MonoBehaviour
{
    public Vector2 Position { get; set; }
    public bool HaveLine { get; set; }
    bool isOvered = false;

    void OnMouseOver()
    {
        // Nothing happens when the pointer object is gone or when the hovered square is the
        // pointer's own square.
        if (!isOvered && Managers.Instance.PointerManager.PointerGameObject != null && Managers.Instance.PointerManager.PointerGameObject.GetComponent<PointerMovement>().PointerScript.CurrentPosition != Position)
        {
            if (Managers.Instance.MapManager.LineMovementMatrixActualPosition.Count > 0 && Managers.Instance.PointerManager.IsLineMovementActive)
            {
                Vector2 lastPos = Managers.Instance.MapManager.LineMovementMatrixActualPosition.Keys.ToList()[Managers.Instance.MapManager.LineMovementMatrixActualPosition.Keys.Count - 1];
                Vector2 delta = Position - lastPos;

                // The path ends at the hovered square's index, removing entries from the end. For
                // example, with 5 positions and the square at index 2, entries 4 and 3 are
                // removed, leaving 3.
                if (Managers.Instance.MapManager.LineMovementMatrixActualPosition.Keys.Count(k => k == Position) > 0)     //if mouse over a tile that is already been walked
                {
                    var lineRenderer = Managers.Instance.MapManager.GetLineMovementRendrer();
                    int index = Managers.Instance.MapManager.LineMovementMatrixActualPosition.Keys.ToList().IndexOf(Position);
                    // The count starts from the line renderer's position total, so this loop
                    // expects that total to equal the number of path keys.
                    for (int count = lineRenderer.numPositions; count > index + 1; count--)
                    {
                        Managers.Instance.MapManager.LineMovementMatrixActualPosition.Remove(Managers.Instance.MapManager.LineMovementMatrixActualPosition.Keys.ToList()[count - 1]);
                        lineRenderer.numPositions--;
                    }
                }
                else if (delta.x == 0 || delta.y == 0)  //if mouse over a square in line with the last walked tile
                {
                    // Steps from the square next to the path's end up to the hovered one. For
                    // example, from end (2,1) hovering (2,4): dy is 3, so i goes 2, 1, 0 and adds
                    // (2,2), (2,3) and (2,4).
                    for (int i = (int)Mathf.Abs(delta.y) - 1; i >= 0; i--)
                    {
                        Vector2 nextMatrixPosition = new Vector2((int)this.Position.x, (int)this.Position.y - i * (int)Mathf.Sign(delta.y));
                        if (Managers.Instance.MapManager.CurrentMap.MapMatrix.Data[(int)nextMatrixPosition.y, (int)nextMatrixPosition.x] == 0)
                        {
                            // Returning here skips setting isOvered, so the hover is tried again
                            // on the next OnMouseOver call. Squares added before the blocked one
                            // stay on the path.
                            return;
                        }
                        if (Managers.Instance.MapManager.LineMovementMatrixActualPosition.Keys.Count(k => k == nextMatrixPosition) > 0)
                        {
                            return;
                        }
                        Managers.Instance.MapManager.AddLineMovementPosition((int)nextMatrixPosition.x, (int)nextMatrixPosition.y);
                    }
                    for (int i = (int)Mathf.Abs(delta.x) - 1; i >= 0; i--)
                    {
                        Vector2 nextMatrixPosition = new Vector2((int)this.Position.x - i * (int)Mathf.Sign(delta.x), (int)this.Position.y);
                        if (Managers.Instance.MapManager.CurrentMap.MapMatrix.Data[(int)nextMatrixPosition.y, (int)nextMatrixPosition.x] == 0)
                        {
                            return;
                        }
                        if (Managers.Instance.MapManager.LineMovementMatrixActualPosition.Keys.Count(k => k == nextMatrixPosition) > 0)
                        {
                            return;
                        }
                        Managers.Instance.MapManager.AddLineMovementPosition((int)nextMatrixPosition.x, (int)nextMatrixPosition.y);
                    }
                }
            }
            isOvered = true;
        }
    }

    void OnMouseExit()
    {
        isOvered = false;
    }
}
