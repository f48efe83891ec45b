/*
 * Fades a full-screen CanvasGroup found by the name FADEPANEL. It can jump straight to a given
 * opacity or fade over a period with a per-frame coroutine.
 */
using UnityEngine;
using System.Collections;

public class Fade : MonoBehaviour {
    public static Fade Me
    {
        // Searches the scene on every access instead of caching the result.
        get 
        {
          return  GameObject.Find("FADEPANEL").GetComponent<Fade>();
        }
    }
    public void FadeInTransation(float period)
    {
        StartCoroutine(DoFade(period, true));
    }
    public void FadeOutTransation(float period)
    {
        StartCoroutine(DoFade(period,false));
    }
    public void FadeIn(float opacity)
    {
        var canvas = GetComponent<CanvasGroup>();
        canvas.blocksRaycasts = true;
        canvas.alpha = opacity;
    }
    public void FadeOut()
    {
        var canvas = GetComponent<CanvasGroup>();
        canvas.blocksRaycasts = false;
        canvas.alpha = 0;
    }
    IEnumerator DoFade(float period, bool @in)
    {
        CanvasGroup canvas = this.GetComponent<CanvasGroup>();
            canvas.blocksRaycasts = true;
        // how long have we been fading for in total?
        float t = 0f;
        while (t < 1f)
        {
            // count up the time
            t += Time.deltaTime/period;

            if (@in)
            {
                // do the fade of the canvas group
                canvas.alpha = Mathf.Lerp(0f, 1f, t);
            }
            else
                canvas.alpha = Mathf.Lerp(1f, 0f, t);

            // wait for the next frame
            yield return new WaitForEndOfFrame();
        }
        // Input is unblocked when the fade ends, even after fading in.
        canvas.blocksRaycasts = false;

    }
}
