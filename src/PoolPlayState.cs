/*
 * Runs the play phase of the pool race. On entry it resets the race camera and timer, copies the
 * game mode's racers and passes the state entry on. Each Tick advances and shows the race clock,
 * re-sorts the racer copy by depth to show the player's rank, and ends the state once the player's
 * finish has been reported. The game mode forwards finish-line crossings here, and OnExit
 * deactivates the second camera and passes the exit on.
 */
using Common;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

class PoolPlayState : GamePlayState, IFinishLineCallBack
{
    //--------------------------------------
    // Public/private
    //--------------------------------------

    //--------------------------------------
    // Inspector
    //--------------------------------------

    public Camera cameraToActivate;
    public Camera cameraToDeactivate;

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
        useInput = true;
        if(cameraToActivate && cameraToDeactivate)
        {}
        else
        {
            enabled = false;
            Debug.LogError("Unlinked properties");
        }
        // Zero marks an uncaptured position, so the camera position from the first entry is kept
        // and restored on every later entry.
        if(cameraInitPos == Vector3.zero)
        {
            cameraInitPos = cameraToActivate.transform.position;
        }
        ResetVariables();
        cameraToActivate.GetComponent<MSCameraTracking>().ResetPosition();
        cameraToActivate.transform.position = cameraInitPos;
        cameraToActivate.gameObject.SetActive(true);
        raceGameMode = GetComponent<ARaceGame>();
        // Sorting works on this copy, so the game mode's list, which pairs racers with start
        // positions by index, keeps its order.
        racers = new List<ARacerMotor>(raceGameMode.Racers);
        // This creates the game mode's podium list, which must exist before any racer crosses the
        // finish line.
        raceGameMode.OnPlayStateEnter();
    }

    internal override int Tick()
    {
        curTimer += Time.deltaTime;
        raceGameMode.ShowTimer(curTimer);

        if (raceTriggered)
        {
            return (int)GameMode.TRANSITION.TERMINATED;
        }
        else 
        {
            UpdatePlayerPlace();
            raceGameMode.ShowRanking(myRank);
            return (int)GameMode.TRANSITION.RUNNING;
        }
    }

    internal override void OnExit()
    {
        base.OnExit();
        if (cameraToDeactivate != null)
        {
            cameraToDeactivate.gameObject.SetActive(false);
        }

        raceGameMode.OnPlayStateExit();
    }


    
	//--------------------------------------
	// Delegate
	//--------------------------------------
    public int NotifyFinishLineTriggered(GameObject other)
    {
        // Only the player's crossing ends the state. The game mode has already counted this racer,
        // so RecordFinishTime stores that count as the place: with two rivals already in, the
        // player is third.
        if(other.tag.Equals("Player"))
        {
            raceTriggered = true;

            raceGameMode.RecordFinishTime(curTimer);
        }
        // The game mode discards this value and returns its own finish count.
        return 0;
    }

    //--------------------------------------
    // Private
    //--------------------------------------

    /// <summary>
	/// Sorts the racers and updates the player place.
	/// </summary>
	internal void UpdatePlayerPlace()
    {
        // Racers furthest along z come first. A player sorted into a slot already taken by a
        // finisher cannot beat them: with 2 finished and the player at index 0, the rank becomes
        // 3. Otherwise index 1 gives rank 2.
        racers.Sort(racerComparer);
        for (int i = 0; i < racers.Count; i++)
        {
            if (racers[i].tag.Equals("Player"))
            {
                if (i + 1 <= raceGameMode.FinishedRacers)
                {
                    myRank = raceGameMode.FinishedRacers + 1;
                }
                else
                {
                    myRank = i + 1;
                }
            }
        }
    }

    /// <summary>
    /// Resets the variables.
    /// </summary>
    void ResetVariables()
    {
        curTimer = 0.0f;
        myRank = 0;
        raceTriggered = false;
    }

    #region ARGB Component_button_MonoBehaviour
    /// <summary>
    /// The replay callback.
    /// </summary>
    public void OnReplayButtonPressed()
    {
        // Replay queues the pool mode again only when terms are accepted; otherwise the pause is
        // toggled.
        if(ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().AreTermsAccepted())
        {
            ServiceLocator<GameContext>.Instance.GameModeMgr.QueueGameMode("PoolGameMode");
        }
        else
        {
            HudManager.TogglePause();
        }
    }
    /// <summary>
    /// The back button callback.
    /// </summary>
    public void OnQuitReplayLock()
    {
        HudManager.GetType();
    }

    #endregion

    //--------------------------------------
    // Private
    //--------------------------------------

    private float curTimer;
    private int myRank;
    private List<ARacerMotor> racers;
    private bool raceTriggered;
    private ARaceGame raceGameMode;
    private Vector3 cameraInitPos = Vector3.zero;
    private IComparer<ARacerMotor> racerComparer = new RacerDepthComparer();
    
    private class RacerDepthComparer : IComparer<ARacerMotor>
    {
        public int Compare(ARacerMotor x, ARacerMotor y)
        {
            // Larger z sorts first, so z 10 against 8 returns -1. Equal z returns 0 and keeps no
            // set order.
            if (x.transform.position.z > y.transform.position.z)
            {
                return -1;
            }
            else if (x.transform.position.z < y.transform.position.z)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
