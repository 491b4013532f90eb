using UnityEngine;

/// <summary>
/// Race outro: once every racer has crossed the line, it holds waitBeforeResult seconds before the result.
/// </summary>
class RaceOutroState : OutroState
{
    //--------------------------------------
    // Inspector
    //--------------------------------------

    public float waitBeforeResult = 1.0f;

    //--------------------------------------
    // Private
    //--------------------------------------

    /// <summary>
    /// The current timer.
    /// </summary>
    private float curTimer;

    /// <summary>
    /// The race game mode.
    /// </summary>
    private ARaceGame raceGameMode;

    //--------------------------------------
    // Override
    //--------------------------------------

    internal override void OnEnter()
    {
        base.OnEnter();
        curTimer = 0.0f;
        raceGameMode = GetComponent<ARaceGame>();
        raceGameMode.OnOutroStateEnter();
    }

    internal override int Tick()
    {
        if (raceGameMode.FinishedRacers < raceGameMode.Racers.Count)
        {
            return defaultTransition;
        }
        curTimer += Time.deltaTime;
        return curTimer < waitBeforeResult ? defaultTransition : base.Tick();
    }

    internal override void OnExit()
    {
        base.OnExit();
        raceGameMode.OnOutroStateExit();
    }
}
