/*
 * Cancel destroys the currently shown panel, if there is one; exit quits the application.
 */
using UnityEngine;

public class ExitPanelButtons : MonoBehaviour {

    public void OnCancelClicked()
    {
        if (UI_Buttons.PanelShown != null)
        {
            Destroy(UI_Buttons.PanelShown);
        }
    }
    public void OnExitClicked()
    {
        Application.Quit();
    }
}
