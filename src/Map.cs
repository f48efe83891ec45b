/*
 * Holds one level's data: matrix, pointer start and end, and optional eggs, traps and checkpoints.
 * Parse builds it from a '#'-separated string, and the constructor pushes the speed settings into
 * static fields on the pointer and trap managers. Draw builds the scene in a fixed order: grid,
 * end point, traps, eggs, checkpoints, then the pointer. The later steps use the grid's square
 * size, and the pointer placement depends on the checkpoint manager's state. The static helpers
 * convert between world positions and percent coordinates measured from the top-left of the map's
 * BoxCollider2D.
 */
using UnityEngine;

public class Map : IDrawable
{
    public Map(Matrix mapMatrix, Vector2 pointerStartPoint, Vector2 pointerEndPoint, TrapMetaData[] traps = null, EggMetaData[] eggs = null, Vector2[] checkPoints = null,float PointerSpeed = 6, float TrapFadeSpeed = 0.3f, float TrapMovementSpeed = 0.1f)
    {
        MapMatrix = mapMatrix;
        PointerStartPoint = pointerStartPoint;
        PointerEndPoint = pointerEndPoint;
        Traps = traps;
        Eggs = eggs;
        CheckPoints = checkPoints;
        // The Size enum values equal column counts (5 to 30), so a width of 20 gives xSmall. A
        // width outside those values becomes an unnamed enum value.
        GridSize = (Grid.Size)mapMatrix.Width;
        PointerManager.MovementSpeed = PointerSpeed;
        TrapManager.MovementSpeedEffectInSec = TrapFadeSpeed;
        TrapManager.MovementSpeedInSec = TrapMovementSpeed;
    }
    public Matrix MapMatrix { get; private set; }
    public Vector2 PointerStartPoint { get; private set; }
    public Vector2 PointerEndPoint { get; private set; }
    public TrapMetaData[] Traps { get; private set; }
    public EggMetaData[] Eggs { get; private set; }
    public Vector2[] CheckPoints { get; private set; }
    public Grid.Size GridSize { get; private set; }
    public GameObject EndPointGameobject { get; private set; }

    public GameObject Draw(GameObject onObject)
    {
        //Draw grid
        Grid grid = new Grid();
        grid.Draw(onObject);
        // The grid is stored on MapManager before the rest is drawn, so other code can read it
        // from there.
        Managers.Instance.MapManager.CurrentMapGrid = grid;


        //Draw end point
        GameObject endPoint = (GameObject)Managers.Instance.InstantiateObject(Managers.Instance.MapManager.EndPointPrefap, onObject.transform, true);
        endPoint.transform.position = MatrixToActualPosition(PointerEndPoint, grid.SquareSizeInUnit, endPoint.transform.position.z);
        // Scale is divided by columns/10, so a 20-column map halves the end point and a 5-column
        // map doubles it.
        endPoint.transform.localScale /= ((int)GridSize / 10f);
        EndPointGameobject = endPoint;
        // With no eggs the end point is opened straight away. Otherwise it starts closed.
        if (Eggs == null)
        {
            Managers.Instance.MapManager.OpenEndPoint();
        }
        else
        {
            Managers.Instance.MapManager.CloseEndPoint();
        }


        //Draw Traps
        if (Traps != null)
        {
            // The manager's trap list is cleared first, and each metadata entry then receives its
            // newly drawn object through SetTrapObject.
            Managers.Instance.TrapManager.TrapGameObjects.Clear();
            foreach(var trap in Traps)
            {
                Trap newTrap = new Trap(trap.MoveDirection, grid.SquareSizeInUnit, trap.StartX, trap.StartY, this.GridSize, false);
                var trapGameObject = newTrap.Draw(onObject);
                trap.SetTrapObject(trapGameObject);
            }
        }
        else
        {
            // Pointer movement is only enabled here when the map has no traps.
            Managers.Instance.PointerManager.AllowMovement();
        }


        //Draw Eggs
        if (Eggs != null)
        {
            // Each egg is placed at the centre of its square and told its matrix position, and
            // then the whole set is handed to EggManager.Init at once.
            System.Collections.Generic.List<GameObject> listEggs = new System.Collections.Generic.List<GameObject>();
            foreach (var egg in Eggs)
            {
                GameObject egggGameobject = (GameObject)Managers.Instance.InstantiateObject(Managers.Instance.EggManager.EggPrefap, onObject.transform, true);
                egggGameobject.transform.position = MatrixToActualPosition(new Vector2(egg.X, egg.Y), grid.SquareSizeInUnit, egggGameobject.transform.position.z);
                egggGameobject.GetComponent<Egg>().CurrentPosition = new Vector2(egg.X, egg.Y);
                listEggs.Add(egggGameobject);
            }
            Managers.Instance.EggManager.Init(listEggs.ToArray());
        }


        // CheckPoints
        if(CheckPoints != null)
        {
            Managers.Instance.CheckPointManager.InitCheckPoints(CheckPoints);
            foreach (var pos in CheckPoints)
            {
                CheckPoint cp = new CheckPoint(pos, grid.SquareSizeInUnit, this.GridSize);
                cp.Draw(onObject);
            }
        }
        else
        {
            // With no checkpoints the manager's list is emptied, so GetActiveCheckPoint below
            // cannot return an entry from an earlier map.
            Managers.Instance.CheckPointManager.CheckPoints.Clear();
        }

        //Pointer draw
        Pointer pointer = new Pointer(Managers.Instance.CheckPointManager.GetActiveCheckPoint() ?? PointerStartPoint, grid.SquareSizeInUnit, this.GridSize);
        pointer.Draw(onObject);

        return null;
    }


    public static int ActualWidth
    {
        get
        {
            BoxCollider2D boxCollider = Managers.Instance.MapManager.gameObject.GetComponent<BoxCollider2D>();
            return CameraHelper.UnitToPixel(boxCollider.bounds.size.x);
        }
    }

    public static int ActualHeight
    {
        get
        {
            BoxCollider2D boxCollider = Managers.Instance.MapManager.gameObject.GetComponent<BoxCollider2D>();
            return CameraHelper.UnitToPixel(boxCollider.bounds.size.y);
        }
    }

    /// <summary>
    /// Converts a matrix position to the centre of its square: top-left corner, plus column times
    /// width, minus row times height, plus half a square. For example, (2,3) with 0.5-unit squares
    /// is offset by (1.25, -1.75) from the corner.
    /// </summary>
    public static Vector3 MatrixToActualPosition(Vector2 matrixPos, Vector2 gridSquareSize, float z)
    {
        return Map.DrivedToRelativePosition(new Vector3(0, 0)) + new Vector3(matrixPos.x * gridSquareSize.x, matrixPos.y * -gridSquareSize.y, z) + new Vector3((gridSquareSize.x / 2), -(gridSquareSize.y / 2));
    }

    /// <summary>
    /// Maps percent coordinates to world coordinates: 0 to 100 across the collider's width, and 0
    /// to 100 down its height from the top edge. For example, (50,50) is the collider's centre. z
    /// passes through unchanged.
    /// </summary>
    public static Vector3 DrivedToRelativePosition(Vector3 drivedPosition)
    {
        Vector3 position = Vector3.zero;
        BoxCollider2D boxCollider = Managers.Instance.MapManager.gameObject.GetComponent<BoxCollider2D>();
        float width = boxCollider.bounds.size.x;
        float height = boxCollider.bounds.size.y;
        float ezo_scale_x = width / 100f;
        float ezo_scale_y = height / 100f;
        float xPos = ezo_scale_x * drivedPosition.x;
        float yPos = ezo_scale_y * drivedPosition.y;
        position.x = boxCollider.gameObject.transform.position.x - width / 2 + xPos;
        position.y = boxCollider.gameObject.transform.position.y + height / 2 - yPos;
        position.z = drivedPosition.z;
        return position;
    }

    /// <summary>
    /// The inverse of DrivedToRelativePosition. It maps a world point to percent of the collider's
    /// width and height, with y measured downward from the top edge.
    /// </summary>
    public static Vector3 RelativeToDrivedPosition(Vector3 actualPosition)
    {
        Vector3 drivedPosition = Vector3.zero;
        BoxCollider2D boxCollider = Managers.Instance.MapManager.gameObject.GetComponent<BoxCollider2D>();
        float width = boxCollider.bounds.size.x;
        float height = boxCollider.bounds.size.y;
        drivedPosition.x = (width / 2 + actualPosition.x - boxCollider.gameObject.transform.position.x) / width * 100f;
        drivedPosition.y = (height / 2 - actualPosition.y + boxCollider.gameObject.transform.position.y) / height * 100f;
        drivedPosition.z = actualPosition.z;
        return drivedPosition;
    }

    /// <summary>
    /// The sections are: 0 is the matrix, 1 is the start "x,y", 2 is the end "x,y", then optionally
    /// 3 for eggs, 4 for traps and 5 for checkpoints. A missing or empty optional section becomes
    /// null. Fewer than three sections throw an index exception, and a non-integer coordinate makes
    /// int.Parse throw.
    /// </summary>
    public static Map Parse(string str,float PointerSpeed = 7f, float TrapFadeSpeed = 0.3f, float TrapMovementSpeed = 0.1f
  )
    {
        string[] MainSplitter = str.Split(new char[] { '#' });
        string[] StartStringArr = MainSplitter[1].Split(new char[] { ',' });
        string[] EndStringArr = MainSplitter[2].Split(new char[] { ',' });
        Matrix newMatrix = Matrix.Parse(MainSplitter[0]);
        Vector2 start = new Vector2(int.Parse(StartStringArr[0]), int.Parse(StartStringArr[1]));
        Vector2 end = new Vector2(int.Parse(EndStringArr[0]), int.Parse(EndStringArr[1]));
        EggMetaData[] eggs = null;
        if (MainSplitter.Length > 3 && MainSplitter[3] != string.Empty)
        {
            eggs = EggMetaData.ParseToArray(MainSplitter[3]);
        }
        TrapMetaData[] traps = null;
        if (MainSplitter.Length > 4 && MainSplitter[4] != string.Empty)
        {
            traps = TrapMetaData.ParseToArray(MainSplitter[4]);
        }
        Vector2[] checkPoints = null;
        if(MainSplitter.Length > 5 && MainSplitter[5] != string.Empty)
        {
            checkPoints = CheckPoint.ParseToArray(MainSplitter[5]);
        }
        // Eggs come from section 3 and traps from section 4, while the constructor takes traps
        // before eggs.
        return new Map(newMatrix, start, end, traps, eggs, checkPoints, PointerSpeed, TrapFadeSpeed, TrapMovementSpeed);
    }
}
