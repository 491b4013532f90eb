/*
 * Drives the football mode through its states, scoring by message or by direct calls on the play
 * state, and checks the score, combo and popup labels, the result panel and the saved best score.
 * The constructor buys the full game so that booting starts this mode rather than the menu.
 */
using Common;
using UnityEngine;
using Xunit;

public class FootTests : GameTest
{
    public FootTests() { BuyFullGame(); }

    /// <summary>
    /// Waits for the play state, then runs half a second more so the state has been updating before
    /// the test scores. If another state is current when the limit runs out, the cast in RunUntil
    /// throws.
    /// </summary>
    private static FootPlayState Play(FootGameMode foot)
    {
        var play = RunUntil<FootPlayState>(foot);
        Run(0.5f);
        return play;
    }

    [Fact]
    public void A_game_counts_its_goals_and_ends_on_the_result_with_the_best_score_then_replays_and_quits()
    {
        var foot = Boot<FootGameMode>("FootGameMode");
        var hud = Scenes.Find<HUDManager>();
        GameObject ball = Scenes.Node("Ball");
        Assert.IsType<FootIntroState>(RunUntil<FootIntroState>(foot, 1f));
        Play(foot);
        // Three goals at 10 points times a combo that grows by one each goal give 10 + 20 + 30 =
        // 60.
        for (int i = 0; i < 3; i++) foot.SendMessage("OnBallScored", ball);
        Assert.Equal("60", foot.uiManager.scoreLabel.text);
        Assert.Equal(3, foot.uiManager.floatingTextParent.transform.childCount);
        // The outro must come within 31 seconds of play, and the result within 2 seconds after
        // that.
        Assert.IsType<FootOutroState>(RunUntil<FootOutroState>(foot, 31f));
        Assert.IsType<FootResultState>(RunUntil<FootResultState>(foot, 2f));
        Run(3f);

        Assert.IsType<FootResultState>(foot.GetCurrentState());
        Assert.True(hud.ResultPanel.activeSelf);
        Assert.Equal("60", foot.uiManager.resultLabel.text);
        Assert.Equal("60", foot.uiManager.bestResultLabel.text);
        // A first score of 60 is expected to rank fourth and count as a new best, and the popups
        // are cleared by then.
        Assert.Equal("#4", foot.uiManager.resultRankingLabel.text);
        Assert.Equal("MotionSport_hud_trophee_chocolat", foot.uiManager.medalSprite.spriteName);
        Assert.True(foot.uiManager.newHighScoreSprite.activeSelf);
        Assert.Equal(0, foot.uiManager.floatingTextParent.transform.childCount);

        foot.SendMessage("OnPlayAgainButtonPressed");
        Play(foot);
        foot.SendMessage("OnBallScored", ball);
        RunUntil<FootResultState>(foot);
        // One goal of 10 after the replay leaves the best at 60 and the new-best flag off.
        Assert.Equal("10", foot.uiManager.resultLabel.text);
        Assert.Equal("60", foot.uiManager.bestResultLabel.text);
        Assert.False(foot.uiManager.newHighScoreSprite.activeSelf);
        Assert.Equal(60, Progress.BuyDataMap["FootGameMode"].lBuyData.ScoreDatas["MSMenuGameMode"]);

        Click(Scenes.Child(hud.ResultPanel, "QuitButton"));
        Click(Scenes.Find<BKMessageBox>().yesButton);
        Assert.IsType<MSMenuGameMode>(Scenes.WaitForGameMode());
    }

    [Fact]
    public void The_combo_grows_to_its_cap_and_a_ball_in_the_goal_resets_it()
    {
        var foot = Boot<FootGameMode>("FootGameMode");
        GameObject ball = Scenes.Node("Ball");
        ball.tag = "Ball";
        var play = Play(foot);
        // With the combo capped at 5, seven scores give 10+20+30+40+50+50+50 = 250, and the last
        // popup reads +50.
        for (int i = 0; i < 7; i++) play.OnBallScored(ball);

        Assert.Equal("x5", foot.uiManager.comboLabel.text);
        Assert.Equal("250", foot.uiManager.scoreLabel.text);
        UILabel[] popups = foot.uiManager.floatingTextParent.GetComponentsInChildren<UILabel>();
        Assert.Equal("+50", popups[6].text);
        Assert.Equal(popups[6].GetComponent<MSFloatingTextMovement>().positiveColor, popups[6].color);

        play.OnGoal(ball);
        Assert.Equal("x1", foot.uiManager.comboLabel.text);
    }

    [Fact]
    public void A_junk_hit_costs_its_penalty_without_going_below_zero_and_shakes_the_camera()
    {
        var foot = Boot<FootGameMode>("FootGameMode");
        GameObject ball = Scenes.Node("Ball");
        var play = Play(foot);
        Vector3 rest = play.cameraToActivate.transform.localPosition;
        play.OnBallScored(ball);
        play.OnBallScored(ball);
        // Two scores make 30, and the 50 penalty would leave -20. So the score stops at 0, the
        // combo drops to x1 and the third popup shows -50.
        play.OnJunkHit(ball);

        Assert.Equal("0", foot.uiManager.scoreLabel.text);
        Assert.Equal("x1", foot.uiManager.comboLabel.text);
        UILabel[] popups = foot.uiManager.floatingTextParent.GetComponentsInChildren<UILabel>();
        Assert.Equal("-50", popups[2].text);
        // One frame after the hit the camera is off its rest position, and 0.2 seconds later it
        // must be back exactly.
        PlayerLoop.Frame(Dt);
        Assert.NotEqual(rest, play.cameraToActivate.transform.localPosition);
        Run(0.2f);
        Assert.Equal(rest, play.cameraToActivate.transform.localPosition);
    }

    [Fact]
    public void The_timer_shows_whole_seconds_and_truncated_hundredths()
    {
        var foot = Boot<FootGameMode>("FootGameMode");
        // 12.345 shows 12:34, so the hundredths are cut, not rounded.
        foot.uiManager.UpdateTimer(12.345);
        Assert.Equal("12:34", foot.uiManager.timerLabel.text);
        foot.uiManager.UpdateTimer(0.0);
        Assert.Equal("0:00", foot.uiManager.timerLabel.text);
    }
}
