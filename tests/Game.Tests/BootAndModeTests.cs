/*
 * Drives the game through the test host and checks three flows. Booting from an entry point that
 * names a locked mode must end in the menu. Quitting from the pause panel must ask first and go to
 * the menu only on yes. Restarting from the HUD must ask first, then reload the mode. Each flow is
 * judged by the active game mode, the message box, the printed log and the time scale.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class BootAndModeTests : GameTest
{
    [Fact]
    public void Boot_runs_the_boot_levels_then_the_loading_screen_and_enters_the_menu_in_place_of_a_locked_mode()
    {
        Scenes.BuildEntryPoint("FootGameMode");
        GameMode mode = Scenes.WaitForGameMode();

        Assert.IsType<MSMenuGameMode>(mode);
        // The four lines must appear as one block in this order; carriage returns are stripped so
        // the match does not depend on line endings.
        Assert.Contains("[start] FootGameMode is locked until the full game is bought\n[level] Splash\n[level] LoadingScreen\n[level] MenuGameMode\n", Output.Replace("\r", ""));
        Run(1f);
        Assert.False(Find<LoadingMgr>());
        Assert.Equal(0, Debug.errorCount);
    }

    [Fact]
    public void Quit_from_the_pause_panel_asks_first_and_leaves_for_the_menu_only_on_yes()
    {
        var pool = Boot<PoolGameMode>("PoolGameMode");
        var hud = Find<HUDManager>();
        var box = Find<BKMessageBox>();
        RunUntil<PoolPlayState>(pool);
        hud.TogglePause();

        Click(Child(hud.PausePanel, "QuitButton"));
        Assert.True(box.panel.activeSelf);
        Assert.Equal("Leave the game?", box.textLabel.text);
        Assert.Contains("[sound] SFX_Go", Output);
        // Answering no must close the box and keep the same mode instance active.
        Click(box.noButton);
        Run(1f);
        Assert.False(box.panel.activeSelf);
        Assert.Same(pool, Context.GameModeMgr.ActiveUIRoot<PoolGameMode>());

        Click(Child(hud.PausePanel, "QuitButton"));
        Click(box.yesButton);
        Assert.IsType<MSMenuGameMode>(Scenes.WaitForGameMode());
        Assert.False(pool);
        // Leaving from the pause panel must bring the time scale back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Restart_from_the_hud_asks_first_then_reloads_the_current_mode_and_leaves_the_old_one()
    {
        var pool = Boot<PoolGameMode>("PoolGameMode");
        var box = Find<BKMessageBox>();
        RunUntil<RaceIntroState>(pool);
        Find<HUDManager>().SendMessage("Restart");
        Run(1f);
        Assert.True(box.panel.activeSelf);
        Assert.Same(pool, Context.GameModeMgr.ActiveUIRoot<PoolGameMode>());
        Click(box.yesButton);

        var again = (PoolGameMode)Scenes.WaitForGameMode();
        Assert.NotSame(pool, again);
        // A null state on the old instance shows it was shut down.
        Assert.Null(pool.GetCurrentState());
        Assert.IsType<RaceIntroState>(RunUntil<RaceIntroState>(again));
    }
}
