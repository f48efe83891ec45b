/*
 * The host's part, as the engine would load it from the project's scene and prefab files: the
 * prefabs that the scripts instantiate, and the "Menu" and "Main" scenes with the objects that the
 * scripts look up, their fields set and their buttons wired. Sprites and sounds are blank
 * placeholders.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds every object of the game's two scenes in code. BuildPrefabs runs once per run and keeps
/// the unparented prefab objects and UI panels in static fields. BuildMenu and BuildMain are
/// registered with Player as scene builders; they lay out each scene and hand those prefabs to its
/// scripts' fields. The helpers build on each other: Make creates and parents an object, Ui adds a
/// RectTransform and a local position, and Label, Button, Panel and Hint are built on Ui. Buttons,
/// sliders and event triggers are wired through persistent listeners to handler methods of
/// components created in the same build.
/// </summary>
public static class Host
{
    /// <summary>
    /// The 1x1 sprite shared by every Piece; it is created at the top of BuildPrefabs so that it
    /// exists before the first Piece call reads it.
    /// </summary>
    static Sprite blank;
    /// <summary>
    /// Game-piece prefabs; Pointer.Draw and Trap.Draw copy pointer and trap through
    /// Managers.InstantiateObject, so the components listed for them in BuildPrefabs must stay.
    /// </summary>
    static GameObject pointer, trap, egg, checkPoint, endPoint, gridBorder;
    /// <summary>
    /// UI panel prefabs; UiPanel hands the first five to each scene's UI_Buttons, and BuildMain
    /// hands gameCompleted to MapEvents.
    /// </summary>
    static GameObject levelSelector, options, pause, exit, adsPanel, gameCompleted;

    /// <summary>Starts a new run of the game from the Menu scene.</summary>
    public static void Start()
    {
        // Player is reset before anything is built, so a new run starts from an empty state.
        Player.Reset();
        // This must come before the scenes are registered and started, because BuildMenu and
        // BuildMain read the static prefab fields that it fills.
        BuildPrefabs();
        Player.AddScene("Menu", BuildMenu);
        Player.AddScene("Main", BuildMain);
        Player.Start("Menu");
    }

    /// <summary>
    /// Passing false to SetParent keeps the object's local position, rotation and scale unchanged
    /// under the new parent; a null parent leaves the object at the top level.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Ui(string name, Transform parent, float x, float y, params Type[] components)
    {
        // RectTransform is listed first so the object is created as a UI element, ahead of any
        // caller components such as Image or Button.
        var go = Make(name, parent, new[] { typeof(RectTransform) }.Concat(components).ToArray());
        // The position is local, so x and y are offsets from the parent; under a Canvas they count
        // from the screen centre.
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static GameObject Label(string name, Transform parent, string text)
    {
        var go = Ui(name, parent, 0, 0, typeof(Text));
        go.GetComponent<Text>().text = text;
        return go;
    }

    static GameObject Button(string name, Transform parent, float x, float y, UnityAction onClick, string label)
    {
        var go = Ui(name, parent, x, y, typeof(Image), typeof(Button));
        go.GetComponent<Button>().onClick.AddPersistentListener(onClick);
        Label("Text", go.transform, label);
        return go;
    }

    static void Hide(GameObject go)
    {
        // The existing CanvasGroup is reused if there is one (FADEPANEL is created with one), and
        // one is added otherwise.
        var group = go.GetComponent<CanvasGroup>() ?? go.AddComponent<CanvasGroup>();
        group.alpha = 0;
        // The object stays active but is invisible, and it lets clicks pass through to whatever
        // lies behind it.
        group.interactable = group.blocksRaycasts = false;
    }

    /// <summary>
    /// The z value orders pieces in depth. With the camera at z -10, the pointer at -1 is nearest,
    /// followed by the trap at -0.8, the egg at -0.5, the end point at -0.3 and the checkpoint at
    /// -0.2.
    /// </summary>
    static GameObject Piece(string name, float z, Color color, params Type[] components)
    {
        var go = Make(name, null, new[] { typeof(SpriteRenderer) }.Concat(components).ToArray());
        go.transform.position = new Vector3(0, 0, z);
        // A 0.7 scale makes the one-unit blank sprite 0.7 units wide. Pointer.Draw and Trap.Draw
        // later divide this scale by their size over 10.
        go.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        go.GetComponent<SpriteRenderer>().sprite = blank;
        go.GetComponent<SpriteRenderer>().color = color;
        return go;
    }

    static AudioClip Sound(string name)
    {
        // A clip of 22050 samples at 44100 Hz on one channel lasts half a second.
        return AudioClip.Create(name, 22050, 1, 44100, false);
    }

    static GameObject Panel(string name, params Type[] components)
    {
        // Panels get no parent, so they act as prefabs that are handed to UI_Buttons fields rather
        // than placed in a scene.
        return Ui(name, null, 0, 0, new[] { typeof(Image) }.Concat(components).ToArray());
    }

    static void BuildPrefabs()
    {
        // With 1 pixel per unit and a centre pivot (0.5, 0.5), the sprite is one world unit square
        // and is centred on its object's position.
        blank = Sprite.Create(new Texture2D(1, 1, TextureFormat.ARGB32, false), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 1);
        // Pointer.Draw sets PointerMovement.PointerScript on each copy of this prefab, so the
        // PointerMovement component is required.
        pointer = Piece("Pointer", -1f, new Color(0.2f, 0.6f, 1f), typeof(BoxCollider2D), typeof(PointerMovement), typeof(LineMovement));
        // Trap.Draw reads the SpriteRenderer and TrapMovement components from each copy of this
        // prefab.
        trap = Piece("Trap", -0.8f, Color.white, typeof(TrapMovement));
        egg = Piece("Egg", -0.5f, new Color(1f, 0.9f, 0.3f), typeof(Egg));
        egg.tag = "Eggs";
        checkPoint = Piece("CheckPoint", -0.2f, Color.white, typeof(Checkpoint_Selector));
        endPoint = Piece("EndPoint", -0.3f, Color.white);
        // Outline.Draw sets the five corner points of a square on the LineRenderer of a copy of
        // this object.
        gridBorder = Make("GridBorder", null, typeof(LineRenderer));

        levelSelector = Panel("LevelSelectorPanel", typeof(LevelSelectorPanelDrawer));
        var drawer = levelSelector.GetComponent<LevelSelectorPanelDrawer>();
        var content = Ui("Content", levelSelector.transform, 0, 0);
        Label("Title", content.transform, "Levels");
        // The three level-button prefabs differ only in name and colour (done, current and not yet
        // opened); each is wired to its own LevelButton.OnClick.
        drawer.DoneLevelButton = LevelButtonPrefab("DoneLevelButton", new Color(0.3f, 0.8f, 0.3f));
        drawer.CurrenLevelButton = LevelButtonPrefab("CurrentLevelButton", new Color(1f, 0.8f, 0.2f));
        drawer.UnOpenedButton = LevelButtonPrefab("UnOpenedButton", new Color(0.5f, 0.5f, 0.5f));
        // The five buttons are placed 80 units apart in one row at y -200, each wired to its own
        // drawer handler. Their labels read 1 to 5.
        drawer.Buttons = new[]
        {
            Button("But_10", levelSelector.transform, -160, -200, drawer.But_10_Clicked, "1"),
            Button("But_15", levelSelector.transform, -80, -200, drawer.But_15_Clicked, "2"),
            Button("But_20", levelSelector.transform, 0, -200, drawer.But_20_Clicked, "3"),
            Button("But_25", levelSelector.transform, 80, -200, drawer.But_25_Clicked, "4"),
            Button("But_30", levelSelector.transform, 160, -200, drawer.But_30_Clicked, "5")
        };

        options = Panel("OptionsPanel", typeof(OptionsButtons));
        var ob = options.GetComponent<OptionsButtons>();
        Button("soundButton", options.transform, 0, 150, ob.OnSoundClicked, "On");
        Button("MovementEffectButton", options.transform, 0, 90, ob.OnMoveEffectClicked, "On");
        // Of the options buttons, only this one gets a CanvasGroup.
        Button("AdsStopButton", options.transform, 0, 30, ob.OnAdsShowClicked, "On").AddComponent<CanvasGroup>();
        // The two sliders sit between the ads button at y 30 and the Reset and Close buttons at y
        // -150.
        OpacitySlider("GridOpacity", options.transform, -30, ob.OnGridOpacityChanged);
        OpacitySlider("TrapOpacity", options.transform, -90, ob.OnTrapOpacityChanged);
        Button("ResetButton", options.transform, -80, -150, ob.OnResetClicked, "Reset");
        Button("CloseButton", options.transform, 80, -150, ob.OnCloseClicked, "Close");

        pause = Panel("PausePanel", typeof(PausePanelButtons));
        Button("ResumeButton", pause.transform, 0, 40, pause.GetComponent<PausePanelButtons>().OnResumeClicked, "Resume");
        Button("MainMenuButton", pause.transform, 0, -40, pause.GetComponent<PausePanelButtons>().OnMainMenuClicked, "Main menu");

        exit = Panel("ExitPanel", typeof(ExitPanelButtons));
        Label("Text", exit.transform, "Exit the game?");
        Button("CancelButton", exit.transform, -80, -60, exit.GetComponent<ExitPanelButtons>().OnCancelClicked, "Cancel");
        Button("ExitButton", exit.transform, 80, -60, exit.GetComponent<ExitPanelButtons>().OnExitClicked, "Exit");

        adsPanel = Panel("ShowAdPanel");
        Label("Text", adsPanel.transform, "Loading an ad");
        gameCompleted = Panel("GameCompletedPanel");
        Label("Text", gameCompleted.transform, "Every level is done");
    }

    static GameObject LevelButtonPrefab(string name, Color color)
    {
        var go = Ui(name, null, 0, 0, typeof(Image), typeof(Button), typeof(LevelButton));
        go.GetComponent<Image>().color = color;
        // The listener belongs to the LevelButton on the same prefab, so every copy of the prefab
        // calls its own component.
        go.GetComponent<Button>().onClick.AddPersistentListener(go.GetComponent<LevelButton>().OnClick);
        Label("Text", go.transform, "0");
        return go;
    }

    static void OpacitySlider(string name, Transform parent, float y, UnityAction<GameObject> onChanged)
    {
        // The named object only holds the layout; the Slider component sits on a child named
        // "Slider".
        var slider = Ui("Slider", Ui(name, parent, 0, y).transform, 0, 0, typeof(Slider));
        // The slider's own GameObject is stored as the fixed argument, so the handler receives
        // that object rather than the new slider value.
        slider.GetComponent<Slider>().onValueChanged.AddPersistentListener(onChanged, slider);
    }

    static void Camera(params Type[] components)
    {
        var camera = Make("Main Camera", null, new[] { typeof(Camera) }.Concat(components).ToArray());
        // Only the MainCamera tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        // At z -10, the camera sits in front of every piece, whose z values lie between -1 and 0.
        camera.transform.position = new Vector3(0, 0, -10);
    }

    static Transform Canvas(params Type[] components)
    {
        // Placing the canvas at half the screen width and height makes its children's local
        // offsets count from the screen centre.
        var canvas = Ui("Canvas", null, Screen.width / 2f, Screen.height / 2f, components);
        // The fade panel starts hidden by Hide rather than being deactivated, so it stays active
        // for its Fade component.
        Hide(Ui("FADEPANEL", canvas.transform, 0, 0, typeof(Image), typeof(Fade), typeof(CanvasGroup)));
        return canvas.transform;
    }

    static UI_Buttons UiPanel(Transform canvas, params Type[] components)
    {
        // UI_Buttons is always present; Main adds UI_Panel through the components parameter.
        var ui = Ui("UIPANEL", canvas, 0, 0, new[] { typeof(UI_Buttons) }.Concat(components).ToArray()).GetComponent<UI_Buttons>();
        ui.LevelSelectorMenu = levelSelector;
        ui.OptionsMenu = options;
        ui.PausePanel = pause;
        ui.ExitPanel = exit;
        ui.AdsPanel = adsPanel;
        // Both scenes get the Levels and Options buttons near the top-left corner, wired to the
        // panel's own handlers.
        Button("LevelSelectorButton", ui.transform, -500, 250, ui.OnLevelSelectorClicked, "Levels");
        Button("OptionsButton", ui.transform, -500, 170, ui.OnOptionsClicked, "Options");
        return ui;
    }

    static void BuildMenu()
    {
        Camera();
        // Master, AdsManager and Billing are created only in the Menu scene.
        Make("Master", null, typeof(Master));
        Make("AudioManager", null, typeof(AudioManager));
        Make("AdsManager", null, typeof(AdsManager));
        Make("Billing", null, typeof(Billing));
        var ui = UiPanel(Canvas());
        Button("PlayButton", ui.transform, 0, 0, ui.OnMainMenuPlayClicked, "Play");
    }

    static void BuildMain()
    {
        Camera(typeof(Shake));
        // Main builds its own AudioManager as well, in addition to the one in Menu.
        Make("AudioManager", null, typeof(AudioManager));
        var managers = Make("Managers", null, typeof(Managers)).transform;

        var map = Make("MapManager", managers, typeof(MapManager), typeof(MapEvents), typeof(BoxCollider2D));
        // The 8 by 8 collider is placed on the built-in Ignore Raycast layer, which default
        // physics raycasts skip.
        map.GetComponent<BoxCollider2D>().size = new Vector2(8, 8);
        map.layer = LayerMask.NameToLayer("Ignore Raycast");
        var mapManager = map.GetComponent<MapManager>();
        mapManager.GridBorder = gridBorder;
        mapManager.EndPointPrefap = endPoint;
        mapManager.EndPointColor_Opened = new Color(0.2f, 0.9f, 0.2f);
        mapManager.EndPointColor_Closed = new Color(0.9f, 0.2f, 0.2f);
        var mapEvents = map.GetComponent<MapEvents>();
        mapEvents.LoseClip = Sound("Lose");
        mapEvents.WinClip = Sound("Win");
        mapEvents.GameCompeletedClip = Sound("GameCompleted");
        mapEvents.GameCompeletedPrefap = gameCompleted;

        // All managers are children of the "Managers" object, and each receives the prefab and
        // settings from the fields filled in BuildPrefabs.
        Make("PointerManager", managers, typeof(PointerManager)).GetComponent<PointerManager>().PointerPrefap = pointer;
        var trapManager = Make("TrapManager", managers, typeof(TrapManager)).GetComponent<TrapManager>();
        trapManager.TrapPrefap = trap;
        trapManager.HorizontalColor = new Color(1f, 0.4f, 0.2f);
        trapManager.VetricalColor = new Color(0.8f, 0.2f, 0.8f);
        trapManager.CornerColor = new Color(0.9f, 0.1f, 0.1f);
        var eggManager = Make("EggManager", managers, typeof(EggManager)).GetComponent<EggManager>();
        eggManager.EggPrefap = egg;
        eggManager.CollectClip = Sound("Collect");
        var checkPointManager = Make("CheckPointManager", managers, typeof(CheckPointManager)).GetComponent<CheckPointManager>();
        checkPointManager.CPPrefap = checkPoint;
        checkPointManager.CP_Clip = Sound("CheckPoint");
        // This child carries only a LineRenderer and has no script of its own.
        Make("LineMovementDrawer", managers, typeof(LineRenderer));

        // CanvasClick is added to the canvas only in the Main scene.
        var canvas = Canvas(typeof(CanvasClick));
        var ui = UiPanel(canvas, typeof(UI_Panel));
        // The CanvasGroup sits on the LevelText holder; the label inside it starts empty.
        Label("CurrentLevelText", Ui("LevelText", ui.transform, 0, 320, typeof(CanvasGroup)).transform, "");
        Label("Timer", Ui("Time", ui.transform, 500, 320).transform, "00:00");
        Button("PauseButton", ui.transform, 500, 250, ui.OnPausedClicked, "Pause");
        Button("CancelCountingButton", ui.transform, 500, 170, ui.OnCancelCountingClicked, "Stop clock");

        // The four direction buttons lie 90 units left, right, up and down of the central Analog,
        // inside one CanvasGroup.
        var analog = Ui("DirectionsAnalog", canvas, -450, -200, typeof(CanvasGroup));
        Direction("left", analog.transform, -90, 0, PointerMovement.MovementDirection.Left);
        Direction("right", analog.transform, 90, 0, PointerMovement.MovementDirection.Right);
        Direction("top", analog.transform, 0, 90, PointerMovement.MovementDirection.Up);
        Direction("down", analog.transform, 0, -90, PointerMovement.MovementDirection.Down);
        Ui("Analog", analog.transform, 0, 0, typeof(Image), typeof(DirectionButton));
        Ui("FastButton", canvas, 500, -200, typeof(Image), typeof(CanvasGroup), typeof(SpeedButton));

        // Button and EventTrigger must be in this list, because the GetComponent calls below and
        // in Trigger look them up.
        var accept = Ui("AcceptButton", canvas, 500, -80, typeof(Image), typeof(CanvasGroup), typeof(AcceptButton), typeof(Button), typeof(EventTrigger));
        var acceptButton = accept.GetComponent<AcceptButton>();
        accept.GetComponent<Button>().onClick.AddPersistentListener(acceptButton.OnClick);
        // PointerDown and PointerUp are routed through the EventTrigger so that press and release
        // reach AcceptButton separately from the click.
        Trigger(accept, EventTriggerType.PointerDown, acceptButton.OnPointerDown);
        Trigger(accept, EventTriggerType.PointerUp, acceptButton.OnPointerUp);

        var directions = Ui("ButtonDirections", canvas, 500, 60, typeof(Image), typeof(Button), typeof(ButtonDirection));
        var buttonDirection = directions.GetComponent<ButtonDirection>();
        // Each chained assignment gives the button colour and the image colour the same value.
        buttonDirection.But_activeColor = buttonDirection.Image_activeColor = new Color(0.2f, 0.6f, 1f);
        buttonDirection.But_disActiveColor = buttonDirection.Image_disActiveColor = new Color(0.6f, 0.6f, 0.6f);
        directions.GetComponent<Button>().onClick.AddPersistentListener(buttonDirection.OnClick);
        Ui("Icon", directions.transform, 0, 0, typeof(Image));

        // The hint names must match the names that Maps' ShowTutorial looks up under "Tutorials"
        // ("T1", "T2" and "T3") before setting their CanvasGroup alpha to 1.
        var tutorials = Ui("Tutorials", canvas, 0, 200).transform;
        Hint("pointerFastButton", tutorials, "Hold the fast button to speed up");
        Hint("T1", tutorials, "Draw a path from the ball, then accept it");
        Hint("T2", tutorials, "Hold the fast button and move on");
        Hint("T3", tutorials, "Collect every egg to open the end point");
    }

    static void Direction(string name, Transform parent, float x, float y, PointerMovement.MovementDirection direction)
    {
        Ui(name, parent, x, y, typeof(Image), typeof(CanvasGroup), typeof(DirectionButton2)).GetComponent<DirectionButton2>().moveDirection = direction;
    }

    static void Trigger(GameObject go, EventTriggerType type, UnityAction call)
    {
        // The object must already carry an EventTrigger, since the new entry is added to that
        // component's trigger list.
        var entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddPersistentListener(call);
        go.GetComponent<EventTrigger>().triggers.Add(entry);
    }

    static void Hint(string name, Transform parent, string text)
    {
        // The CanvasGroup is placed on the named holder, which is the object ShowTutorial finds by
        // name; the text itself goes on a child named "Text".
        Label("Text", Ui(name, parent, 0, 0, typeof(CanvasGroup)).transform, text);
    }
}
