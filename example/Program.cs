// The start. It does the engine's part and no more: registers the levels, creates the EntryPoint
// object as the engine does at launch, runs frames, feeds the motion camera and the finish line as
// the engine's physics would, clicks what a player would click, and prints what the game shows.
// Usage: dotnet run --project example -- [MenuGameMode|PoolGameMode|FootGameMode]
using System;
using System.IO;
using Common;
using UnityEngine;
using static Scenes;

internal static class Program
{
    /// <summary>
    /// Length of every simulated frame, one thirtieth of a second; the 12 and 14 second marks in
    /// PlayPool are reached by adding it up frame by frame.
    /// </summary>
    const float Dt = 1f / 30f;

    static void Main(string[] args)
    {
        string gameMode = args.Length > 0 ? args[0] : "MenuGameMode";
        // Saves go to a folder under the system temp directory. This must be set before
        // BuildEntryPoint, which loads the save to decide whether the requested mode is open.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "motion-sports-save");
        // Levels are registered before the entry point is built, since its boot sequence names the
        // Splash level.
        Scenes.Register();
        Scenes.BuildEntryPoint(gameMode);
        Entered();
        // The mode actually entered is checked rather than the argument, because a locked mode is
        // swapped for the menu. A pool race gets the race script; any other mode gets the menu
        // script.
        if (ServiceLocator<GameContext>.Instance.GameModeMgr.ActiveUIRoot<PoolGameMode>()) PlayPool();
        else PlayMenu();
    }

    static void Entered()
    {
        // Runs frames, at most 600, until the queued mode's level is loaded and its UI root is
        // active, then prints that mode's name.
        Scenes.WaitForGameMode(Dt);
        Console.WriteLine("[mode] " + ServiceLocator<GameContext>.Instance.GameModeMgr.GetCurrentGameModeName() + " entered");
    }

    static void Show(string what, object value) { Console.WriteLine("  " + what + ": " + value); }

    /// <summary>
    /// Sends the same OnClick message a tap would, then lets half a second of frames pass so the
    /// screen has changed before anything is read.
    /// </summary>
    static void Click(GameObject button)
    {
        Console.WriteLine("> click " + button.name);
        button.SendMessage("OnClick");
        PlayerLoop.Run(0.5f, Dt);
    }

    /// <summary>
    /// Prints the title and each of the five carousel buttons. A button whose first child is scaled
    /// below half width prints as hidden. The medal is added only when it has a sprite name, and
    /// the unlock countdown only while its object is shown.
    /// </summary>
    static void ShowCarousel(GameModeSelectionPanel games)
    {
        Show("title", Find<MenuTitleLabel>().GetComponent<UILabel>().text);
        foreach (MSMenuGameSelectionButton b in games.Buttons)
            Show(b.name, b.transform.GetChild(0).localScale.x < 0.5f ? "(hidden)" : b.titleLabel.text + " | logo " + b.logoSprite.spriteName
                + " | " + b.highscoreLabel.text + (b.highscoreMedal.spriteName != "" ? " | " + b.highscoreMedal.spriteName : "")
                + (b.CountdownGo.activeSelf ? " | back in " + b.TimeLeftLabel.text : ""));
    }

    static void PlayMenu()
    {
        var games = Find<GameModeSelectionPanel>();
        Show("buy button shown", games.BuyButton.activeSelf);
        ShowCarousel(games);
        // Buttons 3 and 4 send GoNext, 0 and 1 send GoPrevious, and the centre one, 2, sends
        // GoToNextPage, as set in Scenes.CarouselButtons.
        Click(games.Buttons[3].gameObject);
        ShowCarousel(games);
        Console.WriteLine("> drag left and release");
        // The drag goes to the panel's InputPanel child: eight moves of 25 to the left, 200 in
        // all, one per frame. The release is followed by a second of frames so the carousel
        // settles.
        GameObject input = Child(games.gameObject, "InputPanel");
        for (int i = 0; i < 8; i++)
        {
            input.SendMessage("OnDrag", new Vector2(-25f, 0f));
            PlayerLoop.Frame(Dt);
        }
        input.SendMessage("OnPress", false);
        PlayerLoop.Run(1f, Dt);
        ShowCarousel(games);
        // Steps back with GoPrevious, at most five times, until the centre button's GameMode label
        // reads PoolGameMode, so the centre click acts on the pool game whatever order the
        // carousel is in.
        for (int i = 0; i < 5 && Child(games.Buttons[2].gameObject, "GameMode").GetComponent<UILabel>().text != "PoolGameMode"; i++)
            Click(games.Buttons[1].gameObject);
        Click(games.Buttons[2].gameObject);
        Show("page title", Find<MenuTitleLabel>().GetComponent<UILabel>().text);
        // The only MenuBackCollider is the Back object of the character page, so finding it means
        // the centre click opened that page; clicking it goes back.
        Click(Find<MenuBackCollider>().gameObject);
        // LanguageButton sends SelectLanguage with MenuLanguage, the name of the language page
        // object.
        Click(Child(games.gameObject, "LanguageButton"));
        var languages = Find<LanguageSelectionPanel>();
        Show("title", Find<MenuTitleLabel>().GetComponent<UILabel>().text);
        foreach (CarouselButton b in languages.Buttons)
            Show(b.name + " flag", b.GetComponentInChildren<UISprite>().spriteName);
        // Button 3 moves the language carousel on by one and button 2 then picks the centred
        // language. After the saved language is printed, Entered waits for the menu mode before
        // the carousel is printed again.
        Click(languages.Buttons[3].gameObject);
        Show("title", Find<MenuTitleLabel>().GetComponent<UILabel>().text);
        Click(languages.Buttons[2].gameObject);
        Show("saved language", ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetLanguageStore().GetData());
        Entered();
        ShowCarousel(Find<GameModeSelectionPanel>());
    }

    static string StateName(GameMode mode)
    {
        // Name of the current state's type, or "none" before any state is set.
        return mode.GetCurrentState() != null ? mode.GetCurrentState().GetType().Name : "none";
    }

    /// <summary>Runs frames until the mode is in the named state, printing each state entered.</summary>
    static void RunUntilState(GameMode mode, string state, Action perFrame = null, float limit = 90f)
    {
        // The loop stops at the named state, after limit simulated seconds (90 by default, 2700
        // frames), or once the mode object is destroyed. perFrame runs before each frame, and a
        // state change is printed after it.
        string last = StateName(mode);
        for (float t = 0f; t < limit && mode && StateName(mode) != state; t += Dt)
        {
            perFrame?.Invoke();
            PlayerLoop.Frame(Dt);
            if (mode && StateName(mode) != last) Console.WriteLine("[state] " + (last = StateName(mode)));
        }
    }

    /// <summary>
    /// Runs a race as the player swims: paused with the back key, replay asked from the pause (the buy
    /// panel answers), paused again by the app, then the result, the gated replay and the quit (No stays,
    /// Yes goes to the menu).
    /// </summary>
    static void PlayPool()
    {
        MotionSkeleton.activity = 0.06f;
        var mode = Find<PoolGameMode>();
        var ui = mode.GetComponent<PoolUIManager>();
        var hud = Find<HUDManager>();
        // countdown keeps the last printed sprite name so each change prints once. clock counts
        // simulated seconds from the start of the loop, intro included. The two flags make each
        // scripted event happen once.
        string countdown = "";
        float clock = 0f;
        bool cheated = false, paused = false;
        RunUntilState(mode, "RaceResultState", () =>
        {
            clock += Dt;
            if (ui.countdownSprite.spriteName != countdown) Show("countdown", countdown = ui.countdownSprite.spriteName);
            // Plays the part of the dive animation: when the last trigger is Diving, Dived is set
            // and the splash event that the animation would raise is sent to the model.
            if (mode.racerOne.animator.lastTrigger == "Diving")
            {
                mode.racerOne.animator.SetTrigger("Dived");
                mode.racerOne.GetComponentInChildren<PoolSwimmerAnimationEvent>().SendMessage("OnDivingSplash");
            }
            if (!(mode.GetCurrentState() is PoolPlayState)) return;
            // clock % 2 falls below Dt on about one frame in every two seconds, so an arm splash
            // is sent at that rate while racing.
            if (Mathf.Abs(clock % 2f) < Dt) mode.racerOne.GetComponentInChildren<PoolSwimmerAnimationEvent>().SendMessage("ArmSplashing");
            if (!paused && clock > 12f)
            {
                paused = true;
                Show("time, rank", ui.playSecTimerLabel.text + " " + ui.playMilliTimerLabel.text + ", " + ui.rankingSprite.spriteName);
                // Escape is the key the Android back button reports, and the platform is set to
                // Android before it is pressed.
                Application.platform = RuntimePlatform.Android;
                Console.WriteLine("> back key");
                Input.PressKey(KeyCode.Escape);
                PlayerLoop.Run(1f, Dt);
                Show("pause panel shown, time scale", hud.PausePanel.activeSelf + ", " + Time.timeScale);
                // Asking for a replay from the pause brings up the buy panel. Its BackButton is
                // clicked next, and the HUD panel and time scale are printed to show play resumed.
                Click(Child(hud.PausePanel, "ReplayButton"));
                Show("buy panel", hud.buyPanel.activeSelf + ", " + hud.buyPanel.GetComponent<HUDBuyPanel>().messageLabel.text);
                Click(Child(hud.buyPanel, "BackButton"));
                Show("playing again, time scale", hud.HUDPanel.activeSelf + ", " + Time.timeScale);
                Console.WriteLine("> the app is paused, then comes back");
                // An app pause and resume in a row; the pause panel and time scale are printed
                // afterwards to see whether the game stayed paused.
                PlayerLoop.Pause(true);
                PlayerLoop.Pause(false);
                Show("pause panel shown, time scale", hud.PausePanel.activeSelf + ", " + Time.timeScale);
                Console.WriteLine("> back key");
                Input.PressKey(KeyCode.Escape);
            }
            // Two seconds after the pause the player's motion sequence is signalled once, and the
            // activity warning's visibility is printed.
            if (!cheated && clock > 14f)
            {
                cheated = true;
                Console.WriteLine("[camera] the player repeats the cheating gesture");
                mode.racerOne.GetComponent<MotionSequence>().Signal();
                Show("activity warning shown", ui.activityWarningGO.activeSelf);
            }
        });
        // Once RaceResultState is reached, or the loop gave up, the result panel's fields are
        // read.
        Show("result panel shown", hud.ResultPanel.activeSelf);
        Show("place", ui.resultRankingLabel.text);
        Show("time", ui.resultTimerLabel.text);
        Show("best time", ui.bestTimerLabel.text);
        Show("new record", ui.newHighScoreSprite.activeSelf);
        Show("medal", ui.medalSprite.spriteName);
        PlayerLoop.Run(5f, Dt);
        // After five more seconds, the result panel's replay is answered by the buy panel.
        // BuyButton is clicked and the panel checked to still be shown, then BackButton closes it.
        Click(Child(hud.ResultPanel, "ReplayButton"));
        Show("buy panel", hud.buyPanel.activeSelf + ", " + hud.buyPanel.GetComponent<HUDBuyPanel>().messageLabel.text);
        Click(Child(hud.buyPanel, "BuyButton"));
        Show("back on the buy panel", hud.buyPanel.activeSelf);
        Click(Child(hud.buyPanel, "BackButton"));
        // The box is looked up once and reused for both quits; its text is printed after the first
        // one.
        var box = Find<BKMessageBox>();
        Click(Child(hud.ResultPanel, "QuitButton"));
        Show("message", box.textLabel.text);
        // No hides the box and keeps the race, which the printed mode name confirms. The second
        // quit, answered with Yes, leads to the menu, which Entered waits for.
        Click(box.noButton);
        Show("still in", ServiceLocator<GameContext>.Instance.GameModeMgr.GetCurrentGameModeName());
        Click(Child(hud.ResultPanel, "QuitButton"));
        Click(box.yesButton);
        Entered();
        ShowCarousel(Find<GameModeSelectionPanel>());
    }
}
