/*
 * Lets the player drag a path from the pointer. Pressing the pointer seeds the path with its
 * current cell and enables line drawing, and releasing it shows the accept button. StartMoving
 * then walks the pointer through each stored cell in turn, and afterwards restores the controllers
 * or ends the fast-button tutorial step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class LineMovement : MonoBehaviour
{
    bool isDown = false;
    void OnMouseDown()
    {
        var playerData = DataHelper.GetPlayerData();

        // Drawing starts only when no panel is open, the direction controller is off, no drawing
        // is already active and the tutorial level is above 1.
        if (UI_Buttons.PanelShown == null && !Managers.Instance.ButtonDirection.Active)
        {
            if(!Managers.Instance.PointerManager.IsLineMovementActive )
            {
                if(playerData.TutorialLevel > 1)
                {
                    Managers.ShowControllers(false);
                    Managers.Instance.MapManager.ClearLineMovementRendrer();
                    Managers.Instance.MapManager.LineMovementMatrixActualPosition.Clear();
                    Managers.Instance.PointerManager.AllowineMovement();
                    var pointerPosition = Managers.Instance.PointerManager.PointerGameObject.GetComponent<PointerMovement>().PointerScript.CurrentPosition;
                    Managers.Instance.MapManager.AddLineMovementPosition((int)pointerPosition.x, (int)pointerPosition.y);

                }
            }
        }
    }

    void CheckIfTutorialActive()
    {
        var pd = DataHelper.GetPlayerData();
        if( pd.ShowTutorial && (pd.TutorialLevel == 2))
        {
            GameObject.Find("Tutorials").transform.Find("T1").GetComponent<CanvasGroup>().alpha = 0f;
        }
    }

    void OnMouseUp()
    {
        if (Managers.Instance.PointerManager.IsLineMovementActive)
        {
            CheckIfTutorialActive();
            AcceptButton.ShowAcceptButton();
            // The fast button appears on release only outside the tutorial.
            if (!DataHelper.GetPlayerData().ShowTutorial && (DataHelper.GetPlayerData().TutorialLevel != 2))
            {
                Managers.ShowFastButton(true);
            }
        }
    }

    public IEnumerator StartMoving()
    {
        Managers.Instance.MapManager.ClearLineMovementRendrer();
       foreach (var element in Managers.Instance.MapManager.LineMovementMatrixActualPosition)
        {
            // Destroyed Unity objects compare as false, so the walk ends if the pointer was
            // destroyed during a step.
            if(!this)
            {//case player died
                yield break;
            }
            // Each step finishes before the next cell is taken.
            yield return GetComponent<PointerMovement>().MoveStep(element.Key);
            // If the path is cleared during a step, for example by a double tap or by switching to
            // the direction controller, the walk ends here.
            if (Managers.Instance.MapManager.LineMovementMatrixActualPosition.Count == 0)
            {
                yield break;
            }
               
        }
        Managers.Instance.MapManager.LineMovementMatrixActualPosition.Clear();
       
        var playerData = DataHelper.GetPlayerData();
        if (playerData.ShowTutorial && (playerData.TutorialLevel == 2))
        {
            GameObject.Find("Tutorials").transform.Find("pointerFastButton").GetComponent<CanvasGroup>().alpha = 0f;
            Managers.ResumeFrames();
            Managers.ShowFastButton(false);
        }
        else
            Managers.ShowControllers(true);
        
    }
}
