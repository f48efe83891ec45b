/*
 * Handles the end of a map. The IsMapLoaded flag lets through only the first win or lose call per
 * loaded map. Both paths destroy the pointer, block trap movement, play a clip, unload the map and
 * call BeginGame to load the next one. A win also updates and saves player progress, and winning
 * the last level shows the completion panel instead. The static lastTime throttles the
 * interstitial ad on losses to once every SHOW_AD_EVERY_SEC seconds.
 */
using System.Collections;
using UnityEngine;

public class MapEvents : MonoBehaviour
{
    private const int SHOW_AD_EVERY_SEC = 180;
    public AudioClip LoseClip;
    public AudioClip WinClip;
    public AudioClip GameCompeletedClip;
    public Object GameCompeletedPrefap;
    public static System.DateTime? lastTime;
    public void LoseInMap(Map map)
    {
        if (MapManager.IsMapLoaded)
        {
            StartCoroutine(LoseMap(map));
            // The flag is cleared right after starting the coroutine, so repeated lose or win
            // calls during the same frame sequence are ignored.
            MapManager.IsMapLoaded = false;
        }
    }

    public void WinInMap(Map map)
    {
        if (MapManager.IsMapLoaded)
        {
           // When the current level equals the number of maps, this is the last one: the map is
           // unloaded and the completion panel is shown without going through WinMap.
           if(DataHelper.GetPlayerData().CurrentLevel == Maps.MapSelector.Count)
           {
                Managers.Instance.MapManager.UnloadMap(map);
                UI_Buttons.Me.ShowPanel(GameCompeletedPrefap);
                AudioManager.GetInstance().PlayAudio(GameCompeletedClip,gameObject);
                if (GameObject.Find("AdsManager") != null)
                {
                    AdsManager.GetInstance().ShowInterstitial();
                }
            }
           else
           {
                StartCoroutine(WinMap(map));
                MapManager.IsMapLoaded = false;
           }
        }
    }

    IEnumerator WinMap(Map map)
    {
        Destroy(Managers.Instance.PointerManager.PointerGameObject);
        Managers.Instance.TrapManager.BlockMovement();
        // These flags are set before the next map loads, letting its checkpoint and egg managers
        // initialise again.
        CheckPointManager.AllowInit = true;
        EggManager.AllowInit = true;
        // play sound
        AudioManager.GetInstance().PlayAudio(WinClip, this.gameObject);

        // win settings
        if (GameObject.Find("AdsManager") != null)
        {
            AdsManager.GetInstance().ShowADS_Win();
        }
        Fade.Me.FadeInTransation(0.4f);
        // Waits for the 0.4-second fade-in, so the data update and unload happen behind the fade.
        yield return new WaitForSeconds(0.4f);
        PlayerData pd = DataHelper.GetPlayerData();
        if (!pd.ShowTutorial)
        {
            pd.CurrentLevel++;
            // OpenedLevels only grows when the new current level goes past it, so replaying an
            // earlier level does not unlock extra levels.
            if (pd.CurrentLevel > pd.OpenedLevels)
            {
                pd.OpenedLevels++;
            }
        }
        else
        {
            pd.TutorialLevel++;
            // Tutorial levels count up instead, and the tutorial turns off once TutorialLevel
            // reaches 4.
            pd.ShowTutorial = pd.TutorialLevel == 4 ? false : true;
        }
        DataHelper.SavePlayerData(pd);
        Managers.Instance.MapManager.UnloadMap(map);
        Fade.Me.FadeOutTransation(0.4f);
        yield return new WaitForEndOfFrame();
        Managers.Instance.BeginGame();
    }
    IEnumerator LoseMap(Map map)
    {
        Destroy(Managers.Instance.PointerManager.PointerGameObject);
        Managers.Instance.TrapManager.BlockMovement();
        Managers.Instance.PointerManager.BlockMovement();

        // play sound
        AudioManager.GetInstance().PlayAudio(LoseClip, this.gameObject);
       
        // lose settings
        yield return new WaitForEndOfFrame();
        // The first loss only starts the clock, so no ad appears until 180 seconds after it.
        if (!lastTime.HasValue)
        {
            lastTime = System.DateTime.Now;
        }
        if ((System.DateTime.Now - lastTime.Value).TotalSeconds >= SHOW_AD_EVERY_SEC)
        {
            if (GameObject.Find("AdsManager") != null)
            {
                AdsManager.GetInstance().ShowInterstitial();
            }
            lastTime = System.DateTime.Now;
        }
        // The lose effect runs to completion before the camera shakes and the map is unloaded.
        yield return StartCoroutine(Managers.Instance.PointerManager.LoseEffect());
        Shake sh = Camera.main.GetComponent<Shake>();
        sh.shakeAmount = .06f;
        sh.shake = .5f;
        Managers.Instance.MapManager.UnloadMap(map);
        Managers.Instance.BeginGame();
    }
}
