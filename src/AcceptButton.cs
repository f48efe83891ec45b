/*
 * Shows and hides the accept button through its CanvasGroup and records the state in the static
 * IsShown, which the pointer handlers check. Clicking it ends path drawing and starts the pointer
 * walking the drawn path. In tutorial level 2 it also shows the fast-button tip a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class AcceptButton : MonoBehaviour {
    
    public static bool IsShown = false;
    /// <summary>
    /// Looks the button up by name on every call, so an object named AcceptButton must exist in the
    /// scene.
    /// </summary>
    public static void ShowAcceptButton()
    {
        var btn = GameObject.Find("AcceptButton");
        btn.GetComponent<CanvasGroup>().blocksRaycasts = true;
        btn.GetComponent<CanvasGroup>().interactable = true;
        btn.GetComponent<CanvasGroup>().alpha = 1f;
        IsShown = true;
    }
    public static void HideAcceptButton()
    {
        var btn = GameObject.Find("AcceptButton");
        btn.GetComponent<CanvasGroup>().blocksRaycasts = false;
        btn.GetComponent<CanvasGroup>().interactable = false;
        btn.GetComponent<CanvasGroup>().alpha = 0f;
        IsShown = false;
    }
    public void OnClick()
    {
        Managers.Instance.PointerManager.BlockineMovement();
        // The walk runs as a coroutine owned by this button, so it stops if this button's
        // GameObject is deactivated or destroyed.
        StartCoroutine(Managers.Instance.PointerManager.PointerGameObject.GetComponent<LineMovement>().StartMoving());
        HideAcceptButton();

        var playerData = DataHelper.GetPlayerData();
        if (playerData.ShowTutorial && (playerData.TutorialLevel == 2))
        {
            Managers.ResumeFrames();
            StartCoroutine(ShowTipForFast());
        }

    }

    public void OnPointerDown()
    {
        // Pressing the shown button pauses line drawing so the touch does not extend the path;
        // releasing the button restores drawing.
        if (IsShown && Managers.Instance.PointerManager.IsLineMovementActive)
        {
            Managers.Instance.PointerManager.BlockineMovement();
        }
    }
    public void OnPointerUp()
    {
        if(IsShown && !Managers.Instance.PointerManager.IsLineMovementActive)
        {
            Managers.Instance.PointerManager.AllowineMovement();
        }
    }

    System.Collections.IEnumerator ShowTipForFast()
    {
        // Tutorial state is read again after the wait because it may change during that second.
        yield return new WaitForSeconds(1f);
        var pd = DataHelper.GetPlayerData();
        if (pd.ShowTutorial && (pd.TutorialLevel == 2))
        {
            Managers.PauseFrames();
            Managers.ShowFastButton(true);
            GameObject.Find("Tutorials").transform.Find("pointerFastButton").GetComponent<CanvasGroup>().alpha = 1f;
        }
    }
}
