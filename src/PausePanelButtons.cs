/*
 * On resume, hides the banner when ads are on, closes the panel and resumes frames; on main menu,
 * unpauses if needed, then loads the Menu scene.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class PausePanelButtons : MonoBehaviour
{
    public void OnResumeClicked()
    {
        if (!AdsManager.AdsStop)
        {
            AdsManager.GetInstance().HideBanner();
        }
        UI_Buttons.CloseActiveUIPanel();

        Managers.ResumeFrames();
    }

    public void OnMainMenuClicked()
    {
        if (Managers.Instance.IsGamePaused)
        {
            Managers.ResumeFrames();
        }
        SceneManager.LoadScene("Menu");
    }
}
