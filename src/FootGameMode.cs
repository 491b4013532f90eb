using Common;
using UnityEngine;

/// <summary>
/// Football mode. Its states drive the game; it plays the countdown and the music, keeps the best score
/// with its rank, and hands the result to its UI manager.
/// </summary>
internal class FootGameMode : MSAGameMode, IStateManager
{
    private static readonly string[] CountdownVoices = { "VO_Go", "VO_One", "VO_Two", "VO_Three" };

    public FootUIManager uiManager;
    public GameObject goalKeeper;

    /// <summary>
    /// The musics that take turns, one per game.
    /// </summary>
    public string[] changeSounds = { "MUS_Foot_A", "MUS_Foot_B" };
    public string changeSound = "MUS_Foot_A";

    /// <summary>
    /// The scores that reach ranks 1, 2 and 3; a lower score ranks one more.
    /// </summary>
    public int[] rankScores = { 300, 200, 100 };

    private int mLastScore;
    private int mLastRank;
    private bool mIsNewBest;

    internal override int GameModeId { get { return (int)GAMEMODE.GAMEMODE_FOOT; } }

    internal string GetNextChangeSound(bool a_forward)
    {
        int index = System.Array.IndexOf(changeSounds, changeSound);
        return changeSounds[(index + (a_forward ? 1 : -1) + changeSounds.Length) % changeSounds.Length];
    }

    /// <summary>
    /// 3 to 1 and 0 ("go") are voiced; the UI shows the count, and -1 hides it.
    /// </summary>
    internal void Countdown(int a_count)
    {
        if (a_count == 0)
        {
            ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("SFX_Go");
        }
        if (a_count >= 0 && a_count < CountdownVoices.Length)
        {
            ServiceLocator<GameContext>.Instance.SoundManager.PostEvent(CountdownVoices[a_count]);
        }
        uiManager.Countdown(a_count);
    }

    /// <summary>
    /// Ends a game with its score: works out the rank, and keeps the score when it beats the best.
    /// </summary>
    internal void SetScore(int a_score)
    {
        mLastScore = a_score;
        mLastRank = rankScores.Length + 1;
        for (int i = 0; i < rankScores.Length; i++)
        {
            if (a_score >= rankScores[i])
            {
                mLastRank = i + 1;
                break;
            }
        }
        GameModeRecord record = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().BuyDataMap["FootGameMode"].lBuyData;
        mIsNewBest = record.ScoreDatas.Count == 0 || a_score > record.Best;
        if (mIsNewBest)
        {
            record.SetBestScore(a_score, mLastRank);
            ServiceLocator<GameContext>.Instance.GlobalDataMgr.SynchronizeSaveData();
        }
    }

    public void OnIntroStateEnter()
    {
        ServiceLocator<GameContext>.Instance.SoundManager.PlayEvent(changeSound, true);
        changeSound = GetNextChangeSound(true);
    }

    public void OnPlayStateEnter()
    {
        ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("SFX_Whistle");
    }

    public void OnOutroStateEnter()
    {
        ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("SFX_End");
    }

    public void OnResultStateEnter()
    {
        ServiceLocator<GameContext>.Instance.SoundManager.PlayEvent(musicEvent, true);
        uiManager.UpdateResult(mLastScore, mIsNewBest, mLastRank);
    }

    public void OnPauseStateEnter()
    {
        //nothing to do
    }

    public void OnIntroStateExit()
    {
        //nothing to do
    }

    public void OnPlayStateExit()
    {
        ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("SFX_Whistle");
    }

    public void OnOutroStateExit()
    {
        //nothing to do
    }

    public void OnResultStateExit()
    {
        //nothing to do
    }

    public void OnPauseStateExit()
    {
        //nothing to do
    }
}
