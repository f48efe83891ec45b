/*
 * Draws the level-select grid one page of 21 buttons at a time and picks a prefab for each level
 * from the saved current and opened levels. Start opens the page that holds the current level, and
 * the page buttons redraw other pages and move the highlight. Each redraw deletes the previous
 * buttons and lays out new ones in rows of seven from a fixed starting point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectorPanelDrawer : MonoBehaviour {

    public Object DoneLevelButton;
    public Object CurrenLevelButton;
    public Object UnOpenedButton;
    public GameObject[] Buttons;
    public Color32 ResetColor = new Color32(156, 156, 156, 255);
    public Color32 SelectedColor = new Color32(4, 4, 4, 255);
    readonly Vector3 StartingPoint = new Vector3(-226.2f, 50.3f);
    Vector3 LastAddPosition = Vector3.zero;
    Transform scrollViewContent;
    const float X_OFFEST = 76.4f;
    const float Y_OFFEST = -75.8f;
    const int ELEMENT_PER_ROW = 7;
    /// <summary>
    /// Column counter shared by all AddButton calls. 21 buttons fill exactly three rows, so the
    /// counter is back to 1 when a page finishes.
    /// </summary>
    int count = 1;
	// Use this for initialization
	void Start () {
        scrollViewContent = transform.GetChild(0);
        LastAddPosition = StartingPoint;
        int lastLevel = DataHelper.GetPlayerData().CurrentLevel;
        // The page is capped at the last page button. For example, level 30 gives (30 - 1) / 21 =
        // 1, which draws levels 22 to 42.
        int page = Mathf.Min((lastLevel - 1) / 21, Buttons.Length - 1);
        DrawButtons(21 * page + 1);
        Buttons[page].GetComponent<Image>().color = SelectedColor;
	}

    void DrawButtons(int startLevel)
    {
        int currentLevel = DataHelper.GetPlayerData().CurrentLevel;
        int openedLevel = DataHelper.GetPlayerData().OpenedLevels;
        int startIndex = startLevel;
        // The range is inclusive, so each page has 21 levels.
        int endIndex = startIndex + 20;
        DeleteButtons();
        LastAddPosition = StartingPoint;
        for (; startIndex <= endIndex; startIndex++)
        {
            // The current level takes priority over opened-level state. A level beyond
            // OpenedLevels is locked; any other level counts as done.
            if(startIndex == currentLevel)
            {
                AddButton(LevelButton.ButtonType.CurrentLevel, startIndex);
            }
            else
            {
                if(startIndex > openedLevel)
                {
                    AddButton(LevelButton.ButtonType.UnOpenedLevel, startIndex);
                }
                else
                {
                    AddButton(LevelButton.ButtonType.DoneLevel, startIndex);
                }
            }
        }
    }

    void AddButton(LevelButton.ButtonType buttonType, int level)
    {
        Object button = null;
        switch (buttonType)
        {
            case LevelButton.ButtonType.CurrentLevel:
                button = CurrenLevelButton;
                break;
            case LevelButton.ButtonType.DoneLevel:
                button = DoneLevelButton;
                break;
            case LevelButton.ButtonType.UnOpenedLevel:
                button = UnOpenedButton;
                break;
        }

        GameObject go = (GameObject)Instantiate(button);
        go.transform.SetParent(scrollViewContent.transform, false);
        go.GetComponent<RectTransform>().localPosition = LastAddPosition;
        // After the seventh button, the next one goes back to the start x one row lower, so the
        // eighth sits at (-226.2, -25.5).
        if (count == ELEMENT_PER_ROW)
        {
            LastAddPosition = new Vector3(StartingPoint.x, LastAddPosition.y + Y_OFFEST);
            count = 1;
        }
        else
        {
            LastAddPosition = new Vector3(LastAddPosition.x + X_OFFEST, LastAddPosition.y);
            count++;
        }
        // Setting Level writes the number into the child Text, which the button reads back when
        // clicked.
        go.GetComponent<LevelButton>().Level = level;
        go.GetComponent<LevelButton>().LevelButtonType = buttonType;
    }

    public void But_10_Clicked()
    {
        // Page start levels follow 21 * page + 1, giving 1, 22, 43, 64 and 85.
        DrawButtons(1);
        ResetColors();
        Buttons[0].GetComponent<Image>().color = SelectedColor;
    }
    public void But_15_Clicked()
    {
        DrawButtons(22);
        ResetColors();
        Buttons[1].GetComponent<Image>().color = SelectedColor;
    }
    public void But_20_Clicked()
    {
        DrawButtons(43);
        ResetColors();
        Buttons[2].GetComponent<Image>().color = SelectedColor;
    }
    public void But_25_Clicked()
    {
        DrawButtons(64);
        ResetColors();
        Buttons[3].GetComponent<Image>().color = SelectedColor;
    }
    public void But_30_Clicked()
    {
        DrawButtons(85);
        ResetColors();
        Buttons[4].GetComponent<Image>().color = SelectedColor;
    }

    void ResetColors()
    {
        foreach (var button in Buttons)
        {
            button.GetComponent<Image>().color = ResetColor;
        }
    }
    void DeleteButtons()
    {
        // The loop starts at index 1, so the first child of the content is kept.
        for (int i = 1; i < transform.GetChild(0).childCount; i++)
        {
            Object.Destroy(transform.GetChild(0).GetChild(i).gameObject);
        }
    }
}
