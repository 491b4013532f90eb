// The engine's part: the game's levels laid out as its scene files would, with just the objects and
// links that the game's code looks up. Art is left out: labels and sprites only keep what they show.
using System.Collections.Generic;
using Common;
using UnityEngine;

internal static class Scenes
{
    /// <summary>
    /// Length of the lane along z: the swimmers start at 0, the finish line sits at this z, and the
    /// podium 5 beyond it, at 35.
    /// </summary>
    internal const float PoolLength = 30f;

    /// <summary>
    /// Maps each level name to the code that builds its objects when that level loads. The splash
    /// level builds only SplashScreen, whose Start moves the boot on, and the loading level builds
    /// only a LoadingMgr.
    /// </summary>
    internal static void Register()
    {
        PlayerLoop.AddLevel("Splash", () => Node("Splash").AddComponent<SplashScreen>());
        PlayerLoop.AddLevel("LoadingScreen", () => Node("Loading").AddComponent<LoadingMgr>());
        PlayerLoop.AddLevel("MenuGameMode", BuildMenu);
        PlayerLoop.AddLevel("PoolGameMode", BuildPool);
        PlayerLoop.AddLevel("FootGameMode", BuildFoot);
    }

    /// <summary>
    /// The object that the engine creates at launch. The requested game mode is started only when the
    /// saved progress opens it; otherwise the start says it is locked and starts the menu.
    /// </summary>
    internal static EntryPoint BuildEntryPoint(string gameModeToStart)
    {
        // A save manager of its own reads the save here, before any frame runs, so the mode can be
        // chosen from the stored progress.
        var save = new GlobalDataMgr();
        save.Load();
        GameModeProgress progress = save.GetGameModeProgress();
        // The default mode is never refused; any other mode that the progress does not unlock is
        // replaced by it.
        string menu = ServiceLocator<GameContext>.Instance.GameModeMgr.GetDefaultGameModeName();
        if (gameModeToStart != menu && !progress.IsUnlock(gameModeToStart))
        {
            // A positive wait is printed as hours, minutes and seconds, e.g. 1 h 5 min 3 s as
            // 1:05:03. Zero or less is reported as needing the full game.
            System.TimeSpan left = progress.GetTimeUntilUnlockGameMode(gameModeToStart);
            System.Console.WriteLine("[start] " + gameModeToStart + " is locked"
                + (left > System.TimeSpan.Zero ? ", back in " + left.ToString(@"h\:mm\:ss") : " until the full game is bought"));
            gameModeToStart = menu;
        }
        EntryPoint entry = null;
        // The object is created inside PlayerLoop.Build, where the engine would create launch
        // objects. Its boot sequence holds just the Splash level, and the returned value is
        // whatever the callback assigned.
        PlayerLoop.Build(() =>
        {
            entry = Node("EntryPoint").AddComponent<EntryPoint>();
            entry.BootSceneSequence.Add("Splash");
            entry.GameModeToStart = gameModeToStart;
        });
        return entry;
    }

    /// <summary>Runs frames until the queued game mode is entered.</summary>
    internal static GameMode WaitForGameMode(float dt = 1f / 30f)
    {
        // Waits at most 600 frames, 20 seconds at the default step, for two things: the loaded
        // level must carry the current mode's name and that mode's UI root must be active. It then
        // returns whatever root ActiveUIRoot gives.
        GameModeMgr manager = ServiceLocator<GameContext>.Instance.GameModeMgr;
        for (int i = 0; i < 600 && (Application.loadedLevelName != manager.GetCurrentGameModeName() || !manager.ActiveUIRoot<GameMode>()); i++)
            PlayerLoop.Frame(dt);
        return manager.ActiveUIRoot<GameMode>();
    }

    /// <summary>
    /// FindObjectOfType gives one live object of the type, or null when there is none.
    /// </summary>
    internal static T Find<T>() where T : Component { return (T)Object.FindObjectOfType(typeof(T)); }

    /// <summary>A child by name, shown or hidden.</summary>
    internal static GameObject Child(GameObject parent, string name)
    {
        // GetComponentsInChildren with true walks the whole subtree, the parent and hidden objects
        // included, so a name is found at any depth. The first match wins, and null means none.
        foreach (Transform child in parent.GetComponentsInChildren<Transform>(true))
            if (child.name == name) return child.gameObject;
        return null;
    }

    /// <summary>
    /// Creates a named object, optionally under a parent, and hides it when active is false. The
    /// menu's character and language pages and the message box panel start hidden this way.
    /// </summary>
    internal static GameObject Node(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        if (!active) go.SetActive(false);
        return go;
    }

    internal static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// A MenuButton that sends message, with variable as its argument, when clicked; its name is
    /// what Program finds it by.
    /// </summary>
    static GameObject Button(GameObject parent, string name, string message, string variable = "")
    {
        var button = Add<MenuButton>(parent, name);
        button.MessageToSend = message;
        button.VariableToSend = variable;
        return button.gameObject;
    }

    static Camera Camera(string name, Vector3 position, GameObject parent = null)
    {
        Camera camera = Add<Camera>(parent, name);
        camera.transform.position = position;
        return camera;
    }

    /// <summary>
    /// Each carousel gets five buttons. Indices 0 and 1 send GoPrevious, 2 sends GoToNextPage, and
    /// 3 and 4 send GoNext; e.g. i = 3 gives GoNext. Each button gets two scale tweens, groups 1
    /// and 2, both starting at 0.8, and fill runs after these are set.
    /// </summary>
    static T[] CarouselButtons<T>(GameObject panel, System.Action<T> fill) where T : CarouselButton
    {
        var buttons = new T[5];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = Add<T>(panel, "Button" + i);
            buttons[i].MessageToSend = i < 2 ? "GoPrevious" : (i > 2 ? "GoNext" : "GoToNextPage");
            for (int group = 1; group <= 2; group++)
            {
                var tween = buttons[i].gameObject.AddComponent<TweenScale>();
                tween.from = new Vector3(0.8f, 0.8f, 0.8f);
                tween.tweenGroup = group;
            }
            fill(buttons[i]);
        }
        return buttons;
    }

    static void BuildMenu()
    {
        // The menu's game mode carries the menu camera. MenuRoot holds the exit button and the
        // title object, whose MenuTitleLabel receives the SetTitle message that a page sends when
        // enabled.
        Node("MenuGameMode").AddComponent<MSMenuGameMode>().cam = Camera("MenuCamera", new Vector3(0f, 0f, -10f));
        GameObject root = Node("MenuRoot");
        var menu = root.AddComponent<MenuRoot>();
        menu.ExitButtonObject = Node("ExitButton", root);
        menu.MenuTitle = Add<UILabel>(root, "Title").gameObject;
        menu.MenuTitle.AddComponent<MenuTitleLabel>();

        var games = Add<GameModeSelectionPanel>(root, "MenuGameSelection");
        games.TitleLocKey = "MENU_TITLE_GAMES";
        // Each game button gets a GameMode label, which Program reads to find the pool game, plus
        // the title, score, countdown, logo and medal parts that ShowCarousel prints.
        games.Buttons = CarouselButtons<MSMenuGameSelectionButton>(games.gameObject, b =>
        {
            Add<UILabel>(b.gameObject, "GameMode");
            b.titleLabel = Add<UILabel>(b.gameObject, "Title");
            b.highscoreLabel = Add<UILabel>(b.gameObject, "Highscore");
            b.TimeLeftLabel = Add<UILabel>(b.gameObject, "TimeLeft");
            b.logoSprite = Add<UISprite>(b.gameObject, "Logo");
            b.highscoreMedal = Add<UISprite>(b.gameObject, "Medal");
            b.CountdownGo = Node("Countdown", b.gameObject);
        });
        games.BuyButton = Node("BuyButton", games.gameObject);
        // LanguageButton's argument, MenuLanguage, is the name of the language page built below.
        Button(games.gameObject, "LanguageButton", "SelectLanguage", "MenuLanguage");
        Add<CarouselInputPanel>(games.gameObject, "InputPanel");

        // The character and language pages start hidden, so the game list is the only page shown
        // at first. The character page's Back object is the MenuBackCollider.
        var character = Add<BasePanel>(root, "MenuCharacterCustomization", false);
        character.TitleLocKey = "MENU_TITLE_CHARACTER";
        Add<MenuBackCollider>(character.gameObject, "Back");

        var languages = Add<LanguageSelectionPanel>(root, "MenuLanguage", false);
        languages.TitleLocKey = "MENU_TITLE_LANGUAGE";
        languages.Buttons = CarouselButtons<LanguageSelectionButton>(languages.gameObject, b => Add<UISprite>(b.gameObject, "Flag"));
    }

    static T Panel<T>(GameObject hud, string name) where T : HUDPanel { return Add<T>(hud, name); }

    /// <summary>The HUD of a game mode: its panels with their buttons, the message box and the replay masks.</summary>
    static HUDManager BuildHud(Camera hudCamera, List<Camera> gameCameras)
    {
        // Each mode's HUD hangs under one root: six plain HUD panels, the pause panel, the buy
        // panel, the message box and the replay masks.
        GameObject root = Node("HUD");
        var hud = root.AddComponent<HUDManager>();
        hud.HUDPanel = Panel<HUDPanel>(root, "HUDPanel").gameObject;
        hud.IntroPanel = Panel<HUDPanel>(root, "IntroPanel").gameObject;
        hud.OutroPanel = Panel<HUDPanel>(root, "OutroPanel").gameObject;
        hud.ResultPanel = Panel<HUDPanel>(root, "ResultPanel").gameObject;
        hud.CalibrationPanel = Panel<HUDPanel>(root, "CalibrationPanel").gameObject;
        hud.buyProcessPanel = Panel<HUDPanel>(root, "BuyProcessPanel").gameObject;
        var pause = Panel<PausePanel>(root, "PausePanel");
        // The pause panel is given the HUD camera, the game cameras to turn off and the UI layer
        // name.
        pause.HUDCamera = hudCamera;
        pause.camerasToDeactive = gameCameras;
        pause.layerToDeactive = "UI";
        hud.PausePanel = pause.gameObject;
        var buy = Panel<HUDBuyPanel>(root, "BuyPanel");
        buy.messageLabel = Add<UILabel>(buy.gameObject, "Message");
        hud.buyPanel = buy.gameObject;
        // The pause and result panels each get a ReplayButton and a QuitButton. The two replays
        // send different messages, OnReplay and ExecuteOnReplay, and Child tells them apart only
        // by the panel it searches.
        hud.MenuButton = Button(root, "MenuButton", "TogglePause");
        Button(pause.gameObject, "ResumeButton", "TogglePause");
        Button(pause.gameObject, "QuitButton", "Quit");
        Button(pause.gameObject, "ReplayButton", "OnReplay");
        Button(hud.ResultPanel, "ReplayButton", "ExecuteOnReplay");
        Button(hud.ResultPanel, "QuitButton", "Quit");
        Button(buy.gameObject, "BuyButton", "OnBuy");
        Button(buy.gameObject, "BackButton", "ExecuteOnBack");

        var box = Add<BKMessageBox>(root, "MessageBox");
        // The box's panel starts hidden; DisplayMessageBox shows it with the buttons of the
        // requested type.
        box.panel = Node("Box", box.gameObject, false);
        box.textLabel = Add<UILabel>(box.panel, "Text");
        box.yesButton = Button(box.panel, "YesButton", "OnYes");
        box.noButton = Button(box.panel, "NoButton", "OnNo");
        box.okButton = Button(box.panel, "OkButton", "OnOk");

        // The replay masks, one over each panel's replay button, belong to a CountdownIGWidget on
        // the HUD root.
        var masks = root.AddComponent<CountdownIGWidget>();
        masks.replayMaskBtnResultPanel = Add<UISprite>(hud.ResultPanel, "ReplayMask");
        masks.replayMaskBtnPausePanel = Add<UISprite>(pause.gameObject, "ReplayMask");
        return hud;
    }

    /// <summary>
    /// A sprite with a scale tween starting from zero, used for the ranking and countdown sprites.
    /// </summary>
    static UISprite TweenedSprite(GameObject parent, string name)
    {
        var sprite = Add<UISprite>(parent, name);
        sprite.gameObject.AddComponent<TweenScale>().from = Vector3.zero;
        return sprite;
    }

    static void BuildPool()
    {
        // An object with an Animator carries the intro camera, while the play and HUD cameras
        // stand alone.
        GameObject mover = Node("CameraMover");
        mover.AddComponent<Animator>();
        Camera introCamera = Camera("IntroCamera", new Vector3(0f, 6f, -8f), mover);
        Camera playCamera = Camera("PlayCamera", new Vector3(0f, 3f, -6f));
        Camera hudCamera = Camera("HUDCamera", Vector3.zero);

        var track = Add<PoolManager>(null, "Pool");
        // The track gets its lane piece as an asset and an end marker.
        track.midPrefab = GameObject.Asset("LanePart");
        track.end = Node("PoolEnd");

        GameObject game = Node("PoolGameMode");
        var mode = game.AddComponent<PoolGameMode>();
        // Four racers stand in lanes x = -3, -1, 1, 3 (i = 2 gives -3 + 4 = 1), all at z 0. Index
        // 0 is the player, tagged Player and given a PoolPlayerController with a MotionSequence;
        // the others get PoolAIController.
        var swimmers = new ARacerMotor[4];
        for (int i = 0; i < swimmers.Length; i++)
        {
            GameObject swimmer = Node(i == 0 ? "Player" : "Swimmer" + i);
            swimmer.tag = i == 0 ? "Player" : "Untagged";
            swimmer.transform.position = new Vector3(-3f + 2f * i, 0f, 0f);
            var motor = swimmer.AddComponent<PoolSwimmerMotor>();
            motor.fxManager = Add<PoolSwimmerFXManager>(swimmer, "FX");
            motor.fxManager.diveSFX = Add<ParticleSystem>(motor.fxManager.gameObject, "DiveSplash");
            motor.fxManager.mainSystems = new[] { Add<ParticleSystem>(motor.fxManager.gameObject, "Wake") };
            // The speed-modified systems are the same array as the main ones, so the wake belongs
            // to both.
            motor.fxManager.speedModifiedSystems = motor.fxManager.mainSystems;
            motor.fxManager.quietSystems = new[] { Add<ParticleSystem>(motor.fxManager.gameObject, "Ripples") };
            // The Model child carries the Animator and the animation-event receiver to which
            // Program sends OnDivingSplash and ArmSplashing.
            GameObject model = Node("Model", swimmer);
            model.AddComponent<Animator>();
            model.AddComponent<PoolSwimmerAnimationEvent>().fxManager = motor.fxManager;
            if (i == 0)
                swimmer.AddComponent<PoolPlayerController>().activitySequence = swimmer.AddComponent<MotionSequence>();
            else
                swimmer.AddComponent<PoolAIController>();
            swimmers[i] = motor;
        }
        mode.racerOne = swimmers[0];
        mode.racerTwo = swimmers[1];
        mode.racerThree = swimmers[2];
        mode.racerFour = swimmers[3];
        // The podium starts hidden, 5 past the finish line, and the track is listed to be turned
        // off in the result state.
        mode.podium = Node("Podium", null, false);
        mode.podium.transform.position = new Vector3(0f, 0f, PoolLength + 5f);
        mode.ToUnactiveInResultState = new[] { track.gameObject };
        // The play camera follows the player, and the finish line at z 30 checks all four racers.
        playCamera.gameObject.AddComponent<MSCameraTracking>().target = swimmers[0].transform;
        var finishLine = Add<FinishLine>(null, "FinishLine");
        finishLine.transform.position = new Vector3(0f, 0f, PoolLength);
        finishLine.racers = swimmers;

        // The intro and play states each activate and deactivate one camera, the same one; the
        // outro and result states get no links.
        var intro = game.AddComponent<RaceIntroState>();
        intro.cameraMover = mover;
        intro.cameraToActivate = introCamera;
        intro.cameraToDeactivate = introCamera;
        var play = game.AddComponent<PoolPlayState>();
        play.cameraToActivate = playCamera;
        play.cameraToDeactivate = playCamera;
        game.AddComponent<RaceOutroState>();
        game.AddComponent<RaceResultState>();

        // Only the intro and play cameras are handed to the pause panel.
        HUDManager hud = BuildHud(hudCamera, new List<Camera> { introCamera, playCamera });
        // Program reads the timer, ranking, countdown and result fields from the objects linked
        // here.
        var ui = game.AddComponent<PoolUIManager>();
        ui.playSecTimerLabel = Add<UILabel>(hud.HUDPanel, "Seconds");
        ui.playMilliTimerLabel = Add<UILabel>(hud.HUDPanel, "Hundredths");
        ui.rankingSprite = TweenedSprite(hud.HUDPanel, "Ranking");
        ui.activityWarningGO = Node("ActivityWarning", hud.HUDPanel);
        ui.speedIndicatorParent = Node("SpeedNeedle", hud.HUDPanel);
        ui.countdownSprite = TweenedSprite(hud.IntroPanel, "Countdown");
        ui.resultRankingLabel = Add<UILabel>(hud.ResultPanel, "Rank");
        ui.resultTimerLabel = Add<UILabel>(hud.ResultPanel, "Time");
        ui.bestTimerLabel = Add<UILabel>(hud.ResultPanel, "BestTime");
        ui.medalSprite = Add<UISprite>(hud.ResultPanel, "Medal");
        ui.newHighScoreSprite = Node("NewRecord", hud.ResultPanel);
    }

    static void BuildFoot()
    {
        // The football level follows the pool's layout. It adds a shaking play camera, a result
        // camera at z 4, and a UIRoot for floating texts.
        GameObject mover = Node("CameraMover");
        mover.AddComponent<Animator>();
        Camera introCamera = Camera("IntroCamera", new Vector3(0f, 4f, -12f), mover);
        Camera playCamera = Camera("PlayCamera", new Vector3(0f, 1f, -10f));
        playCamera.gameObject.AddComponent<CameraShaker>();
        Camera resultCamera = Camera("ResultCamera", new Vector3(0f, 2f, 4f));
        Camera hudCamera = Camera("HUDCamera", Vector3.zero);
        var uiRoot = Add<UIRoot>(null, "UIRoot");

        GameObject game = Node("FootGameMode");
        var mode = game.AddComponent<FootGameMode>();
        // The goalkeeper stands 10 along z from the origin.
        mode.goalKeeper = Node("GoalKeeper");
        mode.goalKeeper.transform.position = new Vector3(0f, 0f, 10f);

        var intro = game.AddComponent<FootIntroState>();
        intro.cameraMover = mover;
        intro.cameraToActivate = introCamera;
        intro.cameraToDeactivate = introCamera;
        var play = game.AddComponent<FootPlayState>();
        play.cameraToActivate = playCamera;
        play.cameraToDeactivate = playCamera;
        play.UIroot = uiRoot;
        // The outro turns the result camera on and the intro camera off. The result state uses the
        // mover and the result camera, and later gets the result panel's Animator.
        var outro = game.AddComponent<FootOutroState>();
        outro.cameraMover = mover;
        outro.cameraToActivate = resultCamera;
        outro.cameraToDeactivate = introCamera;
        var result = game.AddComponent<FootResultState>();
        result.cameraMover = mover;
        result.cameraToActivate = resultCamera;
        result.cameraToDeactivate = resultCamera;

        // All three game cameras are handed to the pause panel.
        HUDManager hud = BuildHud(hudCamera, new List<Camera> { introCamera, playCamera, resultCamera });
        result.resultPanelAnimator = hud.ResultPanel.AddComponent<Animator>();
        var ui = game.AddComponent<FootUIManager>();
        mode.uiManager = ui;
        ui.scoreLabel = Add<UILabel>(hud.HUDPanel, "Score");
        ui.timerLabel = Add<UILabel>(hud.HUDPanel, "Timer");
        ui.comboLabel = Add<UILabel>(hud.HUDPanel, "Combo");
        ui.countdownSprite = TweenedSprite(hud.IntroPanel, "Countdown");
        // The countdown sprite's tween is also linked on its own.
        ui.countdownTweener = ui.countdownSprite.GetComponent<TweenScale>();
        ui.resultLabel = Add<UILabel>(hud.ResultPanel, "Score");
        ui.bestResultLabel = Add<UILabel>(hud.ResultPanel, "BestScore");
        ui.resultRankingLabel = Add<UILabel>(hud.ResultPanel, "Rank");
        ui.medalSprite = Add<UISprite>(hud.ResultPanel, "Medal");
        ui.newHighScoreSprite = Node("NewRecord", hud.ResultPanel);
        // Floating texts are made from an asset carrying a label, its movement and a scale tween,
        // under a parent inside the UIRoot.
        ui.floatingTextParent = Node("FloatingTexts", uiRoot.gameObject);
        ui.floatingTextPrefab = GameObject.Asset("FloatingText");
        ui.floatingTextPrefab.AddComponent<UILabel>();
        ui.floatingTextPrefab.AddComponent<MSFloatingTextMovement>();
        ui.floatingTextPrefab.AddComponent<TweenScale>();
    }
}

/// <summary>The engine's physics at the finish line: each swimmer that reaches it triggers it once.</summary>
internal class FinishLine : MonoBehaviour
{
    /// <summary>
    /// Racers to watch; BuildPool sets all four swimmers.
    /// </summary>
    public ARacerMotor[] racers;
    /// <summary>
    /// Racers already reported, so each one triggers at most once.
    /// </summary>
    private readonly HashSet<ARacerMotor> mCrossed = new HashSet<ARacerMotor>();

    private void Update()
    {
        foreach (ARacerMotor racer in racers)
        {
            // A racer counts as crossed once its z reaches the line's z, 30 in the pool.
            // HashSet.Add is false for one already crossed, so later frames skip it. Racers
            // crossing in the same frame are reported in array order.
            if (racer.transform.position.z >= transform.position.z && mCrossed.Add(racer))
            {
                System.Console.WriteLine("[physics] " + racer.name + " crosses the finish line");
                racer.OnFinishLineTrigger();
            }
        }
    }
}

/// <summary>The splash level's script: it hands over to the next boot level once shown.</summary>
internal class SplashScreen : MonoBehaviour
{
    /// <summary>
    /// Runs on the splash level's first frame and tells the entry point to go on to the next boot
    /// level.
    /// </summary>
    private void Start()
    {
        ((EntryPoint)FindObjectOfType(typeof(EntryPoint))).OnNotifyNextBootScene();
    }
}
