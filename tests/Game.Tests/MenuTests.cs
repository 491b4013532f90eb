/*
 * Boots the menu and drives its carousels with click, drag and press messages. It checks the page
 * titles, the games and language panels, the labels and sprites on the carousel buttons, and what
 * the language choice saves. Buttons[2] is the slot these tests read as the centre, and each step
 * gets half a second or more of frames to finish its tween before the next click.
 */
using Common;
using UnityEngine;
using Xunit;
using static Scenes;

public class MenuTests : GameTest
{
    private static string Title() { return Find<MenuTitleLabel>().GetComponent<UILabel>().text; }

    /// <summary>
    /// Slot 2 is read as the centred game.
    /// </summary>
    private static MSMenuGameSelectionButton Centre(GameModeSelectionPanel games) { return (MSMenuGameSelectionButton)games.Buttons[2]; }

    [Fact]
    public void Menu_buttons_lead_to_their_page_with_its_title_and_the_back_collider_returns()
    {
        Boot<MSMenuGameMode>("MenuGameMode");
        var games = Find<GameModeSelectionPanel>();
        Assert.Equal("Choose your sport", Title());

        Click(games.Buttons[2].gameObject);
        Assert.False(games.gameObject.activeSelf);
        Assert.Equal("Choose your athlete", Title());
        // The click sound is checked in the captured console output, where a played sound appears
        // as "[sound] " followed by the clip name.
        Assert.Contains("[sound] SFX_Go", Output);

        Click(Find<MenuBackCollider>().gameObject);
        Assert.True(games.gameObject.activeSelf);
        Assert.Equal("Choose your sport", Title());
    }

    [Fact]
    public void Menu_clicks_are_refused_while_a_level_loads_and_inactive_buttons_are_off()
    {
        Boot<MSMenuGameMode>("MenuGameMode");
        var games = Find<GameModeSelectionPanel>();
        // Queuing a mode starts a load on the next frame, and a centre click sent during it must
        // leave the games panel open.
        Context.GameModeMgr.QueueGameMode("MenuGameMode");
        PlayerLoop.Frame(Dt);
        Assert.True(LoadingMgr.IsLoadingInProgress);
        games.Buttons[2].SendMessage("OnClick");
        Assert.True(games.gameObject.activeSelf);

        MenuButton button = null;
        PlayerLoop.Build(() =>
        {
            button = Scenes.Node("Button").AddComponent<MenuButton>();
            button.gameObject.AddComponent<UIButton>();
            button.gameObject.AddComponent<Collider>();
            // Marking the button inactive must disable both its UIButton and its collider.
            button.Inactive = true;
        });
        Assert.False(button.GetComponent<UIButton>().isEnabled);
        Assert.False(button.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void The_carousel_shows_each_mode_but_the_default_with_its_logo_and_result_or_locked()
    {
        // A stored time of "41.25" is expected to show as 41" 25, with the bronze medal on the
        // swimming button.
        Progress.BuyDataMap["PoolGameMode"].lBuyData = new GameModeRecord("41.25", 3);
        Boot<MSMenuGameMode>("MenuGameMode");
        var games = Find<GameModeSelectionPanel>();
        // Booting the menu asks for the motion permission once; the language test below still
        // expects 1 after the menu reloads.
        Assert.Equal(1, MotionSkeleton.permissionRequests);
        Assert.True(games.BuyButton.activeSelf);

        MSMenuGameSelectionButton pool = Centre(games);
        Assert.Equal("Swimming", pool.titleLabel.text);
        Assert.Equal("Menu_PoolGameMode_Logo", pool.logoSprite.spriteName);
        Assert.Equal("41\" 25", pool.highscoreLabel.text);
        Assert.Equal("MotionSport_hud_trophee_bronze", pool.highscoreMedal.spriteName);
        var foot = (MSMenuGameSelectionButton)games.Buttons[3];
        // Without the full game the football button shows Locked and a lock logo, and no button
        // carries the menu mode's own logo.
        Assert.Equal("Locked", foot.highscoreLabel.text);
        Assert.Equal("Menu_LockLogoFootGameMode", foot.logoSprite.spriteName);
        foreach (CarouselButton b in games.Buttons)
            Assert.NotEqual("Menu_MenuGameMode_Logo", ((MSMenuGameSelectionButton)b).logoSprite.spriteName);

        // After buying and one frame, the buy button hides and football shows its own logo with no
        // record.
        BuyFullGame();
        PlayerLoop.Frame(Dt);
        Assert.False(games.BuyButton.activeSelf);
        Assert.Equal("No record yet", foot.highscoreLabel.text);
        Assert.Equal("Menu_FootGameMode_Logo", foot.logoSprite.spriteName);
    }

    [Fact]
    public void Choosing_a_language_applies_and_saves_it_and_returns_to_the_default_mode()
    {
        Context.GlobalDataMgr.GetLanguageStore().SetData("English");
        Boot<MSMenuGameMode>("MenuGameMode");
        var games = Find<GameModeSelectionPanel>();
        var menu = Find<MenuRoot>();

        Click(Child(games.gameObject, "LanguageButton"));
        // Opening the language page clears the stored language and hides the exit button; English
        // sits in slot 2 and French in slot 3.
        Assert.Equal("", Context.GlobalDataMgr.GetLanguageStore().GetData());
        var languages = Find<LanguageSelectionPanel>();
        Assert.False(menu.ExitButtonObject.activeSelf);
        Assert.Equal("Flag_English", languages.Buttons[2].GetComponentInChildren<UISprite>().spriteName);
        Assert.Equal("Flag_French", languages.Buttons[3].GetComponentInChildren<UISprite>().spriteName);

        // Clicking French brings it to the centre and the title follows it. Clicking the centre
        // then applies French, shows the exit button again and saves the choice, as a freshly
        // loaded GlobalDataMgr reads back.
        Click(languages.Buttons[3].gameObject);
        Run(0.5f);
        Assert.Equal("Langue", Title());
        Click(languages.Buttons[2].gameObject);
        Assert.Equal("French", Localization.instance.currentLanguage);
        Assert.True(menu.ExitButtonObject.activeSelf);
        var saved = new GlobalDataMgr();
        saved.Load();
        Assert.Equal("French", saved.GetLanguageStore().GetData());

        // Choosing the language reloads the menu, now titled in French.
        Assert.IsType<MSMenuGameMode>(Scenes.WaitForGameMode());
        Assert.Equal("Choisis ton sport", Title());
        Assert.Equal(1, MotionSkeleton.permissionRequests);
    }

    [Fact]
    public void A_looping_carousel_wraps_and_tweens_each_step()
    {
        Boot<MSMenuGameMode>("MenuGameMode");
        var games = Find<GameModeSelectionPanel>();
        TweenScale tween = games.Buttons[1].GetComponents<TweenScale>()[1];
        Assert.Equal("Hurdles", ((MSMenuGameSelectionButton)games.Buttons[0]).titleLabel.text);

        // Clicking Buttons[0] moves the centre to Ski. One frame in, the second scale tween on
        // Buttons[1] is between 0.05 and 0.2, and it is finished half a second later.
        Click(games.Buttons[0].gameObject);
        Assert.Equal("Ski", Centre(games).titleLabel.text);
        Assert.InRange(tween.tweenFactor, 0.05f, 0.2f);
        Run(0.5f);
        Assert.Equal(1f, tween.tweenFactor);
        // Three steps the other way, each left to settle, must land on Hurdles.
        Click(games.Buttons[3].gameObject);
        Run(0.5f);
        Click(games.Buttons[3].gameObject);
        Run(0.5f);
        Click(games.Buttons[3].gameObject);
        Run(0.5f);
        Assert.Equal("Hurdles", Centre(games).titleLabel.text);
    }

    [Fact]
    public void A_clamped_carousel_hides_the_buttons_past_its_ends_and_stops_there()
    {
        Boot<MSMenuGameMode>("MenuGameMode");
        var games = Find<GameModeSelectionPanel>();
        var languages = Child(Find<MenuRoot>().gameObject, "MenuLanguage").GetComponent<LanguageSelectionPanel>();
        // Looping is turned off before the language page opens. Slots 1 and 4, beyond English at 2
        // and French at 3, are scaled to near zero.
        languages.loopingCarousel = false;
        Click(Child(games.gameObject, "LanguageButton"));

        Assert.True(languages.Buttons[1].transform.GetChild(0).localScale.x < 0.01f);
        Assert.True(languages.Buttons[4].transform.GetChild(0).localScale.x < 0.01f);
        Assert.Equal(1f, languages.Buttons[3].transform.GetChild(0).localScale.x);

        // Clicking before the start leaves English centred, and two clicks forward stop on French
        // at the end.
        Click(languages.Buttons[1].gameObject);
        Run(0.5f);
        Assert.Equal("Flag_English", languages.Buttons[2].GetComponentInChildren<UISprite>().spriteName);
        Click(languages.Buttons[3].gameObject);
        Run(0.5f);
        Click(languages.Buttons[3].gameObject);
        Run(0.5f);
        Assert.Equal("Flag_French", languages.Buttons[2].GetComponentInChildren<UISprite>().spriteName);
    }

    [Fact]
    public void A_drag_from_a_button_slides_with_inertia_and_snaps_to_an_element_or_back()
    {
        Boot<MSMenuGameMode>("MenuGameMode");
        var games = Find<GameModeSelectionPanel>();
        GameObject input = Child(games.gameObject, "InputPanel");

        // A 20-pixel drag on the input panel snaps back to Swimming. Twelve drags of 25 on the
        // centre button, 300 in all, snap one step on to Football.
        input.SendMessage("OnDrag", new Vector2(-20f, 0f));
        PlayerLoop.Frame(Dt);
        input.SendMessage("OnPress", false);
        Run(2f);
        Assert.Equal("Swimming", Centre(games).titleLabel.text);

        for (int i = 0; i < 12; i++)
        {
            games.Buttons[2].SendMessage("OnDrag", new Vector2(-25f, 0f));
            PlayerLoop.Frame(Dt);
        }
        games.Buttons[2].SendMessage("OnPress", false);
        Run(2f);
        Assert.Equal("Football", Centre(games).titleLabel.text);
    }
}
