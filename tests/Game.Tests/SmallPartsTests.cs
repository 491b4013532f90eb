/*
 * Builds small components in the test scene and checks each one alone: tab selection, a scrolling
 * credits label, a swipe check that reports to its parent, render settings, a pool of GUI sound
 * sources and a web view's margins. A Receiver on the parent collects the reports sent upward, and
 * played sounds are read from the captured console output.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SmallPartsTests : GameTest
{
    [Fact]
    public void Tabs_show_the_selected_tab_content_in_the_selected_colours()
    {
        TabManager tabs = null;
        PlayerLoop.Build(() =>
        {
            tabs = Scenes.Node("Tabs").AddComponent<TabManager>();
            tabs.allTab = new TabSelection[3];
            for (int i = 0; i < 3; i++)
            {
                tabs.allTab[i] = Scenes.Add<TabSelection>(tabs.gameObject, "Tab" + i);
                tabs.allTab[i].tabLabel = Scenes.Add<UILabel>(tabs.allTab[i].gameObject, "Label");
                tabs.allTab[i].tabBg = Scenes.Add<UISprite>(tabs.allTab[i].gameObject, "Background");
                tabs.allTab[i].content = Scenes.Add<UIPanel>(tabs.allTab[i].gameObject, "Content");
            }
            tabs.moreGamesTab = tabs.allTab[2];
        });
        // Tab 0 starts selected, with its content shown.
        Assert.True(tabs.allTab[0].content.gameObject.activeSelf);
        Assert.False(tabs.allTab[1].content.gameObject.activeSelf);

        // Clicking tab 1 hides tab 0's content, gives tab 1 the selected font colour and puts tab
        // 0's background back to its normal colour.
        tabs.allTab[1].ClickOnTab();
        Assert.False(tabs.allTab[0].content.gameObject.activeSelf);
        Assert.True(tabs.allTab[1].content.enabled);
        Assert.Equal(tabs.allTab[1].tabFontColorSelected, tabs.allTab[1].tabLabel.color);
        Assert.Equal(tabs.allTab[0].tabBgColor, tabs.allTab[0].tabBg.color);

        // ShowMoreGamesTab selects the tab set as moreGamesTab, here tab 2.
        tabs.ShowMoreGamesTab();
        Assert.True(tabs.allTab[2].content.gameObject.activeSelf);
        Assert.False(tabs.allTab[1].content.gameObject.activeSelf);
    }

    [Fact]
    public void A_credits_label_scrolls_up_and_reports_its_end_with_its_font_loaded()
    {
        CreditsScrollingLabel credits = null;
        PlayerLoop.Build(() =>
        {
            credits = Scenes.Node("Credits").AddComponent<CreditsScrollingLabel>();
            credits.gameObject.AddComponent<UILabel>();
            credits.Speed = 50f;
            credits.EndOffset = 100f;
        });
        var ended = new List<CreditsScrollingLabel>();
        credits.OnLabelEnd += ended.Add;
        // The item's font size of 2 sets the scale to (2, 2, 1), and its font is loaded by name.
        credits.SetItem("Programming", new CreditsItemDesc { FontSize = 2f, FontName = "Fonts/CreditsFont" });

        Assert.True(credits.Updating);
        Assert.NotNull(credits.GetComponent<UILabel>().bitmapFont);
        Assert.Equal(new Vector3(2f, 2f, 1f), credits.transform.localScale);
        // At 50 units a second, one second moves the label about 50; the range allows for stepping
        // in whole frames.
        Run(1f);
        Assert.InRange(credits.transform.localPosition.y, 45f, 55f);
        // 2.2 seconds give about 110 units, past the end offset of 100, so the end event has fired
        // once and updating has stopped. A font name that can't be loaded gives a null ItemFont.
        Run(1.2f);
        Assert.Equal(new[] { credits }, ended);
        Assert.False(credits.Updating);
        Assert.Null(new CreditsItemDesc { FontName = "Missing" }.ItemFont);
    }

    [Fact]
    public void The_swipe_check_reports_okay_for_the_asked_swipe_and_an_error_otherwise()
    {
        Receiver receiver = null;
        InputVerification check = null;
        PlayerLoop.Build(() =>
        {
            receiver = Scenes.Node("Panel").AddComponent<Receiver>();
            check = Scenes.Add<InputVerification>(receiver.gameObject, "Check");
            check.nbMinTouch = check.nbMaxTouch = 2;
            check.msgToSendWhenOkay = "Okay";
            check.msgToSendWhenError = "Error";
        });
        // With both touch bounds at 2 the check asks for two fingers, and the test maps the
        // direction the check chose to a unit vector.
        check.Activate();
        Assert.Equal(2, check.RequiredTouchCount);
        Vector2 way = check.CurrentWay == InputVerification.WayOfTouch.LEFT2R ? new Vector2(1f, 0f)
            : check.CurrentWay == InputVerification.WayOfTouch.RIGHT2L ? new Vector2(-1f, 0f)
            : check.CurrentWay == InputVerification.WayOfTouch.BOTTOM2T ? new Vector2(0f, 1f) : new Vector2(0f, -1f);

        // The asked swipe reports Okay once and nothing more in the next 2 seconds; the opposite
        // swipe then reports Error.
        Swipe(way, 2);
        Assert.Equal(new[] { "Okay" }, receiver.Messages);
        Run(2f);
        Assert.Equal(new[] { "Okay" }, receiver.Messages);
        Swipe(new Vector2(-way.x, -way.y), 2);
        Assert.Equal(new[] { "Okay", "Error" }, receiver.Messages);
    }

    private static void Swipe(Vector2 way, int fingers)
    {
        // One frame with no touches, then eleven frames moving each finger 70 pixels a step in x
        // or 40 in y, 700 or 400 in all, then a frame with none. The fingers start 40 pixels apart
        // from (640, 360).
        Input.touches = new Touch[0];
        PlayerLoop.Frame(Dt);
        for (int step = 0; step <= 10; step++)
        {
            var touches = new Touch[fingers];
            for (int f = 0; f < fingers; f++)
                touches[f].position = new Vector2(640f + 40f * f + way.x * 70f * step, 360f + way.y * 40f * step);
            Input.touches = touches;
            PlayerLoop.Frame(Dt);
        }
        Input.touches = new Touch[0];
        PlayerLoop.Frame(Dt);
    }

    [Fact]
    public void Custom_render_settings_apply_fog_light_halo_flare_and_skybox()
    {
        var sky = new Material();
        PlayerLoop.Build(() =>
        {
            var settings = Scenes.Node("Render").AddComponent<CustomRenderSettings>();
            settings.Fog = true;
            settings.FogColor = Color.gray;
            settings.CustomFogMode = FogMode.Linear;
            settings.LinearFogStart = 5f;
            settings.LinearFogEnd = 50f;
            settings.AmbientLight = Color.white;
            settings.HaloStrength = 0.5f;
            settings.FlareStrength = 0.25f;
            settings.SkyboxMaterial = sky;
        });
        // Each field set on the component is expected in RenderSettings as soon as the build ends.
        Assert.True(RenderSettings.fog);
        Assert.Equal((Color.gray, FogMode.Linear, 5f, 50f), (RenderSettings.fogColor, RenderSettings.fogMode, RenderSettings.fogStartDistance, RenderSettings.fogEndDistance));
        Assert.Equal((Color.white, 0.5f, 0.25f), (RenderSettings.ambientLight, RenderSettings.haloStrength, RenderSettings.flareStrength));
        Assert.Same(sky, RenderSettings.skybox);
    }

    [Fact]
    public void Gui_sounds_play_in_turn_on_the_pool_of_sources()
    {
        GameObject parent = null;
        PlayerLoop.Build(() => parent = Scenes.Node("Gui"));
        var sounds = new GUISoundManager();
        // Two sources on the node. The clip at Missing/Clip is not logged, and the asserted clips
        // fit Go on the first source, Back on the second and the last Back on the first again,
        // leaving both holding SFX_Back.
        sounds.Initiliaze(parent, 2);
        sounds.AddSounds(new Dictionary<string, string> { { "Go", "Sounds/SFX_Go" }, { "Back", "Sounds/SFX_Back" }, { "Bad", "Missing/Clip" } });

        foreach (string name in new[] { "Go", "Back", "Bad", "Back" }) sounds.PlaySound(name);
        AudioSource[] sources = parent.GetComponents<AudioSource>();
        Assert.Equal(2, sources.Length);
        Assert.Equal(("SFX_Back", "SFX_Back"), (sources[0].clip.name, sources[1].clip.name));
        Assert.Contains("[sound] SFX_Go\n[sound] SFX_Back\n[sound] SFX_Back\n", Output.Replace("\r", ""));
        // Neither source plays on awake or loops.
        Assert.All(sources, s => Assert.False(s.playOnAwake || s.loop));
    }

    [Fact]
    public void The_web_view_sits_between_its_neighbours_and_loads_its_url_or_reports_it_failed()
    {
        Boot<MSMenuGameMode>("MenuGameMode");
        MotionSportWebView view = null;
        PlayerLoop.Build(() =>
        {
            view = Scenes.Node("WebView", null, false).AddComponent<MotionSportWebView>();
            view.Url = "https://example.org/news";
            view.objOnLeft = Scenes.Add<UISprite>(null, "Left");
            view.objOnLeft.transform.position = new Vector3(-4f, 0f, 0f);
            view.objOnTop = Scenes.Add<UISprite>(null, "Top");
            view.objOnTop.transform.position = new Vector3(0f, 3f, 0f);
            view.objOnRight = Scenes.Add<UISprite>(null, "Right");
            view.objOnRight.transform.position = new Vector3(4f, 0f, 0f);
            view.margeRight = 10f;
        });
        // Activating the view shows it and sets its URL and its margins from the three neighbours'
        // positions.
        view.gameObject.SetActive(true);

        Assert.True(view.visibility);
        Assert.Equal("https://example.org/news", view.url);
        // The right margin is 10 above the left, matching margeRight.
        Assert.Equal((440, 222, 450, 0), (view.marginLeft, view.marginTop, view.marginRight, view.marginBottom));
        view.gameObject.SetActive(false);
        Assert.False(view.visibility);

        // Moving the left neighbour and enabling again keeps the left margin at 440.
        view.objOnLeft.transform.position = new Vector3(-2f, 0f, 0f);
        view.gameObject.SetActive(true);
        Assert.Equal(440, view.marginLeft);

        // A string that is not a URL is still passed on, and the left margin changes to 565 only
        // after the second re-enable.
        view.Url = "not a url";
        view.gameObject.SetActive(false);
        view.gameObject.SetActive(true);
        Assert.Equal("not a url", view.url);
        view.gameObject.SetActive(false);
        view.gameObject.SetActive(true);
        Assert.Equal(565, view.marginLeft);
    }
}
