/*
 * Runs the options panel. Start reads the sound, fade-effect and ads-stop flags from saved player
 * data, labels each toggle On or Off, and loads both opacity sliders from the static opacities on
 * Grid and TrapManager. Each click handler flips its field, copies it into the matching static
 * setting, saves the player data record and calls Start again, so the labels redraw from what was
 * saved. The opacity handlers also apply the new value to objects already in the scene, but only
 * when Managers.Instance exists; otherwise they only save it.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsButtons : MonoBehaviour {

	private bool Sound;
	private bool AdsStop;
    private bool FadeEffect;

    void Start () { 
		Sound = DataHelper.GetPlayerData ().Sounds;
		AdsStop = DataHelper.GetPlayerData ().AdsStop;
		FadeEffect = DataHelper.GetPlayerData ().FadeEffect;

		SetButtonStatus (GameObject.Find ("soundButton"), Sound);
		SetButtonStatus (GameObject.Find ("MovementEffectButton"), FadeEffect);
		// The ads button reads On while ads are still shown, hence the negation. Once AdsStop is
		// saved as true, the button is dimmed and made non-interactive so the purchase cannot be
		// started again.
		SetButtonStatus (GameObject.Find ("AdsStopButton"), !AdsStop);
		if (AdsStop) {
			GameObject.Find ("AdsStopButton").GetComponent<CanvasGroup> ().alpha = 0.3f;
			GameObject.Find ("AdsStopButton").GetComponent<CanvasGroup> ().interactable = false;
		}

		GameObject.Find ("GridOpacity").transform.Find("Slider").GetComponent<Slider> ().value = Grid.ColorsOpacity;
		GameObject.Find ("TrapOpacity").transform.Find("Slider").GetComponent<Slider> ().value = TrapManager.ColorsOpacity;
	}

	public void OnSoundClicked () {
		Sound = !Sound;
		AudioManager.AllowSFX = Sound;
		PlayerData playerData = DataHelper.GetPlayerData ();
		playerData.Sounds = Sound;
		DataHelper.SavePlayerData (playerData);
		Start ();
	}

	public void OnAdsShowClicked () {
		if (!AdsStop) {
			Billing.GetInstance ().BuyProductID ("ads_remove");
			// Start only rereads the saved AdsStop flag, so the button changes only if that flag
			// is already true when Start runs.
			Start ();
		}
	}

    public void OnMoveEffectClicked()
    {
        FadeEffect = !FadeEffect;
        TrapManager.FadeEffect = FadeEffect;
        PlayerData playerData = DataHelper.GetPlayerData();
        playerData.FadeEffect = FadeEffect;
        DataHelper.SavePlayerData(playerData);
        Start();
    }

	public void OnCloseClicked () {
		UI_Buttons.CloseActiveUIPanel ();
	}

	public void OnResetClicked () {
		Sound = true;
        FadeEffect = true;
        // Reset puts grid opacity at 0.11764, makes traps fully opaque and turns sound and fade
        // back on. The ads setting is left as it was.
        Grid.ColorsOpacity = Grid.Orginal_Opacity;
		TrapManager.ColorsOpacity = TrapManager.Orginal_Opacity;
        TrapManager.FadeEffect = FadeEffect;
        AudioManager.AllowSFX = Sound;
        PlayerData playerData = DataHelper.GetPlayerData ();
		playerData.GridOpacity = Grid.ColorsOpacity;
		playerData.TrapOpacity = TrapManager.ColorsOpacity;
		playerData.Sounds = Sound;
        playerData.FadeEffect = FadeEffect;
        DataHelper.SavePlayerData (playerData);
		Start ();
	}

	public void OnGridOpacityChanged(GameObject slider) {
		// Stopping earlier runs means only the latest slider value rebuilds the grid, so two
		// destroy-and-add passes never interleave.
		StopAllCoroutines ();
		StartCoroutine (OnGridOpacityChangedC (slider));
	}

	IEnumerator OnGridOpacityChangedC (GameObject slider) {
		Grid.ColorsOpacity = slider.GetComponent<Slider> ().value;

		PlayerData playerData = DataHelper.GetPlayerData ();
		playerData.GridOpacity = Grid.ColorsOpacity;
		DataHelper.SavePlayerData (playerData);
	
		if (Managers.Instance != null) {
			// One texture and sprite built at the new opacity are shared by every grid square. The
			// pivot (0,1) anchors it at the top-left, and UnitToPixel(1) sets pixels per unit.
			Texture2D newTextur = Managers.Instance.MapManager.CurrentMapGrid.CreateTexture ();
			Grid gr = Managers.Instance.MapManager.CurrentMapGrid;
			Sprite sp = Sprite.Create (newTextur, new Rect (0, 0, (int)gr.SquareSizeInPixel.x, (int)gr.SquareSizeInPixel.y), new Vector2 (0, 1),
				         CameraHelper.UnitToPixel (1));
			for (int i = Managers.Instance.MapManager.CurrentMapGrid.SquareGameObjects.Count - 1; i >= 0; i--) {
				if (Managers.Instance.MapManager.CurrentMapGrid.SquareGameObjects [i] != null) {
					// The old shared sprite and its texture go with the renderers, so they don't pile up.
					SpriteRenderer oldRenderer = Managers.Instance.MapManager.CurrentMapGrid.SquareGameObjects [i].GetComponent<SpriteRenderer> ();
					if (oldRenderer != null) {
						Destroy (oldRenderer.sprite.texture);
						Destroy (oldRenderer.sprite);
					}
					Destroy (Managers.Instance.MapManager.CurrentMapGrid.SquareGameObjects [i].GetComponent<SpriteRenderer> ());
				}
			}

			// Destroy takes effect only after the current frame's update, and a GameObject can
			// hold only one renderer. Waiting here lets the AddComponent calls below succeed.
			yield return new WaitForEndOfFrame();

			for (int i = Managers.Instance.MapManager.CurrentMapGrid.SquareGameObjects.Count - 1; i >= 0; i--) {
				if (Managers.Instance.MapManager.CurrentMapGrid.SquareGameObjects [i] != null) {
					Managers.Instance.MapManager.CurrentMapGrid.SquareGameObjects [i].AddComponent<SpriteRenderer> ().sprite = sp;
				}
			}
		}
	}

	public void OnTrapOpacityChanged(GameObject slider) {
		TrapManager.ColorsOpacity = slider.GetComponent<Slider> ().value;

		PlayerData playerData = DataHelper.GetPlayerData ();
		playerData.TrapOpacity = TrapManager.ColorsOpacity;
		DataHelper.SavePlayerData (playerData);

		if (Managers.Instance != null) {
			for (int i = Managers.Instance.TrapManager.TrapGameObjects.Count - 1; i >= 0; i--) {
				if (Managers.Instance.TrapManager.TrapGameObjects [i] != null) {
					// Only alpha is replaced, so each trap keeps its own RGB colour.
					Color color = Managers.Instance.TrapManager.TrapGameObjects [i].GetComponent<SpriteRenderer> ().color;
					Managers.Instance.TrapManager.TrapGameObjects [i].GetComponent<SpriteRenderer> ().color = new Color (color.r, color.g, color.b, TrapManager.ColorsOpacity);

				}
			}
		}
	}

	private void SetButtonStatus (GameObject button, bool on) {
		if (!on) {
			// The label is the child named "Text": red for Off, green for On.
			button.gameObject.transform.Find ("Text").GetComponent<Text> ().text = "Off";
			button.gameObject.transform.Find ("Text").GetComponent<Text> ().color = new Color32 (180, 0, 0, 255);
		} else {
			button.gameObject.transform.Find ("Text").GetComponent<Text> ().text = "On";
			button.gameObject.transform.Find ("Text").GetComponent<Text> ().color = new Color32 (42, 114, 0, 255);
		}
	}

}
