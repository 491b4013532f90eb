/*
 * A boot object that survives scene loads and loads each scene in BootSceneSequence in turn. After
 * the last one it queues GameModeToStart, and it forwards Update to the game context on every
 * frame.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class EntryPoint : MonoBehaviour
{
    public List<string> BootSceneSequence;
    public string GameModeToStart = "MenuGameMode";
    private int CurrentBootSceneIndex;

	// Use this for initialization
	void Awake ()
	{
	    DontDestroyOnLoad(this);


	    DebugMgr.Instance.NullSafe(m => { });

	    ServiceLocator<GameContext>.Instance.NullSafe(m => { });
	}

    // Use this for initialization
	void Start ()
	{
        OnNotifyNextBootScene();
	    ServiceLocator<GameContext>.Instance.Start();
	}


    // Function to call on boot scene completion
    public void OnNotifyNextBootScene()
    {
        // If the sequence is empty, the first call from Start goes straight to queuing the game
        // mode.
        if( CurrentBootSceneIndex >= BootSceneSequence.Count )
        {
            ServiceLocator<GameContext>.Instance.GameModeMgr.QueueGameMode(GameModeToStart);
        }
        else
        {
            // The index is increased before loading, so it counts the scenes already requested.
            // With two scenes, successive calls load entries 0 and 1, and the third call queues
            // the mode.
            ++CurrentBootSceneIndex;
            Application.LoadLevel(BootSceneSequence[CurrentBootSceneIndex - 1]);
        }
    }

    void Update()
    {
        ServiceLocator<GameContext>.Instance.Update();
    }
}
