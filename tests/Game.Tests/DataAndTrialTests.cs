/*
 * Checks saving and the trial rules. The XML writer and reader must round-trip values across
 * cultures, with compression on and off. Progress and language must survive into a fresh
 * GlobalDataMgr. Only free modes open without the purchase, and a mode must wait out its cooldown
 * after an attempt. The buy panel is tried against the default store, which does not pay, and
 * against a paying one.
 */
using System;
using System.Globalization;
using Common;
using UnityEngine;
using Xunit;
using static Scenes;

public class DataAndTrialTests : GameTest
{
    /// <summary>
    /// Each case writes under one culture and reads under another; German uses a comma as its
    /// decimal separator, so a float formatted or parsed with the current culture would not come
    /// back as 12.5.
    /// </summary>
    [Theory]
    [InlineData(false, "de-DE", "")]
    [InlineData(true, "", "de-DE")]
    public void What_the_writer_saves_the_reader_reads_back(bool compress, string writerCulture, string readerCulture)
    {
        CultureInfo.CurrentCulture = new CultureInfo(writerCulture);
        var date = new SerializableDateTime(new DateTime(2026, 12, 18, 10, 30, 5));
        var span = new SerializableTimeSpan(new TimeSpan(2, 3, 4));
        var writer = new TinyXmlWriter(null, true);
        writer.WriteOpenTag("Save");
        writer.WriteElement("Name", "Éole");
        writer.WriteElement("Flag", true);
        writer.WriteElement("Time", 12.5f);
        date.Save(writer);
        span.Save(writer);
        writer.WriteCloseTag("Save");
        writer.SaveToFile(compress);
        // Even with compress false the buffer must not hold the tag name as plain text, so the
        // save is encoded either way; the reader is built with the same true flag as the writer.
        Assert.DoesNotContain("Name", writer.Buffer);

        CultureInfo.CurrentCulture = new CultureInfo(readerCulture);
        var reader = new TinyXmlReader(writer.Buffer, true);
        string name;
        bool flag;
        float time;
        var readDate = new SerializableDateTime();
        var readSpan = new SerializableTimeSpan();
        // The reads follow the order of the writes: tag, name, flag, time, then the date and the
        // span.
        Assert.True(reader.MatchTag("Save"));
        Assert.True(reader.ReadString("Name", out name));
        Assert.True(reader.ReadBool("Flag", out flag));
        Assert.True(reader.ReadFloat("Time", out time));
        readDate.Load(reader);
        readSpan.Load(reader);
        Assert.Equal(("Éole", true, 12.5f), (name, flag, time));
        Assert.Equal(new DateTime(2026, 12, 18, 10, 30, 5), SerializableDateTime.ToDateTime(readDate));
        Assert.Equal(new TimeSpan(2, 3, 4), SerializableTimeSpan.ToTimeSpan(readSpan));
    }

    [Fact]
    public void Progress_and_language_saved_in_one_start_are_there_in_the_next()
    {
        // Saving under German culture checks that the record "31.5" still comes back as 31 seconds
        // and 50, printed as 31" 50.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Progress.BuyDataMap["PoolGameMode"].lBuyData = new GameModeRecord("31.5", 2);
        Progress.AddAttempt("PoolGameMode", 0d, 0d, 0d, 600f);
        Context.GlobalDataMgr.GetLanguageStore().SetData("French");
        Context.GlobalDataMgr.SynchronizeSaveData();

        var next = new GlobalDataMgr();
        next.Load();
        GameModeProgress progress = next.GetGameModeProgress();
        Assert.Equal("31\" 50", progress.BuyDataMap["PoolGameMode"].lBuyData.Stringify());
        Assert.Equal("MotionSport_hud_trophee_argent", progress.BuyDataMap["PoolGameMode"].lBuyData.GetHighAchievementSpriteName());
        // The attempt saved above starts the mode's cooldown, and that survives the reload too, so
        // this free mode is closed.
        Assert.False(progress.IsUnlock("PoolGameMode"));
        Assert.Equal("French", next.GetLanguageStore().GetData());
        // Loading the saved language must also switch Localization to it, not only fill the store.
        Assert.Equal("French", Localization.instance.currentLanguage);
    }

    [Fact]
    public void Only_free_modes_open_without_the_purchase_and_each_waits_its_cooldown_after_an_attempt()
    {
        // Without the purchase only the free mode opens; IsUnlock with no argument reports whether
        // the full game is bought.
        Assert.True(Progress.IsUnlock("PoolGameMode"));
        Assert.False(Progress.IsUnlock("FootGameMode"));
        Assert.False(Progress.IsUnlock());

        Progress.AddAttempt("PoolGameMode", 0d, 1d, 0d, 60f);
        Assert.False(Progress.IsUnlock("PoolGameMode"));
        TimeSpan left = Progress.GetTimeUntilUnlockGameMode("PoolGameMode");
        // The wait right after the attempt must lie between 118 and 120 seconds, which leaves room
        // for time that passes during the test.
        Assert.InRange(left.TotalSeconds, 118, 120);

        // Moving the last attempt 121 seconds into the past must end the wait, and the time left
        // must be exactly zero, not a negative span.
        Progress.BuyDataMap["PoolGameMode"].LastAttempt.SetDate(DateTime.Now.AddSeconds(-121));
        Assert.True(Progress.IsUnlock("PoolGameMode"));
        Assert.Equal(TimeSpan.Zero, Progress.GetTimeUntilUnlockGameMode("PoolGameMode"));

        BuyFullGame();
        Assert.True(Progress.IsUnlock("FootGameMode"));
    }

    [Fact]
    public void Replay_without_the_full_game_shows_the_buy_panel_and_the_store_answers_unpaid()
    {
        var pool = Boot<PoolGameMode>("PoolGameMode");
        var hud = Find<HUDManager>();
        var masks = Find<CountdownIGWidget>();
        MotionSkeleton.activity = 1f;
        RunUntil<PoolPlayState>(pool);
        // While the full game is not bought, both replay masks are fully opaque; after a paid
        // purchase the pause panel's mask drops to 0.
        Assert.Equal((1f, 1f), (masks.replayMaskBtnPausePanel.color.a, masks.replayMaskBtnResultPanel.color.a));

        hud.TogglePause();
        Click(Child(hud.PausePanel, "ReplayButton"));
        Assert.True(hud.buyPanel.activeSelf);
        Assert.Equal("Buy the full game to restart at will", hud.buyPanel.GetComponent<HUDBuyPanel>().messageLabel.text);
        Click(Child(hud.buyPanel, "BuyButton"));
        // The default store does not pay, so the panel stays open, the game stays locked and the
        // store logs the unpaid purchase.
        Assert.True(hud.buyPanel.activeSelf);
        Assert.False(Progress.IsUnlock());
        Assert.Contains("[store] purchase of FullGame not paid", Output);
        Click(Child(hud.buyPanel, "BackButton"));
        // Backing out of the buy panel must leave the game at normal time scale.
        Assert.Equal(1f, Time.timeScale);

        RunUntil<RaceResultState>(pool);
        Click(Child(hud.ResultPanel, "ReplayButton"));
        Assert.True(hud.buyPanel.activeSelf);
        // The result panel shows a different message from the pause panel, and a second later the
        // same instance is still active, so no reload took place.
        Assert.Equal("Buy the full game to play again now", hud.buyPanel.GetComponent<HUDBuyPanel>().messageLabel.text);
        Run(1f);
        Assert.Same(pool, Context.GameModeMgr.ActiveUIRoot<PoolGameMode>());
    }

    [Fact]
    public void A_paid_purchase_unlocks_the_game_saves_it_and_restarts_the_mode()
    {
        var pool = Boot<PoolGameMode>("PoolGameMode");
        var hud = Find<HUDManager>();
        // A store that pays is put in place before the purchase is made.
        Context.Store.Service = new PayingStore();
        RunUntil<PoolPlayState>(pool);

        hud.TogglePause();
        Click(Child(hud.PausePanel, "ReplayButton"));
        Click(Child(hud.buyPanel, "BuyButton"));
        Assert.True(Progress.IsUnlock());
        // A fresh GlobalDataMgr reads the unlock from the save, which shows the purchase was
        // written and not only held in memory.
        var reloaded = new GlobalDataMgr();
        reloaded.Load();
        Assert.True(reloaded.GetGameModeProgress().IsUnlock());

        // The purchase restarts the mode, so a new instance becomes active.
        Assert.NotSame(pool, Scenes.WaitForGameMode());
        Assert.Equal(0f, Find<CountdownIGWidget>().replayMaskBtnPausePanel.color.a);
    }
}
