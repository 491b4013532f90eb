/*
 * Runs swimming races and the parts under them: the countdown, ranking, finish and podium, the
 * activity gesture and its warning, the best-time record, the AI's boost cycle and the pool's lane
 * layout. Unlike the football tests, these do not buy the full game.
 */
using System.Collections.Generic;
using System.Globalization;
using Common;
using UnityEngine;
using Xunit;
using static Scenes;

public class PoolTests : GameTest
{
    [Fact]
    public void A_race_runs_from_the_countdown_to_the_podium_and_keeps_the_best_time()
    {
        var pool = Boot<PoolGameMode>("PoolGameMode");
        var ui = pool.GetComponent<PoolUIManager>();
        // Full activity for the whole race, which the player is expected to win.
        MotionSkeleton.activity = 1f;

        RunUntil<PoolPlayState>(pool);
        // The countdown voices and the go sound must appear in this order in the captured output;
        // carriage returns are removed so the line ends match.
        Assert.Contains("[sound] VO_Three\n[sound] VO_Two\n[sound] VO_One\n[sound] SFX_Go\n[sound] VO_Go", Output.Replace("\r", ""));
        RunUntil<RaceResultState>(pool);
        Run(5f);

        GameModeRecord best = Progress.BuyDataMap["PoolGameMode"].lBuyData;
        Assert.Equal("#1", ui.resultRankingLabel.text);
        // The result time is the saved best passed through StringifyTime, and the same text shows
        // as the best.
        Assert.Equal(GameModeRecord.StringifyTime(float.Parse(best.time)), ui.resultTimerLabel.text);
        Assert.Equal(ui.resultTimerLabel.text, ui.bestTimerLabel.text);
        Assert.True(ui.newHighScoreSprite.activeSelf);
        Assert.Equal("MotionSport_hud_trophee_or", ui.medalSprite.spriteName);
        Assert.True(pool.podium.activeSelf);
        // The winner stands 0.7 units along the podium's up axis.
        Assert.Equal(pool.podium.transform.position + pool.podium.transform.up * 0.7f, pool.racerOne.transform.position);
        Assert.Contains("[sound] VO_First", Output);
        Assert.Contains("[sound] AMB_Crowd", Output);
        Assert.False(Progress.IsUnlock("PoolGameMode"));
    }

    [Fact]
    public void The_player_ranks_behind_the_swimmers_ahead_and_never_before_those_already_finished()
    {
        var pool = Boot<PoolGameMode>("PoolGameMode");
        var play = RunUntil<PoolPlayState>(pool);
        Run(0.5f);
        // With the first racer at z 5 and two others further on at 6 and 7, the expected place is
        // third.
        float[] depths = { 5f, 6f, 7f, 1f };
        for (int i = 0; i < 4; i++)
            pool.Racers[i].transform.position = new Vector3(0f, 0f, depths[i]);
        play.UpdatePlayerPlace();
        Run(0.1f);
        Assert.Equal("MotionSport_chiffre3", pool.GetComponent<PoolUIManager>().rankingSprite.spriteName);

        // Once the other three have crossed the line, moving racerOne to z 20, ahead of them all,
        // still leaves it fourth.
        pool.racerFour.OnFinishLineTrigger();
        pool.racerThree.OnFinishLineTrigger();
        pool.racerTwo.OnFinishLineTrigger();
        pool.racerOne.transform.position = new Vector3(0f, 0f, 20f);
        Run(0.1f);
        Assert.Equal("MotionSport_chiffre4", pool.GetComponent<PoolUIManager>().rankingSprite.spriteName);
    }

    [Fact]
    public void The_cheat_gesture_ignores_the_body_for_a_while_and_shows_the_warning()
    {
        var pool = Boot<PoolGameMode>("PoolGameMode");
        var ui = pool.GetComponent<PoolUIManager>();
        // Low activity. Signal below completes the motion sequence, which shows the warning at
        // once.
        MotionSkeleton.activity = 0.05f;
        RunUntil<PoolPlayState>(pool);
        Run(3f);
        float before = pool.racerOne.Speed;
        var sequence = pool.racerOne.GetComponent<MotionSequence>();

        sequence.Signal();
        Assert.True(ui.activityWarningGO.activeSelf);
        // 0.9 seconds later the racer has lost more than 0.5 of speed and the sequence is still
        // done. It resets within another 0.2 seconds, and the warning is gone 2 seconds after
        // that.
        Run(0.9f);
        Assert.True(pool.racerOne.Speed < before - 0.5f);
        Assert.True(sequence.isDone);
        Run(0.2f);
        Assert.False(sequence.isDone);
        Run(2f);
        Assert.False(ui.activityWarningGO.activeSelf);
    }

    [Fact]
    public void A_new_time_is_kept_only_when_it_beats_the_best()
    {
        var pool = Boot<PoolGameMode>("PoolGameMode");
        GameModeBuyData data = Progress.BuyDataMap["PoolGameMode"];

        pool.RecordFinishTime(20.5f);
        Assert.Equal("20.5", data.lBuyData.time);
        // In the German culture decimals are written with a comma, yet 15.5 is still stored as
        // "15.5", and the slower 25.5 is not kept.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        pool.RecordFinishTime(25.5f);
        Assert.Equal("20.5", data.lBuyData.time);
        pool.RecordFinishTime(15.5f);
        Assert.Equal("15.5", data.lBuyData.time);
    }

    [Fact]
    public void An_ai_boosts_while_the_player_is_ahead_then_recovers_until_its_boosts_are_spent()
    {
        var speeds = new List<float>();
        PoolAIController ai = null;
        PlayerLoop.Build(() =>
        {
            Scenes.Node("Player").tag = "Player";
            GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(0f, 0f, 10f);
            ai = Scenes.Node("AI").AddComponent<PoolAIController>();
            ai.gameObject.AddComponent<SpeedProbe>().speeds = speeds;
            // Each min and max pair is set equal so every range has a single value; the trigger
            // range is 0 and there are at most two boosts.
            ai.minSpeed = ai.maxSpeed = 1f;
            ai.minBoostSpeed = ai.maxBoostSpeed = 3f;
            ai.minBoostDuration = ai.maxBoostDuration = 1f;
            ai.minRecoveryTime = ai.maxRecoveryTime = 1f;
            ai.minTriggerRange = ai.maxTriggerRange = 0f;
            ai.maxBoostCount = 2;
        });
        PlayerLoop.Frame(Dt);

        ai.ActivateInput();
        Run(6f);
        // Speed reports over six seconds: base 1, boost 3, back to 1 and recovering, a second
        // boost, then 1 with the boosts spent.
        Assert.Equal(new[] { 1f, 3f, 1f, 1f, 3f, 1f, 1f }, speeds);
    }

    [Fact]
    public void The_pool_lays_its_lane_parts_ten_units_apart_and_the_end_after_them()
    {
        PoolManager pool = null;
        PlayerLoop.Build(() =>
        {
            pool = Scenes.Node("Pool").AddComponent<PoolManager>();
            pool.midPrefab = GameObject.Asset("Part");
            pool.end = Scenes.Node("End");
        });

        Assert.Equal(3, pool.transform.childCount);
        for (int i = 0; i < 3; i++)
            Assert.Equal(new Vector3(0f, 0f, 10f * i), pool.transform.GetChild(i).position);
        Assert.Equal(new Vector3(0f, 0f, 30f), pool.end.transform.position);
    }

    private class SpeedProbe : MonoBehaviour
    {
        public List<float> speeds;
        /// <summary>
        /// Collects the speeds the AI reports through an UpdateSpeed message.
        /// </summary>
        private void UpdateSpeed(float speed) { speeds.Add(speed); }
    }
}
