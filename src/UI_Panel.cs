/*
 * Drives the level HUD: shows or hides the level label through its CanvasGroup alpha, sets its
 * text, and runs an elapsed-time clock. Child objects are looked up by name on every call.
 */
using UnityEngine;

using UnityEngine.UI;

using System;

using System.Collections;

public class UI_Panel : MonoBehaviour {

	public bool CounterEnabled = true;

	public static UI_Panel Me {
		get { return GameObject.Find ("UIPANEL").GetComponent<UI_Panel> (); }
	}

	public void ShowLevelText (bool show) {
		if (show) {
			this.gameObject.transform.FindChild("LevelText").GetComponent<CanvasGroup> ().alpha = 1f;
		} else {
			this.gameObject.transform.FindChild("LevelText").GetComponent<CanvasGroup> ().alpha = 0f;
		}
	}

	public void PrintLevelText (string text) {
		this.gameObject.transform.FindChild ("LevelText").FindChild ("CurrentLevelText").GetComponent<Text> ().text = text;
	}

	/// <summary>
	/// Runs until stopped or until counting is cancelled (CounterEnabled false), and refreshes once a
	/// second from wall-clock time. Minutes wraps at 60, so 1 h 2 min 5 s shows as 02:05.
	/// </summary>
	public IEnumerator Timer () {
		GameObject counter = this.gameObject.transform.FindChild ("Time").FindChild ("Timer").gameObject;

		DateTime startTime = DateTime.Now;
		while (CounterEnabled) {
			var diff = DateTime.Now - startTime;
			counter.GetComponent<Text>().text = String.Format ("{0:00}:{1:00}", diff.Minutes, diff.Seconds);
			yield return new WaitForSeconds(1);
		}
	}

}
