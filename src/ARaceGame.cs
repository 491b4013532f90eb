using Common;
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// A race game.
/// </summary>
abstract class ARaceGame : MSAGameMode, IFinishLineCallBack, IRaceStateManager
{
    //--------------------------------------
    // Public/private
    //--------------------------------------

    //--------------------------------------
    // Inspector
    //--------------------------------------

    public GameObject podium;
    public ARacerMotor racerOne;
    public ARacerMotor racerTwo;
    public ARacerMotor racerThree;
    public ARacerMotor racerFour;

    //--------------------------------------
    // Protected
    //--------------------------------------
    
	/// <summary>
    /// The player's place at the finish.
	/// </summary>
	protected int racePlace;

    /// <summary>
    /// The player's finish time.
    /// </summary>
    protected float finishTime;

    /// <summary>
    /// Whether the finish time is a new best time.
    /// </summary>
    protected bool isNewHighScore;

    /// <summary>
    /// The number of racers that crossed the finish line.
    /// </summary>
    protected int finishedRacers;

    /// <summary>
	/// The racers.
	/// </summary>
	protected List<ARacerMotor> racerList;

    /// <summary>
	/// The racers in their finishing order.
	/// </summary>
	protected List<ARacerMotor> podiumRacers;

    /// <summary>
    /// The racers start position.
    /// </summary>
    protected List<Vector3> startPositions = new List<Vector3>();

    /// <summary>
	/// The race UI manager.
	/// </summary>
    protected IRaceUIManager uiManager;

    /// <summary>
    /// The racers start rotation.
    /// </summary>
    protected Quaternion startRotation;

    /// <summary>
    /// The racers podium positions.
    /// </summary>
    protected List<Vector3> podiumPositions = new List<Vector3>();

    /// <summary>
    /// The racers podium rotation.
    /// </summary>
    protected Quaternion podiumRotation;




    //--------------------------------------
    // Debug
    //--------------------------------------

    public float cheatTime = 3.0f;
    private float activityWarningTimer;

    //--------------------------------------
    // Get / Set
    //--------------------------------------

    /// <summary>
    /// Gets the number of racers that crossed the finish line.
    /// </summary>
    /// <value>Finished racers</value>
    internal int FinishedRacers
    {
        get
        {
            return finishedRacers;
        }
    }

    /// <summary>
    /// Gets racers list 
    /// </summary>
    /// <value>racers</value>
    internal List<ARacerMotor> Racers
    {
        get
        {
            return racerList;
        }
    }
    
    //--------------------------------------
    // Override
    //--------------------------------------

    internal override void OnEnter()
    {
        base.OnEnter();
        SeekRacers();
        NotifyRacersGameMode();
        SaveRacerStartPosition();
        SaveRacerPodiumPosition();
        uiManager = (IRaceUIManager)GetComponent(typeof(IRaceUIManager));
        if (uiManager == null)
        {
            enabled = false;
            Debug.LogError("NO UIMANAGER FOUND IN THIS GAME OBJECT");
        }
    }

    protected override void Update()
    {
        if (activityWarningTimer > 0)
        {
            activityWarningTimer -= Time.deltaTime;
            if (activityWarningTimer <= 0)
            {
                uiManager.EnableActivityWarning(false);
            }
        }
        base.Update();
    }
    
    internal override void OnExit()
    {
        base.OnExit();
    }

    /// <summary>
    /// Raises the race start event.
    /// </summary>
    public virtual void OnRaceStart()
    {
        foreach (ARacerMotor racer in racerList)
        {
            racer.StartRace();
        }
    }

    /// <summary>
    /// Raises the game mode play intro state enter event.
    /// </summary>
    public virtual void OnIntroStateEnter()
    {
        foreach (ARacerMotor racer in racerList)
        {
            racer.EnterIntro();
        }

        ResetRacersPositions();
        finishedRacers = 0;
        isNewHighScore = false;
    }

    /// <summary>
    /// Raises the game mode play play state enter event.
    /// </summary>
    public virtual void OnPlayStateEnter()
    {
        foreach (ARacerMotor racer in racerList)
        {
            racer.UpdatePlay();
        }
        podiumRacers = new List<ARacerMotor>();
    }

    /// <summary>
    /// Raises the game mode play outro state enter event.
    /// </summary>
    public virtual void OnOutroStateEnter()
    {
        int SFX_End = ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("SFX_End");
        foreach (ARacerMotor racer in racerList)
        {
            racer.EnterOutro();
        }
    }

    /// <summary>
    /// Raises the game mode play result state enter event.
    /// </summary>
    public virtual void OnResultStateEnter()
    {
        foreach (ARacerMotor racer in racerList)
        {
            racer.EnterResult();
        }
        podium.SetActive(true);
        PlayResultVoice();
        SetRacersPositionsOnPodium();
    }
    
    /// <summary>
    /// Raises the game mode play pause state enter event.
    /// </summary>
    public virtual void OnPauseStateEnter()
    {
        foreach (ARacerMotor racer in racerList)
        {
            racer.EnterPause();
        }
    }
    
    /// <summary>
    /// Raises the game mode play intro state exit event.
    /// </summary>
    public virtual void OnIntroStateExit()
    {
        foreach (ARacerMotor racer in racerList)
        {
            racer.ExitIntro();
        }
    }

    /// <summary>
    /// Raises the game mode play play state exit event.
    /// </summary>
    public virtual void OnPlayStateExit()
    {
        foreach (ARacerMotor racer in racerList)
        {
            racer.ExitPlay();
        }
    }

    /// <summary>
    /// Raises the game mode play outro state exit event.
    /// </summary>
    public virtual void OnOutroStateExit()
    {
        foreach (ARacerMotor racer in racerList)
        {
            racer.ExitOutro();
        }
    }

    /// <summary>
    /// Raises the game mode play result state exit event.
    /// </summary>
    public virtual void OnResultStateExit()
    {
        foreach (ARacerMotor racer in racerList)
        {
            racer.ExitResult();
        }

        if (podium)
        {
            podium.SetActive(false);
        }
    }

    /// <summary>
    /// Raises the game mode play pause state exit event.
    /// </summary>
    public virtual void OnPauseStateExit()
    {
        foreach (ARacerMotor racer in racerList)
        {
            racer.ExitPause();
        }
    }

    //--------------------------------------
    // Public
    //--------------------------------------

    /// <summary>
    /// Plays the count down.
    /// </summary>
    /// <param name="count">The count down value.</param>
    internal void PlayCountdown(int count)
    {
        switch (count)
        {
            case 0:

                ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("SFX_Go");
                int VO_GOGO = ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("VO_Go");

                break;
            case 1:
                int ONE = ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("VO_One");
                break;
            case 2:
                int TWO = ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("VO_Two");
                break;
            case 3:
                ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("VO_Three");
                break;
        }
        uiManager.UpdateCountdown(count);
    }

    /// <summary>
    /// Shows the result.
    /// </summary>
    /// <param name="time">The finish time.</param>
    /// <param name="place">The place.</param>
    /// <param name="isNewBest">Whether it is a new best time.</param>
    internal void ShowResult(float time, int place, bool isNewBest)
    {
    }

    /// <summary>
    /// Plays the result sounds and voice, and shows the result.
    /// </summary>
    internal void PlayResultVoice()
    {
        ServiceLocator<GameContext>.Instance.SoundManager.PlayEvent(musicEvent, true);
        switch (racePlace)
        {
            case 1:
                ServiceLocator<GameContext>.Instance.SoundManager.PlayEvent("SFX_First", false, true);
                Invoke("PlayFirstVO", 2f);
                break;
            case 2:
                ServiceLocator<GameContext>.Instance.SoundManager.PlayEvent("SFX_Second_Third", false, true);
                Invoke("PlaySecondVO", 2f);
                break;
            case 3:
                ServiceLocator<GameContext>.Instance.SoundManager.PlayEvent("SFX_Second_Third", false, true);
                Invoke("PlayThirdVO", 2f);
                break;
            case 4:
                ServiceLocator<GameContext>.Instance.SoundManager.PlayEvent("SFX_Fourth", false, true);
                Invoke("PlayFourthVO", 2f);
                break;
        }
        uiManager.UpdateResult(finishTime, racePlace, isNewHighScore);
        StartCoroutine("DelayAndAmbient");
    }

    /// <summary>
    /// Shows the timer.
    /// </summary>
    /// <param name="time">The current time.</param>
    internal void ShowTimer(float time)
    {
        uiManager.UpdateTimer(time);
    }

    /// <summary>
    /// Shows the ranking.
    /// </summary>
    /// <param name="rank">The current rank.</param>
    internal void ShowRanking(int rank)
    {
        uiManager.UpdateRanking(rank);
    }
    /// <summary>
    /// Updates the cheat warning.
    /// </summary>
    /// <param name="show">Whether to show the warning.</param>
    internal void ToggleActivityWarning(bool show)
    {
        if (show)
        {
            activityWarningTimer = cheatTime;
            uiManager.EnableActivityWarning(show);
        }
    }
    /// <summary>
    ///  Play first racker vocal
    /// </summary>
    protected void PlayFirstVO()
    {
        ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("VO_First");
    }
    /// <summary>
    ///  Play second racker vocal
    /// </summary>
    protected void PlaySecondVO()
    {
        ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("VO_Second");
    }
    /// <summary>
    ///  Play third racker vocal
    /// </summary>
    protected void PlayThirdVO()
    {
        ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("VO_Third");
    }
    /// <summary>
    ///  Play fourth racker vocal
    /// </summary>
    protected void PlayFourthVO()
    {
        ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("VO_Fourth");
    }
    /// <summary>
    ///  Once the result voice is over, plays the crowd's ambience
    /// </summary>
    private System.Collections.IEnumerator DelayAndAmbient()
    {
        yield return new WaitForSeconds(4f);
        ServiceLocator<GameContext>.Instance.SoundManager.PlayEvent("AMB_Crowd", true);
    }
    /// <summary>
    /// Records the player's finish time and place.
    /// </summary>
    /// <param name="time">The finish time.</param>
    internal virtual void RecordFinishTime(float time)
    {
        finishTime = time;
        racePlace = finishedRacers;
        HandleNewScore();
    }
    /// <summary>
    /// Reset players to their position at the start of the run
    /// </summary>
    protected virtual void ResetRacersPositions()
    {
        for (int i = 0; i < racerList.Count; i++)
        {
            racerList[i].transform.position = startPositions[i];
            racerList[i].transform.rotation = startRotation;
        }
    }
    /// <summary>
    /// Set players to their podium position
    /// </summary>
    protected virtual void SetRacersPositionsOnPodium()
    {
        for(int i = 0; i < racerList.Count; i++)
        {
            podiumRacers[i].transform.rotation = podiumRotation;
            podiumRacers[i].transform.position = podiumPositions[i];
        }
    }
    /// <summary>
    /// Find and create list of racers
    /// </summary>
    protected virtual void SeekRacers()
    {
        if (racerList == null)
        {
            racerList = new List<ARacerMotor>();
            racerList.Add(racerOne);
            racerList.Add(racerTwo);
            racerList.Add(racerThree);
            racerList.Add(racerFour);
        }
    }
    /// <summary>
    /// Save players start position in list
    /// </summary>
    protected virtual void SaveRacerStartPosition()
    {
        foreach(ARacerMotor racer in racerList)
        {
            startPositions.Add(racer.transform.position);
        }
        startRotation = racerList[0].transform.rotation;
    }
    /// <summary>
    ///  Save players podium position in list
    /// </summary>
    protected virtual void SaveRacerPodiumPosition()
    {
        // Rot P
        podiumRotation = podium.transform.rotation;
        // Pos P1
        Vector3 racerPodiumPosition = podium.transform.position + (podium.transform.up * 0.7f);
        podiumPositions.Add(racerPodiumPosition);
        // Pos P2
        racerPodiumPosition = podium.transform.position + (podium.transform.up * 0.6f) + (podium.transform.right * 1.0f);
        podiumPositions.Add(racerPodiumPosition);
        // Pos P3
        racerPodiumPosition = podium.transform.position + (podium.transform.up * 0.35f) + (podium.transform.right * -1.0f);
        podiumPositions.Add(racerPodiumPosition);
        // Pos P4
        racerPodiumPosition = podium.transform.position + (podium.transform.right * 2.25f);
        podiumPositions.Add(racerPodiumPosition);
    }
    /// <summary>
    /// Create new high scor for player if triggered.
    /// </summary>
    protected virtual void HandleNewScore()
    {
        var profile = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress();
        var gameMode = ServiceLocator<GameContext>.Instance.GameModeMgr.GetCurrentGameModeName();

        var gameModeData = profile.BuyDataMap[gameMode];
        var bestTime = gameModeData.lBuyData;
        
        if(!bestTime.time.Equals(string.Empty))
        {
            if(!(float.Parse(bestTime.time, CultureInfo.InvariantCulture) > finishTime))
            {
                isNewHighScore = false;
                return;
            }
        }

        isNewHighScore = true;
        gameModeData.lBuyData = new GameModeRecord(finishTime.ToString(CultureInfo.InvariantCulture), racePlace);
        ServiceLocator<GameContext>.Instance.GlobalDataMgr.SynchronizeSaveData();
    }
    /// <summary>
    ///  Notify the racers that they are linked with the game mode
    /// </summary>
    private void NotifyRacersGameMode()
    {
        foreach (ARacerMotor racer in racerList)
        {
            racer.RaceGame = this;
        }
    }

    //--------------------------------------
    // Delegate
    //--------------------------------------

    /// <summary>
	/// Notifies the finish line triggered.
	/// </summary>
	/// <returns>Position</returns>
    public int NotifyFinishLineTriggered(GameObject other)
    {
        finishedRacers++;
        podiumRacers.Add(other.GetComponent<ARacerMotor>());
        try
        {
            ((IFinishLineCallBack)GetCurrentState()).NotifyFinishLineTriggered(other);
        }
        catch(InvalidCastException)
        {
        }
        return finishedRacers;
    }

}
