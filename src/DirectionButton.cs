/*
 * Drag-style direction control. While the button is pressed, each selected-update compares the
 * touch position with the button's position and starts a coroutine that calls DetermineMovement
 * every frame in the chosen direction. Releasing the button snaps it back to the position Start
 * recorded and stops the repetition.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class DirectionButton : MonoBehaviour, IPointerDownHandler, IUpdateSelectedHandler, IPointerUpHandler
{

    RectTransform rectTransform;
    Vector3 orginalPos;
    Vector3? lastPos;
    PointerEventData pData;
    bool isDown;

    // Use this for initialization
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        // Start must run before any release, because OnPointerUp restores this position.
        orginalPos = rectTransform.position;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The event object is kept so that later updates read the current touch position from it.
        pData = eventData;
        isDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        rectTransform.position = orginalPos;
        StopAllCoroutines();
        lastPos = null;
    }

    public void OnUpdateSelected(BaseEventData eventData)
    {
        if (isDown)
        {

            //Balls'screen to world point
            Vector3 currentpos = Camera.main.ScreenToWorldPoint(pData.position);
            currentpos.z = orginalPos.z;

            Vector3 btPos;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, orginalPos, Camera.main, out btPos);
            if (!lastPos.HasValue)
            {
                lastPos = btPos;
            }
            //Calculate if balls move up,down,left or right
            Vector3 dis = currentpos - btPos;

            // A direction needs an offset of at least 0.3 along its own axis and less than 0.4
            // across it. For example, an offset of (0.5, 0.1) gives Right, while (0.5, 0.5)
            // matches no branch and the running direction continues.
            if (dis.x > 0.3 && dis.y > -0.4f && dis.y < 0.4f)
            {
                // Stopping first keeps only one repeat coroutine running at a time.
                StopAllCoroutines();
                StartCoroutine(RepeatMovement(PointerMovement.MovementDirection.Right));
                lastPos = currentpos;
            }
            else if (dis.x < -0.3f && dis.y > -0.4f && dis.y < 0.4f)
            {
                StopAllCoroutines();
                StartCoroutine(RepeatMovement(PointerMovement.MovementDirection.Left));
                lastPos = currentpos;
            }
            else if (dis.y > 0.3f && dis.x > -0.4f && dis.x < 0.4f)
            {
                StopAllCoroutines();
                StartCoroutine(RepeatMovement(PointerMovement.MovementDirection.Up));
                lastPos = currentpos;
            }
            else if (dis.y < -0.3f && dis.x > -0.4f && dis.x < 0.4f)
            {
                StopAllCoroutines();
                StartCoroutine(RepeatMovement(PointerMovement.MovementDirection.Down));
                lastPos = currentpos;
            }
        }
    }
    System.Collections.IEnumerator RepeatMovement(PointerMovement.MovementDirection move)
    {
        // Repeats until a new direction or a release stops it.
        while (true)
        {
            Managers.Instance.PointerManager.PointerGameObject.GetComponent<PointerMovement>().DetermineMovement(move);
            yield return new WaitForEndOfFrame();
        }
    }
}
