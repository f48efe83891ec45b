/*
 * Moves the player pointer across the current map's matrix one cell per arrow-key step. Only cells
 * holding 1 can be entered, and the row index grows downward. Each move runs as the MoveStep
 * coroutine, and CorotineWorking blocks new moves until that coroutine ends; during the glide,
 * CurrentPosition switches to the target cell shortly before arrival. Every frame, Update also
 * ends the level if a moving trap shares the pointer's cell. Each finished step either wins at the
 * map's end point or runs the tutorial, egg and checkpoint handling.
 */
using System.Collections;
using UnityEngine;
using System.Linq;
public class PointerMovement : MonoBehaviour
{
    private bool CorotineWorking;
    private bool firstTime=true;
    public enum MovementDirection { Left, Right, Up, Down }
    public Pointer PointerScript { get; set; }


    private void Update()
    {

        if (Managers.Instance.PointerManager.CanMove && Managers.Instance.TrapManager.TrapGameObjects.Where(t=> t.GetComponent<TrapMovement>().CanMove).Where(t => t.GetComponent<TrapMovement>().TrapScript.CurrentPosition == PointerScript.CurrentPosition).Count() > 0)
        {
            Managers.Instance.MapManager.GetComponent<MapEvents>().LoseInMap(Managers.Instance.MapManager.CurrentMap);
        }
        
        if (Managers.Instance.PointerManager.PointerGameObject != null && !CorotineWorking && Managers.Instance.PointerManager.CanMove)
        {
            // GetKey reports true on every frame while a key is held, so holding a key keeps
            // stepping. When several keys are held, the order of priority is Down, then Right,
            // Left and Up.
            if (Input.GetKey(KeyCode.DownArrow))
            {
                DetermineMovement(MovementDirection.Down);
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                DetermineMovement(MovementDirection.Right);
            }
            else if (Input.GetKey(KeyCode.LeftArrow))
            {
                DetermineMovement(MovementDirection.Left);
            }
            else if (Input.GetKey(KeyCode.UpArrow))
            {
                DetermineMovement(MovementDirection.Up);
            }
        }
    }
    public void DetermineMovement(MovementDirection direction)
    {
        Vector2 step = PointerScript.CurrentPosition;

        // Once the pointer stands on the end point, no further moves are accepted.
        if (Managers.Instance.PointerManager.PointerGameObject != null && !CorotineWorking && Managers.Instance.PointerManager.CanMove && step != Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
        {
            Matrix matrix = Managers.Instance.MapManager.CurrentMap.MapMatrix;

            // Data is indexed as [row, column], that is [y, x]. From (2,3), a Down move needs 4 <
            // Height and Data[4,2] == 1. The bound is tested first, so the index stays in range.
            if (direction == MovementDirection.Down && step.y + 1 < matrix.Height && matrix.Data[(int)step.y + 1, (int)step.x] == 1)
            {
                StopAllCoroutines();
                StartCoroutine(MoveStep(new Vector2(step.x, step.y + 1)));
            }
            else if (direction == MovementDirection.Left && step.x - 1 > -1 && matrix.Data[(int)step.y, (int)step.x - 1] == 1)
            {
                StopAllCoroutines();
                StartCoroutine(MoveStep(new Vector2(step.x - 1, step.y)));
            }
            else if (direction == MovementDirection.Right && step.x + 1 < matrix.Width && matrix.Data[(int)step.y, (int)step.x + 1] == 1)
            {
                StopAllCoroutines();
                StartCoroutine(MoveStep(new Vector2(step.x + 1, step.y)));
            }
            else if (direction == MovementDirection.Up && step.y - 1 > -1 && matrix.Data[(int)step.y - 1, (int)step.x] == 1)
            {
                StopAllCoroutines();
                StartCoroutine(MoveStep(new Vector2(step.x, step.y - 1)));
            }
         
        }
    }

    public IEnumerator MoveStep(Vector2 matrixPosition)
    {
        Managers.Instance.MapManager.ClearLineMovementRendrer();

        CorotineWorking = true;
        Vector2 gridSquareSize = Managers.Instance.MapManager.CurrentMapGrid.SquareSizeInUnit; //获得边长

        // A moving trap on the target cell ends the level before the pointer leaves its current
        // cell.
        if (!CheckTrapInNextPositon(matrixPosition))
        {
            Managers.Instance.MapManager.GetComponent<MapEvents>().LoseInMap(Managers.Instance.MapManager.CurrentMap);
            CorotineWorking = false;
            StopAllCoroutines();
            yield break;
        }

        // While the end point is closed, a step into it is refused. The pointer stays where it is
        // and input is unlocked again.
        if (!Managers.Instance.MapManager.IsEndPointOpened && matrixPosition == Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
        {
            CorotineWorking = false;
            StopAllCoroutines();
            yield break;
        }

        Vector3 targetPos = Map.MatrixToActualPosition(matrixPosition,gridSquareSize,transform.position.z); //矩阵坐标转换为实际坐标

        while (targetPos != transform.position)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, PointerManager.MovementSpeed * Time.deltaTime);
            
            // With a square height of 0.9 units, the cell switches once the pointer is within 0.1
            // units, so trap collision checks see the new cell slightly before arrival.
            if (Vector3.Distance(targetPos, transform.position) <= gridSquareSize.y /9)
            {
                PointerScript.CurrentPosition = matrixPosition;
            }
            yield return new WaitForEndOfFrame();
            // Unity's overloaded equality makes a destroyed component compare equal to null, so
            // the glide stops if this object is destroyed in the middle of a step.
            if (this == null)
            {
                break;
            }
        }
        if (matrixPosition != Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
        {
            OnNewPosition();
        }
        else
        {
            Managers.Instance.MapManager.GetComponent<MapEvents>().WinInMap(Managers.Instance.MapManager.CurrentMap);
        }
        CorotineWorking = false;
    }

    private void OnNewPosition()
    {
        // The tutorial hook fires only on tutorial level 1 with tutorials enabled, when the
        // pointer lands on cell (5, 0).
        if (DataHelper.GetPlayerData().ShowTutorial && DataHelper.GetPlayerData().TutorialLevel == 1 && PointerScript.CurrentPosition == new Vector2(5 ,0))
        {
            Managers.Instance.StartCoroutine(Maps.MapT1_Staff());
        }

        //collect eggs
        if (Managers.Instance.EggManager.Eggs != null)
        {
            var eggs = Managers.Instance.EggManager.Eggs;
            // The list is walked from its end so that removals made while collecting would not
            // shift entries still to be visited.
            for (int i = Managers.Instance.EggManager.Eggs.Count - 1; i >= 0 ; i--)
            {
                if (eggs[i] != null && eggs[i].GetComponent<Egg>().CurrentPosition == PointerScript.CurrentPosition)
                {
                    Managers.Instance.EggManager.Collect(eggs[i]);
                }
            }
        }
        //active check point
        if (Managers.Instance.CheckPointManager.CheckPoints != null && Managers.Instance.CheckPointManager.CheckPoints.Where(cp => cp.Key == PointerScript.CurrentPosition).Count() > 0)
        {
            Managers.Instance.CheckPointManager.ActiveCheckPoint(Managers.Instance.CheckPointManager.CheckPoints.Where(cp => cp.Key == PointerScript.CurrentPosition).Select(c=>c.Key).SingleOrDefault());
        }
    }

    private bool CheckTrapInNextPositon(Vector2 nextPositon)
    {
        foreach (var item in Managers.Instance.TrapManager.TrapGameObjects)
        {
            // Null entries and traps that cannot move are ignored.
            if (item!=null && item.GetComponent<TrapMovement>().CanMove && nextPositon == item.GetComponent<TrapMovement>().TrapScript.CurrentPosition)
            {
                return false;
            }
        }
        return true;
    }

}
