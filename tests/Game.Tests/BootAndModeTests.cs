using UnityEngine;
using Xunit;

public class BootAndModeTests : GameTest
{
    [Fact]
    public void Boot_runs_the_boot_levels_then_the_loading_screen_and_enters_the_menu()
    {
        EntryPoint entry = Scenes.BuildEntryPoint("MenuGameMode");
        GameMode mode = Scenes.WaitForGameMode();

        Assert.IsType<MSMenuGameMode>(mode);
        Assert.Contains("[level] Splash\n[level] LoadingScreen\n[level] MenuGameMode\n", Output.Replace("\r", ""));
        Assert.True(entry);
        Run(1f);
        Assert.False(Find<LoadingMgr>());
        Assert.Equal(0, Debug.errorCount);
    }

    [Fact]
    public void Quit_from_the_hud_asks_first_and_leaves_for_the_menu_only_on_yes()
    {
        var pool = Boot<PoolGameMode>("PoolGameMode");
        var hud = Find<HUDManager>();
        var box = Find<BKMessageBox>();

        Click(Child(hud.ResultPanel, "QuitButton"));
        Assert.True(box.panel.activeSelf);
        Assert.Equal("Leave the game?", box.textLabel.text);
        Click(box.noButton);
        Run(1f);
        Assert.False(box.panel.activeSelf);
        Assert.True(pool);

        Click(Child(hud.ResultPanel, "QuitButton"));
        Click(box.yesButton);
        Assert.IsType<MSMenuGameMode>(Scenes.WaitForGameMode());
        Assert.False(pool);
        Assert.Equal("MenuGameMode", Context.GameModeMgr.GetCurrentGameModeName());
    }

    [Fact]
    public void Restart_from_the_hud_reloads_the_current_mode_and_leaves_the_old_one()
    {
        var foot = Boot<FootGameMode>("FootGameMode");
        RunUntil<FootIntroState>(foot);
        Click(Child(Find<HUDManager>().PausePanel, "RestartButton"));

        var again = (FootGameMode)Scenes.WaitForGameMode();
        Assert.NotSame(foot, again);
        Assert.Null(foot.GetCurrentState());
        Assert.IsType<FootIntroState>(RunUntil<FootIntroState>(again));
    }

    [Fact]
    public void A_mode_enters_its_intro_and_follows_the_transitions_its_states_answer()
    {
        var foot = Boot<FootGameMode>("FootGameMode");
        Assert.IsType<FootIntroState>(RunUntil<FootIntroState>(foot, 1f));
        Assert.IsType<FootPlayState>(RunUntil<FootPlayState>(foot));
        Assert.IsType<FootOutroState>(RunUntil<FootOutroState>(foot, 31f));
        Assert.IsType<FootResultState>(RunUntil<FootResultState>(foot, 2f));
        Run(3f);
        Assert.IsType<FootResultState>(foot.GetCurrentState());
    }
}
