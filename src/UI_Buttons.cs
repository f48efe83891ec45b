/*
 * Manages the single UI panel tracked in static PanelShown. ShowPanel instantiates a prefab under
 * the Canvas and records it. CloseActiveUIPanel fades out, resumes a paused game and destroys the
 * panel. Open handlers do nothing while a panel is shown, and pausing also queues ads. Escape
 * closes the current panel unless its name contains "ShowAd"; with no panel open, it shows the
 * exit panel.
 */
using System;
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;



using UnityEngine.UI;



using UnityEngine.EventSystems;

public class UI_Buttons : MonoBehaviour {

    public UnityEngine.Object LevelSelectorMenu;
	public UnityEngine.Object OptionsMenu;
	public UnityEngine.Object PausePanel;
	public UnityEngine.Object ExitPanel;
	public UnityEngine.Object AdsPanel;

	public static GameObject PanelShown = null;

	private Transform CanvasTransform { get; set; }

	/// <summary>
	/// Static, so the rewarded video plays at most once while this field lives, whereas the banner
	/// shows on every pause.
	/// </summary>
	private static bool videoShown = false;

	void Start () {
		// CanvasTransform is set only here, so ShowPanel must not run before this Start.
		CanvasTransform = GameObject.Find ("Canvas").transform;
	}

	public static UI_Buttons Me {
		get{ return GameObject.Find ("UIPANEL").GetComponent<UI_Buttons> (); }
	}

	public void OnCancelCountingClicked () {
		UI_Panel.Me.CounterEnabled = false;
	}

	public void OnLevelSelectorClicked () {
		// Closing first means the level selector replaces any panel that is open.
		CloseActiveUIPanel ();
		if (!PanelShown) {
			Fade.Me.FadeIn (0.6f);
			ShowPanel (LevelSelectorMenu);
		}
	}

	public void OnOptionsClicked () {
		if (!PanelShown) {
			Fade.Me.FadeIn (0.6f);
			ShowPanel (OptionsMenu);
		}

	}

	public void OnPausedClicked () {
		CloseActiveUIPanel ();
		if (!PanelShown) {
			Fade.Me.FadeIn (0.6f);
			Managers.PauseFrames ();
			ShowPanel (PausePanel);
			StartCoroutine (ShowAds());
		}
	}

	private IEnumerator ShowAds () {
		// Ads are requested only after this frame ends, once the pause panel has been
		// instantiated.
		yield return new WaitForEndOfFrame ();
		if (!AdsManager.AdsStop) {
			if (!videoShown) {
				AdsManager.GetInstance().ShowRewardedVedio();
				videoShown = true;

            }
            AdsManager.GetInstance ().ShowBanner ();
		}
	}

	public void OnMainMenuPlayClicked () {
		SceneManager.LoadScene ("Main");
	}

	public void ShowPanel(UnityEngine.Object Panel) {
		GameObject panel = (GameObject)Instantiate (Panel);
		// Passing false keeps the prefab's local layout rather than its world position.
		panel.transform.SetParent (CanvasTransform, false);
		PanelShown = panel;
	}

	private void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (PanelShown != null) {
				if (!PanelShown.name.Contains("ShowAd")) {
					CloseActiveUIPanel ();
				}
			} else {
				ShowPanel (ExitPanel);
			}
		}
	}

	public static void CloseActiveUIPanel () {
        Fade.Me.FadeOut();
        if (Managers.Instance != null && Managers.Instance.IsGamePaused) {
			Managers.ResumeFrames ();
		}
		Destroy (PanelShown);

        
        PanelShown = null;
	}

}
