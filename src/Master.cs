/*
 * Runs at startup: Awake initializes or activates the Facebook SDK and creates player data if it
 * is missing. LoadSettings copies the saved opacity and fade settings into static fields on Grid
 * and TrapManager; Managers.BeginGame calls it again before traps are colored.
 */
using Facebook.Unity;
using UnityEngine;

public class Master : MonoBehaviour
{
    private void Awake()
    {
        FacebookStaff();
        if (!DataHelper.IsPlayerDataExist())
        {
            DataHelper.CreateNewPlayerData();
        }

        LoadSettings();
    }

    public static void LoadSettings()
    {
        var playerData = DataHelper.GetPlayerData();
        Grid.ColorsOpacity           = playerData.GridOpacity;
        TrapManager.ColorsOpacity    = playerData.TrapOpacity;
        TrapManager.FadeEffect       = playerData.FadeEffect;
    }

    private void FacebookStaff()
    {
        if (!FB.IsInitialized)
        {
            // Initialization is asynchronous, and InitCallback activates the app once it
            // completes.
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Freezes game time while the SDK hides the game, and sets timeScale back to 1 when the game
    /// is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
}
