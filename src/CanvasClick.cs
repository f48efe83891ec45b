/*
 * Polls touches every frame. During the tutorial a single tap hides the current tip, and a double
 * tap while a path with at least one cell is being drawn cancels that path and brings the
 * controllers back.
 */
using UnityEngine;
using System.Linq;

public class CanvasClick : MonoBehaviour {

    void Update()
    {
        // Skips everything until the Managers instance exists.
        if(Managers.Instance != null)
        {
            if (DataHelper.GetPlayerData().ShowTutorial)
            {
                if (Input.touches.Count(t => t.tapCount == 1) > 0)
                {
                    CheckIfTutorialActive();
                }
            }
            if (Managers.Instance.PointerManager.IsLineMovementActive && Managers.Instance.MapManager.LineMovementMatrixActualPosition.Count > 0)
            {
                foreach (Touch touch in Input.touches)
                {
                    // Resets the same state as switching to the direction controller: the buttons,
                    // the line renderer and the path cells.
                    if (touch.tapCount == 2)
                    {
                        Managers.ShowFastButton(false);
                        Managers.ShowControllers(true);
                        AcceptButton.HideAcceptButton();
                        Managers.Instance.PointerManager.BlockineMovement();
                        Managers.Instance.MapManager.ClearLineMovementRendrer();
                        Managers.Instance.MapManager.LineMovementMatrixActualPosition.Clear();
                    }
                }
            }
        }
    }
    void CheckIfTutorialActive()
    {
        var pd = DataHelper.GetPlayerData();
        // Level 3 hides tip T3 and level 1 hides T2; other levels leave the tips alone.
        if (pd.TutorialLevel == 3)
        {
            GameObject.Find("Tutorials").transform.Find("T3").GetComponent<CanvasGroup>().alpha = 0f;
        }
        else if (pd.TutorialLevel == 1)
        {
            GameObject.Find("Tutorials").transform.Find("T2").GetComponent<CanvasGroup>().alpha = 0f;
        }
    }
}
