/*
 * A level-grid button whose level number is stored in its child Text. Clicking an opened level
 * saves it as the current level and, in the Main scene, reloads the map.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
    public ButtonType LevelButtonType;

    public int Level
    {
        get
        {
            // Parses the label, so it throws if the text is not a number.
            return int.Parse(GetComponentInChildren<Text>().text);
        }
        set
        {
            GetComponentInChildren<Text>().text = value.ToString();
        }
    }

    public void OnClick()
    {
        if (LevelButtonType == LevelButton.ButtonType.UnOpenedLevel) return;

        UI_Buttons.CloseActiveUIPanel();
        CheckPointManager.AllowInit = true;
        EggManager.AllowInit = true;
        var playerData = DataHelper.GetPlayerData();
        playerData.CurrentLevel = Level;
        DataHelper.SavePlayerData(playerData);
        // Outside the Main scene, only the saved level changes.
        if (SceneManager.GetActiveScene().name == "Main")
        {
            Managers.Instance.MapManager.UnloadMap(Managers.Instance.MapManager.CurrentMap);
            Managers.Instance.BeginGame();
        }
    }

    public enum ButtonType
    {
        DoneLevel, CurrentLevel, UnOpenedLevel
    }
}
