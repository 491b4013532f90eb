/*
 * Shows the pool race's on-screen feedback: the running timer, the player's rank, the start
 * countdown, the result panel with medal and best time, a speed needle and an activity warning.
 * Start checks every linked widget and disables the component if any is missing. It also caches
 * the tweens that animate the rank and countdown sprites. The race game mode calls the update
 * methods through its UI interface. UpdateTimer and UpdateRanking do nothing while the component
 * is disabled.
 */
using Common;
using UnityEngine;
using System;

/// <summary>
/// PoolUIManager
/// </summary>
public class PoolUIManager : MonoBehaviour, IRaceUIManager
{
    //--------------------------------------
    // Public/private
    //--------------------------------------

    //--------------------------------------
    // Inspector
    //--------------------------------------

    public UILabel playSecTimerLabel;
    public UILabel playMilliTimerLabel;
    public UILabel resultRankingLabel;
    public UILabel resultTimerLabel;
    public UILabel bestTimerLabel;
    public UISprite medalSprite;
    public UISprite countdownSprite;
    private UITweener countdownTweener;
    public UISprite rankingSprite;
    private UITweener rankingTweener;
    public GameObject newHighScoreSprite;
    public GameObject activityWarningGO;
    public GameObject speedIndicatorParent;

    //--------------------------------------
    // GET / SET
    //--------------------------------------

    //--------------------------------------
    // MonoBehaviour
    //--------------------------------------

    // Use this for initialization
    void Start()
    {
        if (playSecTimerLabel && playMilliTimerLabel && resultTimerLabel && bestTimerLabel && resultRankingLabel && 
            medalSprite && rankingSprite && countdownSprite && newHighScoreSprite && activityWarningGO && speedIndicatorParent)
        {
        }
        else
        {
            enabled = false;
            Debug.LogError("PoolUIManager - Unlinked property");
            return;
        }
        // The warning stays hidden until EnableActivityWarning turns it on.
        activityWarningGO.SetActive(false);

        countdownTweener = countdownSprite.GetComponent<UITweener>();
        rankingTweener = rankingSprite.GetComponent<UITweener>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //--------------------------------------
    // Public
    //--------------------------------------

    /// <summary>
    /// Updates the timer.
    /// </summary>
    /// <param name="newTimer">New timer.</param>
    public void UpdateTimer(float newTimer)
    {
        if (enabled)
        {
            // The stringified time is split on spaces. The first part goes to the seconds label
            // and the second to the milliseconds label, so the string must contain a space.
            playSecTimerLabel.text = GameModeRecord.StringifyTime(newTimer).Split(' ')[0];
            playMilliTimerLabel.text = GameModeRecord.StringifyTime(newTimer).Split(' ')[1];
        }
    }

    /// <summary>
    /// Updates the ranking sprite.
    /// </summary>
    /// <param name="newPosition">New position.</param>
    public void UpdateRanking(int newPosition)
    {
        if (enabled)
        {
            // This is called every frame during play, so the tween restarts only when the rank
            // changes. Rank 2 selects the sprite named by the prefix plus 2.
            if ("MotionSport_chiffre" + newPosition != rankingSprite.spriteName)
            {
                rankingSprite.spriteName = "MotionSport_chiffre" + newPosition;
                rankingTweener.Reset();
                rankingTweener.PlayForward();
            }
        }
    }

    /// <summary>
    /// Updates the countdown sprite.
    /// </summary>
    /// <param name="value">Value.</param>
    public void UpdateCountdown(int value)
    {
        if (countdownSprite)
        {
            if(!countdownSprite.gameObject.activeInHierarchy)
            {
                countdownSprite.gameObject.SetActive(true);
            }
            countdownSprite.gameObject.SetActive(true);

            // Digits 1 to 9 pick a numbered sprite and replay the tween only on change. 0 shows
            // the go sprite and replays the tween on every call. -1, sent as the intro ends, hides
            // the sprite. Any other value leaves the sprite as it was.
            if (value > 0 && value < 10)
            {
                if (countdownSprite.spriteName != "MotionSport_chiffre" + value)
                {
                    countdownSprite.spriteName = "MotionSport_chiffre" + value;
                    countdownTweener.Reset();
                    countdownTweener.PlayForward();
                }
            }
            else if (value == 0)
            {
                countdownSprite.spriteName = "MotionSport_go";
                countdownTweener.Reset();
                countdownTweener.PlayForward();
            }
            else if (value == -1)
            {
                countdownSprite.gameObject.SetActive(false);
            }
            countdownSprite.MakePixelPerfect();
        }
    }

    public void UpdateResult()
    {

    }

    public void UpdateResult(float a_newTime, int a_rank, bool a_isNewHighscore)
    {
        resultRankingLabel.text = "#" + a_rank.ToString();

        if (a_isNewHighscore)
        {
            newHighScoreSprite.SetActive(true);
        }
        else
        {
            newHighScoreSprite.SetActive(false);
        }

        // Display score
        var profile = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress();
        var gameMode = ServiceLocator<GameContext>.Instance.GameModeMgr.GetCurrentGameModeName();

        // The stored best record is looked up by the current game mode's name.
        var bestTime = profile.BuyDataMap[gameMode].lBuyData;

        resultTimerLabel.text = GameModeRecord.StringifyTime(a_newTime);
        bestTimerLabel.text = bestTime.Stringify();
        // Ranks 1 to 3 get their own medal sprite; any other rank, 0 included, gets the default
        // one.
        switch (a_rank)
        {
            case 1:
                medalSprite.spriteName = "MotionSport_hud_trophee_or";
                break;
            case 2:
                medalSprite.spriteName = "MotionSport_hud_trophee_argent";
                break;
            case 3:
                medalSprite.spriteName = "MotionSport_hud_trophee_bronze";
                break;
            default:
                medalSprite.spriteName = "MotionSport_hud_trophee_chocolat";
                break;
        }
        medalSprite.MakePixelPerfect();
    }
    
    internal void SetSpeedIndicator(float a_normalizedSpeed)
    {
        // Rotates the needle about z from -45 degrees at 0 to 43 degrees at 1, so 0.5 gives -1
        // degree. Values outside 0 to 1 turn it past those ends.
        speedIndicatorParent.transform.localRotation = Quaternion.AngleAxis(-45 + (a_normalizedSpeed * 88), Vector3.forward);
    }

    /// <summary>
    /// Enables the activity warning.
    /// </summary>
    /// <param name="a_state">If set to <c>true</c> a state.</param>
    public void EnableActivityWarning(bool a_state)
    {
        if(a_state)
        {
            activityWarningGO.SetActive(true);
        }
        else
        {
            activityWarningGO.SetActive(false);
        }
    }
}
