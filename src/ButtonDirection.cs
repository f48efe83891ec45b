/*
 * Toggles between the direction controller and path drawing, and tints the button and its first
 * child to match the current mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDirection : MonoBehaviour {

    public bool Active;
    public Color But_activeColor;
    public Color But_disActiveColor;
    public Color Image_activeColor;
    public Color Image_disActiveColor;
	// Use this for initialization
	void Start () {
        GetComponent<Image>().color = (Active) ? But_activeColor : But_disActiveColor;
        this.transform.GetChild(0).GetComponent<Image>().color = (Active) ? Image_activeColor : Image_disActiveColor;
        SetActive(Active);
    }
    public void OnClick()
    {
        Active = !Active;
        // Reruns Start so the colors and mode follow the flipped flag.
        Start();
    }
    public void SetActive(bool active)
    {
        // Only switching on outside the tutorial does anything: it shows the controllers, hides
        // the fast and accept buttons, stops line drawing and discards the drawn path. Passing
        // false changes nothing.
        if (active && !DataHelper.GetPlayerData().ShowTutorial)
        {
            Managers.ShowControllers(true);
            Managers.ShowFastButton(false);
            AcceptButton.HideAcceptButton();
            Managers.Instance.PointerManager.BlockineMovement();
            Managers.Instance.MapManager.ClearLineMovementRendrer();
            Managers.Instance.MapManager.LineMovementMatrixActualPosition.Clear();
        }


    }
}
