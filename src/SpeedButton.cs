/*
 * Raises pointer movement speed by 50% while the button is held, or while Space is held in the
 * editor. A press caches the base speed in oldSpeed, and a release restores it and clears the
 * cache so the next press captures a fresh base. On tutorial levels 1 and 2, a press resumes
 * frames. A release pauses them again unless the pointer is gone, at (0,0) or at the map's end point.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.EventSystems;

public class SpeedButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private const int SPEED_PERCENT = 50;
    /// <summary>
    /// Null means no press is in progress; a value is the unboosted speed to restore.
    /// </summary>
    private float? oldSpeed;   
    private bool isPressed;

    private void Update()
    {
        if (Application.isEditor)
        {
            if (!oldSpeed.HasValue)
            {
                oldSpeed = PointerManager.MovementSpeed;
            }

            if (Input.GetKey(KeyCode.Space) || isPressed)
            {
                // Example: a base of 4 becomes 4 + 0.5 × 4 = 6.
                PointerManager.MovementSpeed = oldSpeed.Value + (SPEED_PERCENT/100f * oldSpeed.Value);
            } else
            {
                PointerManager.MovementSpeed = oldSpeed.Value;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        PlayerData playerData = DataHelper.GetPlayerData();
        if (playerData.ShowTutorial)
        {
            if (playerData.TutorialLevel == 2 || playerData.TutorialLevel == 1)
            {
                Managers.ResumeFrames();
            }
        }

        if (!oldSpeed.HasValue)
        {
            oldSpeed = PointerManager.MovementSpeed;
        }

        PointerManager.MovementSpeed = oldSpeed.Value + (SPEED_PERCENT / 100f * oldSpeed.Value);
        isPressed = true;

        // While the accept button is shown, line movement is blocked during the hold and allowed
        // again on release.
        if (AcceptButton.IsShown && Managers.Instance.PointerManager.IsLineMovementActive)
        {
            Managers.Instance.PointerManager.BlockineMovement();
        }

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PlayerData playerData = DataHelper.GetPlayerData();
        if (playerData.ShowTutorial)
        {
            if (playerData.TutorialLevel == 2 || playerData.TutorialLevel == 1)
            {
                if (Managers.Instance.PointerManager.PointerGameObject != null)
                {
                    Vector2 points = Managers.Instance.PointerManager.PointerGameObject.GetComponent<PointerMovement>().PointerScript.CurrentPosition;

                    if (points != new Vector2(0, 0)
                   && points != Managers.Instance.MapManager.CurrentMap.PointerEndPoint)
                    {
                        Managers.PauseFrames();
                    }
                }
            }
        }


        // OnPointerDown must have run first, since reading Value on a null oldSpeed throws.
        PointerManager.MovementSpeed = oldSpeed.Value;
        oldSpeed = null;
        isPressed = false;
        if (AcceptButton.IsShown && !Managers.Instance.PointerManager.IsLineMovementActive)
        {
            Managers.Instance.PointerManager.AllowineMovement();
        }

    }
}
