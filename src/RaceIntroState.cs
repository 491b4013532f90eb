using Common;
using UnityEngine;

class RaceIntroState : IntroState
{
    //--------------------------------------
    // Public/private
    //--------------------------------------

    //--------------------------------------
    // Inspector
    //--------------------------------------

    public GameObject cameraMover;
    public Camera cameraToDeactivate;
    public Camera cameraToActivate;
    public float cameraAnimDelay = 3f;
    public float startAnimDelay = 1f;
    public int countdownDelay = 5;

    //--------------------------------------
    // Private
    //--------------------------------------

    /// <summary>
    /// The last count.
    /// </summary>
    private int lastCount;

    /// <summary>
    /// The current timer.
    /// </summary>
    private float curTimer;

    /// <summary>
    /// The race event sent.
    /// </summary>
    private bool raceEventSent;

    /// <summary>
    /// The race game mode.
    /// </summary>
    private ARaceGame raceGameMode;
    //--------------------------------------
    // Get/Set
    //--------------------------------------

    //--------------------------------------
    // MonoBehaviour
    //--------------------------------------

    //--------------------------------------
    // Override
    //--------------------------------------

    internal override void OnEnter()
    {
        base.OnEnter();
        if (cameraMover && cameraToActivate && cameraToDeactivate)
        {
        }
        else
        {
            enabled = false;
            Debug.LogError("Unlinked properties");
        }
        cameraToActivate.gameObject.SetActive(true);
        cameraMover.GetComponent<Animator>().enabled = true;
        if (raceEventSent == true)
        {
            ResetVariables();
        }
        else 
        {
            raceGameMode = GetComponent<ARaceGame>();
        }
        raceGameMode.OnIntroStateEnter();
    }

    internal override int Tick()
    {
        curTimer += Time.deltaTime;
        if (IsIntroFinished())
        {
            return (int)GameMode.TRANSITION.RUNNING;
        }
        else
        {
            if (!raceEventSent)
            {
                if (IsRaceStartDue())
                {
                    raceGameMode.OnRaceStart();
                    raceEventSent = true;
                }
            }
            if (IsCountdownRunning() && lastCount != (int)(countdownDelay - (curTimer - cameraAnimDelay) + 1))
            {
                lastCount = (int)(countdownDelay - (curTimer - cameraAnimDelay) + 1);
                raceGameMode.PlayCountdown(lastCount);
            }
            return defaultTransition;
        }
    }

    internal override void OnExit()
    {
        base.OnExit();
        if (cameraMover != null)
        {
            if (cameraToDeactivate != null)
            {
                Animator animator = cameraMover.GetComponent<Animator>();
                animator.Play(animator.GetCurrentAnimatorStateInfo(0).nameHash, 0, 0f);
                animator.enabled = false;
                cameraToDeactivate.gameObject.SetActive(false);
            }
        }

        if (ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().HasGameMode(raceGameMode.name))
        {
            ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().AddAttempt(name, 0d, 0d, 0d, raceGameMode.Cooldown);
            ServiceLocator<GameContext>.Instance.GlobalDataMgr.SynchronizeSaveData();
        }

        raceGameMode.PlayCountdown(-1);
        raceGameMode.OnIntroStateExit();
    }

    //--------------------------------------
    // Private
    //--------------------------------------

    /// <summary>
    /// Determines whether the intro is finished.
    /// </summary>
    /// <returns><c>true</c> if the intro is finished; otherwise, <c>false</c>.</returns>
    internal bool IsIntroFinished()
    {
        return curTimer > cameraAnimDelay + countdownDelay + startAnimDelay;
    }

    /// <summary>
    /// Determines whether the race start is due.
    /// </summary>
    /// <returns><c>true</c> if the race start is due; otherwise, <c>false</c>.</returns>
    internal bool IsRaceStartDue()
    {
        return curTimer > cameraAnimDelay + countdownDelay;
    }

    /// <summary>
	/// Determines whether the countdown is running.
	/// </summary>
	/// <returns>
	/// <c>true</c> if the camera anim is done and the countdown is running; otherwise, <c>false</c>.
	/// </returns>
    internal bool IsCountdownRunning()
    {
        return curTimer > cameraAnimDelay;
    }

    /// <summary>
    /// Resets the variables.
    /// </summary>
    void ResetVariables()
    {
        curTimer = 0.0f;
        raceEventSent = false;
    }
}
