/*
 * Boots the swimming mode and checks what the HUD does around play: the back key and an app pause
 * open the pause panel, the panel stack steps back, life icons follow the lives, out-of-bound
 * events open calibration, and a button freezes its panel. Platform, keys, app pause and tracker
 * events are driven through the test engine's static members.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scenes;

public class HudTests : GameTest
{
    [Fact]
    public void The_back_key_on_android_pauses_and_resumes_only_during_play()
    {
        var pool = Boot<PoolGameMode>("PoolGameMode");
        var hud = Find<HUDManager>();
        var pause = hud.PausePanel.GetComponent<PausePanel>();
        Application.platform = RuntimePlatform.Android;

        RunUntil<RaceIntroState>(pool);
        // In the intro state the escape press must leave the pause panel hidden.
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Frame(Dt);
        Assert.False(hud.PausePanel.activeSelf);

        RunUntil<PoolPlayState>(pool);
        int mask = pause.HUDCamera.cullingMask;
        // In play the press pauses: time scale 0, the UI layer's bit flipped by XOR in the HUD
        // camera's mask, and each listed camera turned off. The second press must restore all of
        // it, the mask to its exact earlier value.
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Frame(Dt);
        Assert.True(hud.PausePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(mask ^ (1 << LayerMask.NameToLayer("UI")), pause.HUDCamera.cullingMask);
        Assert.All(pause.camerasToDeactive, c => Assert.False(c.gameObject.activeSelf));

        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Frame(Dt);
        Assert.False(hud.PausePanel.activeSelf);
        Assert.True(hud.HUDPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(mask, pause.HUDCamera.cullingMask);
    }

    [Fact]
    public void Pausing_the_app_pauses_the_game_and_the_sound_and_going_out_of_bounds_asks_for_calibration()
    {
        var pool = Boot<PoolGameMode>("PoolGameMode");
        var hud = Find<HUDManager>();
        RunUntil<PoolPlayState>(pool);

        // Pausing the app pauses the audio listener and opens the pause panel; on resume only the
        // audio is checked.
        PlayerLoop.Pause(true);
        Assert.True(AudioListener.pause);
        Assert.True(hud.PausePanel.activeSelf);
        PlayerLoop.Pause(false);
        Assert.False(AudioListener.pause);

        // A Left out-of-bound event alone leaves the calibration panel shut; it opens on the Idle
        // event that follows.
        MotionTracker.Raise(MotionTracker.EOutOfBoundType.Left);
        Assert.False(hud.CalibrationPanel.activeSelf);
        MotionTracker.Raise(MotionTracker.EOutOfBoundType.Idle);
        Assert.True(hud.CalibrationPanel.activeSelf);
    }

    [Fact]
    public void The_panel_stack_goes_back_to_the_previous_panel_and_skips_ephemeral_ones()
    {
        Boot<PoolGameMode>("PoolGameMode");
        var hud = Find<HUDManager>();

        hud.ShowPanel(hud.IntroPanel);
        hud.ShowPanel(hud.HUDPanel);
        // Showing an ephemeral panel hides the one under it. The back step returns to HUDPanel
        // here, and in the second case to IntroPanel, past the verification panel.
        hud.ShowPanel(hud.buyProcessPanel);
        Assert.True(hud.buyProcessPanel.activeSelf);
        Assert.False(hud.HUDPanel.activeSelf);
        hud.ExecuteOnBackFromEphemerical();
        Assert.True(hud.HUDPanel.activeSelf);

        hud.ShowPanel(hud.IntroPanel);
        hud.ShowPanel(hud.verificationPanel);
        hud.ExecuteOnBackFromEphemerical();
        Assert.True(hud.IntroPanel.activeSelf);
    }

    [Fact]
    public void Life_icons_come_back_with_the_lives()
    {
        Boot<PoolGameMode>("PoolGameMode");
        var hud = Find<HUDManager>();
        var icons = new List<UISprite>();
        PlayerLoop.Build(() => { for (int i = 0; i < 3; i++) icons.Add(Scenes.Add<UISprite>(hud.HUDPanel, "Life" + i)); });
        hud.Hps = icons.ToArray();
        foreach (UISprite icon in icons) icon.enabled = false;

        // Two lives enable the first two icons, leave the third off and give the second one a
        // scale tween.
        hud.SendMessage("OnLifeChange", 2);
        Assert.True(icons[0].enabled && icons[1].enabled);
        Assert.False(icons[2].enabled);
        Assert.NotNull(icons[1].GetComponent<TweenScale>());
    }

    [Fact]
    public void An_exclusive_button_freezes_its_panel_until_the_panel_is_enabled_again()
    {
        Receiver receiver = null;
        MenuButton exclusive = null, other = null;
        InputFreezer panel = null;
        PlayerLoop.Build(() =>
        {
            receiver = Scenes.Node("Root").AddComponent<Receiver>();
            panel = Scenes.Add<InputFreezer>(receiver.gameObject, "Panel");
            exclusive = Scenes.Add<MenuButton>(panel.gameObject, "Exclusive");
            exclusive.isExclusive = true;
            exclusive.VariableToSend = "Next";
            other = Scenes.Add<MenuButton>(panel.gameObject, "Other");
            other.VariableToSend = "Other";
        });

        // The exclusive click sends both its page and its sound. The later click on the other
        // button sends nothing while the panel is frozen.
        Click(exclusive.gameObject);
        Click(other.gameObject);
        Assert.Equal(new[] { "GoToNextPage Next", "PlaySound SFX_Go" }, receiver.Messages);

        // Turning the panel off and on again unfreezes it, so the other button's page goes
        // through.
        panel.gameObject.SetActive(false);
        panel.gameObject.SetActive(true);
        Click(other.gameObject);
        Assert.Contains("GoToNextPage Other", receiver.Messages);
    }
}
