/*
 * Moves each trap around the current map one cell at a time in its assigned straight or diagonal
 * direction. Update starts the Begin coroutine whenever both the trap and the trap manager allow
 * movement and no Begin is already running, and it ends the level when the trap occupies the
 * pointer's cell. Each Begin call does one of two things. It jumps the trap one cell through
 * MoveStep and waits. Or, when the next cell is off the matrix, holds 0, or is the end point, it
 * only reverses the direction, so traps bounce back and forth. An optional fading copy is left on
 * the cell just vacated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrapMovement : MonoBehaviour
{
    /// <summary>
    /// Set while Begin runs, so Update starts at most one Begin per trap.
    /// </summary>
    private bool CorotineWorking;
    private bool firstTime = true;
 
    public Trap TrapScript { get; set; } //the script doesn't locate in the gameobject
    public bool CanMove { get; set; }

  
    private void Update() //doesn't used FixedUpdate bcs input cannot working in FixedUpdate()
    {
        // The collision check runs every frame, including while Begin waits between steps, so a
        // pointer that walks into a resting trap's cell ends the level.
        if (CanMove &&  Managers.Instance.TrapManager.CanMove && Managers.Instance.PointerManager.PointerGameObject.GetComponent<PointerMovement>().PointerScript.CurrentPosition == TrapScript.CurrentPosition )
        {
            Managers.Instance.MapManager.GetComponent<MapEvents>().LoseInMap(Managers.Instance.MapManager.CurrentMap);
        }

        if (CanMove && Managers.Instance.TrapManager.CanMove && !CorotineWorking)
        {
            StartCoroutine(Begin());
        }
    }

    private IEnumerator Begin()
    {
        CorotineWorking = true;

        // Only the first Begin of each trap waits half a second and then calls AllowMovement on
        // the pointer manager. Later runs go straight to stepping.
        if (firstTime)
        {
            yield return new WaitForSeconds(0.5F);
            Managers.Instance.PointerManager.AllowMovement();
            firstTime = false;
        }

        Vector2 position = TrapScript.CurrentPosition;
        Vector2 nextPosition = Vector2.zero;
        Matrix matrix = Managers.Instance.MapManager.CurrentMap.MapMatrix;

        // Directions come in opposite pairs that swap on reversal. DownUp (y+1) pairs with UpDown
        // (y-1), and RightLeft (x-1) with LeftRight (x+1). Corner_UpDownRightLeft (x-1, y+1) pairs
        // with Corner_DownUpLeftRight (x+1, y-1), and Corner_UpDownLeftRight (x+1, y+1) with
        // Corner_DownUpRightLeft (x-1, y-1).
        switch (TrapScript.MoveDirection)
        {
            case TrapManager.MovementDirection.DownUp:

                nextPosition = new Vector2((int)position.x, (int)position.y + 1);

                if (!CheckPointerInNextPositon(nextPosition))
                {
                    Managers.Instance.MapManager.GetComponent<MapEvents>().LoseInMap(Managers.Instance.MapManager.CurrentMap);
                    yield break;
                }

                // The edge test comes first and || short-circuits, so Data is never indexed
                // outside the matrix. For example, a trap on the bottom row with Height 6 (y = 5)
                // reverses without reading row 6.
                if (position.y == matrix.Height - 1 || matrix.Data[(int)nextPosition.y, (int)nextPosition.x] == 0 || nextPosition == Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
                {
                    // A reversing call neither moves nor waits. Begin ends at once, and the next
                    // frame's Update moves the trap the other way.
                    TrapScript.MoveDirection = TrapManager.MovementDirection.UpDown;
                }
                else
                {
                    yield return StartCoroutine(MoveStep(position, nextPosition));
                }
                break;
            case TrapManager.MovementDirection.UpDown:
                nextPosition = new Vector2((int)position.x, (int)position.y - 1);

                if (!CheckPointerInNextPositon(nextPosition)) 
                {
                    Managers.Instance.MapManager.GetComponent<MapEvents>().LoseInMap(Managers.Instance.MapManager.CurrentMap);
                    yield break;
                }

                // Moving up, the top row (y = 0) is the edge. In every direction, reaching the end
                // point's cell also reverses the trap, so traps never enter it.
                if (position.y == 0 || matrix.Data[(int)nextPosition.y, (int)nextPosition.x] == 0 || nextPosition == Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
                {
                    TrapScript.MoveDirection = TrapManager.MovementDirection.DownUp;
                }
                else
                {
                    yield return StartCoroutine(MoveStep(position, nextPosition)); 
                }
                break;
            case TrapManager.MovementDirection.RightLeft:
                nextPosition = new Vector2((int)position.x - 1, (int)position.y);

                if (!CheckPointerInNextPositon(nextPosition)) 
                {
                    Managers.Instance.MapManager.GetComponent<MapEvents>().LoseInMap(Managers.Instance.MapManager.CurrentMap);
                    yield break;
                }

                if (position.x == 0 || matrix.Data[(int)nextPosition.y, (int)nextPosition.x] == 0 || nextPosition == Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
                {
                    TrapScript.MoveDirection = TrapManager.MovementDirection.LeftRight;
                }
                else
                {
                    yield return StartCoroutine(MoveStep(position, nextPosition)); 
                }
                break;
            case TrapManager.MovementDirection.LeftRight:
                nextPosition = new Vector2((int)position.x + 1, (int)position.y);

                if (!CheckPointerInNextPositon(nextPosition)) 
                {
                    Managers.Instance.MapManager.GetComponent<MapEvents>().LoseInMap(Managers.Instance.MapManager.CurrentMap);
                    yield break;
                } 

                if (position.x == matrix.Width - 1 || matrix.Data[(int)nextPosition.y, (int)nextPosition.x] == 0 || nextPosition == Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
                {
                    TrapScript.MoveDirection = TrapManager.MovementDirection.RightLeft;
                }
                else
                {
                    yield return StartCoroutine(MoveStep(position, nextPosition));
                }
                break;
            case TrapManager.MovementDirection.Corner_UpDownRightLeft:
                nextPosition = new Vector2((int)position.x - 1, (int)position.y + 1);

                if (!CheckPointerInNextPositon(nextPosition)) 
                {
                    Managers.Instance.MapManager.GetComponent<MapEvents>().LoseInMap(Managers.Instance.MapManager.CurrentMap);
                    yield break;
                }

                // Diagonal moves check both edges they could cross. A trap at x = 0 heading to
                // (x-1, y+1) reverses even if the row below has room.
                if (position.x == 0 || position.y == matrix.Height - 1 || matrix.Data[(int)nextPosition.y, (int)nextPosition.x] == 0 || nextPosition == Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
                {
                    TrapScript.MoveDirection = TrapManager.MovementDirection.Corner_DownUpLeftRight;
                }
                else
                {
                    yield return StartCoroutine(MoveStep(position, nextPosition)); 
                }
                break;
            case TrapManager.MovementDirection.Corner_DownUpLeftRight:
                nextPosition = new Vector2((int)position.x + 1, (int)position.y - 1);

                if (!CheckPointerInNextPositon(nextPosition)) 
                {
                    Managers.Instance.MapManager.GetComponent<MapEvents>().LoseInMap(Managers.Instance.MapManager.CurrentMap);
                    yield break;
                }

                if (position.x == matrix.Width - 1 || position.y == 0 || matrix.Data[(int)nextPosition.y, (int)nextPosition.x] == 0 || nextPosition == Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
                {
                    TrapScript.MoveDirection = TrapManager.MovementDirection.Corner_UpDownRightLeft;
                }
                else
                {
                    yield return StartCoroutine(MoveStep(position, nextPosition)); 
                }
                break;
            case TrapManager.MovementDirection.Corner_UpDownLeftRight:
                nextPosition = new Vector2((int)position.x + 1, (int)position.y + 1);

                if (!CheckPointerInNextPositon(nextPosition)) 
                {
                    Managers.Instance.MapManager.GetComponent<MapEvents>().LoseInMap(Managers.Instance.MapManager.CurrentMap);
                    yield break;
                }

                if (position.x == matrix.Width - 1 || position.y == matrix.Height - 1 || matrix.Data[(int)nextPosition.y, (int)nextPosition.x] == 0 || nextPosition == Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
                {
                    TrapScript.MoveDirection = TrapManager.MovementDirection.Corner_DownUpRightLeft;
                }
                else
                {
                    yield return StartCoroutine(MoveStep(position, nextPosition)); 
                }
                break;
            case TrapManager.MovementDirection.Corner_DownUpRightLeft:
                nextPosition = new Vector2((int)position.x - 1, (int)position.y - 1);

                if (!CheckPointerInNextPositon(nextPosition)) 
                {
                    Managers.Instance.MapManager.GetComponent<MapEvents>().LoseInMap(Managers.Instance.MapManager.CurrentMap);
                    yield break;
                }

                if (position.x == 0 || position.y == 0 || matrix.Data[(int)nextPosition.y, (int)nextPosition.x] == 0 || nextPosition == Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
                {
                    TrapScript.MoveDirection = TrapManager.MovementDirection.Corner_UpDownLeftRight;
                }
                else
                {
                    yield return StartCoroutine(MoveStep(position, nextPosition)); 
                }
                break;
        }

        CorotineWorking = false;
    }


    private IEnumerator MoveStep(Vector2 oldMatrixPos, Vector2 matrixPosition)
    {
        Vector2 gridSquareSize = Managers.Instance.MapManager.CurrentMapGrid.SquareSizeInUnit; //获得边长

        Vector3 targetPos = Map.MatrixToActualPosition(matrixPosition, gridSquareSize,transform.position.z); //矩阵坐标转换为实际坐标

        // The fade copy is started before the jump, so it is drawn on the cell being left.
        if (TrapManager.FadeEffect)
        {
            StartCoroutine(ShowEffect(oldMatrixPos));
        }
        // The trap jumps rather than glides: its position and matrix cell change in the same
        // frame, and then the wait sets the pace. For example, a MovementSpeedInSec of 0.3 gives
        // roughly one cell every 0.3 seconds.
        transform.position = targetPos;
        TrapScript.CurrentPosition = matrixPosition;

        yield return new WaitForSeconds(TrapManager.MovementSpeedInSec);

    }


    private IEnumerator ShowEffect(Vector2 oldMatrixPos)
    {

        // The copy is a new Trap at the old cell, with the same direction, square size and size,
        // drawn with the map manager's object. Its alpha starts 0.5 below that of the drawn
        // sprite.
        var effect = new Trap(TrapScript.MoveDirection, TrapScript.GridSqaureSizeInUnit, (int)oldMatrixPos.x,(int) oldMatrixPos.y, (Grid.Size)TrapScript.Size, true).Draw(Managers.Instance.MapManager.gameObject);
        var sr = effect.GetComponent<SpriteRenderer>();
        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, sr.color.a-0.5F);

        float t = 0;

        // t grows by MovementSpeedEffectInSec per second, so the fade lasts about 1 /
        // MovementSpeedEffectInSec seconds, which is 0.5 seconds for a value of 2. Because each
        // frame lerps from the current alpha, the alpha drops faster than linearly.
        while (t < 1)
        {
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, Mathf.Lerp(sr.color.a, 0F, t));
            t += TrapManager.MovementSpeedEffectInSec * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0F);

        // The copy is taken out of the trap manager's list before it is destroyed, so later scans
        // of TrapGameObjects do not reach the destroyed copy.
        Managers.Instance.TrapManager.TrapGameObjects.Remove(effect);
        Destroy(effect);
    }

    private bool CheckPointerInNextPositon(Vector2 nextPositon)
    {
        if (Managers.Instance.PointerManager.PointerGameObject.GetComponent<PointerMovement>().PointerScript.CurrentPosition == nextPositon)
        {
            return true;
        }
        return true;
    }
}
