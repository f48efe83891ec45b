/*
 * One button per direction. While the button is held and selected, each update moves the pointer
 * by one DetermineMovement call in the configured direction. Input is ignored during tutorial
 * level 2, while the game is paused, or when there is no pointer. Static helpers show or hide the
 * left/right and up/down pairs under DirectionsAnalog.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DirectionButton2 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IUpdateSelectedHandler {

    public PointerMovement.MovementDirection moveDirection;
    bool isDown;
    
    public void OnPointerDown(PointerEventData eventData)
    {
        if ((DataHelper.GetPlayerData().ShowTutorial) && (DataHelper.GetPlayerData().TutorialLevel == 2)) {
            return;
        }
        isDown = true;
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        isDown = false;

    }

    /// <summary>
    /// OnUpdateSelected fires only while this object is the EventSystem's selected object, so
    /// movement repeats each frame the button stays selected and held.
    /// </summary>
    public void OnUpdateSelected(BaseEventData eventData)
    {
        if ((DataHelper.GetPlayerData().ShowTutorial) && (DataHelper.GetPlayerData().TutorialLevel == 2))
        {
            return;
        }
        if (Managers.Instance.PointerManager.PointerGameObject != null && isDown && !Managers.Instance.IsGamePaused)
        {
            Managers.Instance.PointerManager.PointerGameObject.GetComponent<PointerMovement>().DetermineMovement(moveDirection);
        }
    }

    public static void ShowLeftRight(bool show)
    {
        var left = GameObject.Find("DirectionsAnalog").transform.Find("left").gameObject;
        var right = GameObject.Find("DirectionsAnalog").transform.Find("right").gameObject;

        // The chained assignments give both buttons the same raycast, interactable and alpha
        // state, and alpha 0 hides them completely.
        left.GetComponent<CanvasGroup>().blocksRaycasts = right.GetComponent<CanvasGroup>().blocksRaycasts = show;
        left.GetComponent<CanvasGroup>().interactable = right.GetComponent<CanvasGroup>().interactable = show;
        left.GetComponent<CanvasGroup>().alpha = right.GetComponent<CanvasGroup>().alpha =
            (show) ? 1 : 0;
    }

    public static void ShowUpDown(bool show)
    {
        var up = GameObject.Find("DirectionsAnalog").transform.Find("top").gameObject;
        var down = GameObject.Find("DirectionsAnalog").transform.Find("down").gameObject;

        up.GetComponent<CanvasGroup>().blocksRaycasts = down.GetComponent<CanvasGroup>().blocksRaycasts = show;
        up.GetComponent<CanvasGroup>().interactable = down.GetComponent<CanvasGroup>().interactable = show;
        up.GetComponent<CanvasGroup>().alpha = down.GetComponent<CanvasGroup>().alpha =
            (show) ? 1 : 0;
    }
}
