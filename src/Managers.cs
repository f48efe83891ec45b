/*
 * Acts as the scene hub. The constructor publishes the instance statically, and Awake makes sure
 * player data exists and resets the checkpoint and egg init flags. Start finds the child managers
 * by object name and then calls BeginGame. BeginGame loads settings, prepares traps, camera and
 * maps, then loads either the saved level with its timer or a tutorial map. It resumes time and
 * sizes the movement line to the grid. Static helpers show or hide UI through a CanvasGroup and
 * pause by setting Time.timeScale.
 */
using UnityEngine;

public class Managers : MonoBehaviour
{
    /// <summary>
    /// Assigned in the constructor, so it refers to the most recently constructed instance.
    /// </summary>
    public static Managers Instance { get; private set; }

    public MapManager MapManager { get; private set; }
    public PointerManager PointerManager { get; private set; }
    public TrapManager TrapManager { get; private set; }
    public EggManager EggManager { get; private set; }
    public CheckPointManager CheckPointManager { get; private set; }

    public LineRenderer LineMovementRendrer;
    public ButtonDirection ButtonDirection;

    public bool IsGamePaused { get; private set; }

    public Managers()
    {
        Instance = this;
    }

    private void Awake()
    {
        if(!DataHelper.IsPlayerDataExist())
            DataHelper.CreateNewPlayerData();

        if (!AdsManager.AdsStop)
        {
            if (GameObject.Find("AdsManager") != null)
                AdsManager.GetInstance().HideBanner();
        }

        // Makes the next InitCheckPoints and EggManager.Init reset their saved state.
        CheckPointManager.AllowInit = true;
        EggManager.AllowInit = true;
    }

    private void Start()
    {
        // The lookups go by child object name, so renaming a child makes GetComponent throw a
        // NullReferenceException here.
        MapManager            = gameObject.transform.Find("MapManager").GetComponent<MapManager>();
        PointerManager        = gameObject.transform.Find("PointerManager").GetComponent<PointerManager>();
        TrapManager            = gameObject.transform.Find("TrapManager").GetComponent<TrapManager>();
        EggManager         = gameObject.transform.Find("EggManager").GetComponent<EggManager>();
        CheckPointManager  = gameObject.transform.Find("CheckPointManager").GetComponent<CheckPointManager>();

        LineMovementRendrer = Instance.transform.Find("LineMovementDrawer").GetComponent<LineRenderer>();
        ButtonDirection     = GameObject.Find("ButtonDirections").GetComponent<ButtonDirection>();

        // Runs last because BeginGame uses every reference found above.
        BeginGame();
    }

    public void BeginGame()
    {
        var playerData = DataHelper.GetPlayerData();

        Master.LoadSettings();

        TrapManager.AllowMovement();
        TrapManager.SetColors();
        CameraHelper.InitCamera();
        Maps.InitMaps();

        ShowControllers(true);
        if (!playerData.ShowTutorial)
        {
            if (GameObject.Find("Tutorials") != null)
            {
                Destroy(GameObject.Find("Tutorials").gameObject);
            }

            // CurrentLevel counts from 1, so level 1 loads MapSelector[0].
            MapManager.LoadMap(Maps.MapSelector[playerData.CurrentLevel - 1]());
            UI_Panel.Me.PrintLevelText(playerData.CurrentLevel.ToString());
            UI_Panel.Me.StartCoroutine(UI_Panel.Me.Timer());
        }
        else
        {
            // Hides every tutorial hint at first; the "Tutorials" object must exist on this path.
            GameObject.Find("Tutorials").transform.Find("pointerFastButton").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("Tutorials").transform.Find("T1").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("Tutorials").transform.Find("T2").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("Tutorials").transform.Find("T3").GetComponent<CanvasGroup>().alpha = 0;

            switch (playerData.TutorialLevel)
            {
                case 1:
                    MapManager.LoadMap(Maps.MapT1());
                    break;
                case 2:
                    // Tutorial 2 hides the direction controls. A TutorialLevel outside 1 to 3
                    // loads no map here.
                    ShowControllers(false);
                    MapManager.LoadMap(Maps.MapT2());
                    break;
                case 3:
                    MapManager.LoadMap(Maps.MapT3());
                    break;
            }

            LevelText.SetText("T");
        }

        // Sets timeScale back to 1, so a game paused before the restart runs again.
        ResumeFrames();

        AcceptButton.HideAcceptButton();
        PointerManager.BlockineMovement();

        // The line width shrinks as the grid grows: size 10 gives 0.36 and size 20 gives 0.18.
        LineMovementRendrer.widthMultiplier = 0.36f / ((int)MapManager.CurrentMap.GridSize / 10f);
    }
    
    public Object InstantiateObject(Object obj, Transform parent, bool useWorldPosition)
    {
        return Instantiate(obj, parent, useWorldPosition);
    }

    public static void ShowControllers(bool show)
    {
        GameObject controllers = GameObject.Find("DirectionsAnalog");

        controllers.GetComponent<CanvasGroup>().blocksRaycasts = show;
        controllers.GetComponent<CanvasGroup>().interactable = show;
        controllers.GetComponent<CanvasGroup>().alpha = show ? 1 : 0;

        // Both branches hide the fast button, so after this call it is hidden whatever
        // ButtonDirection.Active is.
        if (!Instance.ButtonDirection.Active)
        {
            ShowFastButton(false);
        }
        else
        {
            ShowFastButton(false);
        }
    }

    public static void ShowFastButton(bool show)
    { 
        GameObject fastButton = GameObject.Find("FastButton");

        fastButton.GetComponent<CanvasGroup>().blocksRaycasts = show;
        fastButton.GetComponent<CanvasGroup>().interactable = show;
        fastButton.GetComponent<CanvasGroup>().alpha = show ? 1 : 0;
    }

    /// <summary>
    /// The object must carry a CanvasGroup; otherwise GetComponent returns null and the assignment
    /// throws.
    /// </summary>
    public static void ShowUIGameobject(GameObject uiGameobject, bool show)
    {
        uiGameobject.GetComponent<CanvasGroup>().blocksRaycasts = show;
        uiGameobject.GetComponent<CanvasGroup>().interactable = show;
        uiGameobject.GetComponent<CanvasGroup>().alpha = show ? 1 : 0;
    }

    /// <summary>
    /// A timeScale of 0 also holds every scaled-time wait, such as the WaitForSeconds in
    /// AudioManager sequences.
    /// </summary>
    public static void PauseFrames()
    {
        Time.timeScale = 0;
        Instance.IsGamePaused = true;
    }

    public static void ResumeFrames()
    {
        Time.timeScale = 1;
        Instance.IsGamePaused = false;
    }
}
