/*
 * The border of one grid square, drawn as a closed line on the square's GridBorder copy.
 */
using UnityEngine;

/// <summary>
/// Computes the four edges of one square from its centre and sets them as a closed five-point line
/// on the LineRenderer it is given, whose z it keeps.
/// </summary>
public class Outline : IDrawable
{
    private readonly Vector2 squareSizeInUnit;
    private readonly int column;
    private readonly int row;

    public Outline(Vector2 squareSizeInUnit, int column, int row)
    {
        this.squareSizeInUnit = squareSizeInUnit;
        this.column = column;
        this.row = row;
    }

    public GameObject Draw(GameObject lineObject)
    {
        float z = lineObject.transform.position.z;
        // The edges lie half a square from the centre; with 0.8-unit squares, left is centre.x -
        // 0.4 and right is centre.x + 0.4.
        Vector3 center = Map.MatrixToActualPosition(new Vector2(column, row), squareSizeInUnit, z);
        float left = center.x - squareSizeInUnit.x / 2;
        float right = center.x + squareSizeInUnit.x / 2;
        float top = center.y + squareSizeInUnit.y / 2;
        float bottom = center.y - squareSizeInUnit.y / 2;

        LineRenderer line = lineObject.GetComponent<LineRenderer>();
        // Five points are needed because the last one repeats the top-left corner to close the
        // square.
        line.numPositions = 5;
        line.SetPosition(0, new Vector3(left, top, z));
        line.SetPosition(1, new Vector3(right, top, z));
        line.SetPosition(2, new Vector3(right, bottom, z));
        line.SetPosition(3, new Vector3(left, bottom, z));
        line.SetPosition(4, new Vector3(left, top, z));

        return lineObject;
    }
}
