using UnityEngine;

/// <summary>
/// Race outro: once every racer has crossed the line, it holds waitBeforeResult seconds before the result.
/// </summary>
class RaceOutroState : OutroState
{
    public float waitBeforeResult = 1.0f;

    private float mTimer;
    private ARaceGame mRaceGame;

    internal override void OnEnter()
    {
        base.OnEnter();
        mTimer = 0.0f;
        mRaceGame = GetComponent<ARaceGame>();
        mRaceGame.OnOutroStateEnter();
    }

    internal override int Tick()
    {
        if (mRaceGame.FinishedRacers < mRaceGame.Racers.Count)
        {
            return defaultTransition;
        }
        mTimer += Time.deltaTime;
        return mTimer < waitBeforeResult ? defaultTransition : base.Tick();
    }

    internal override void OnExit()
    {
        base.OnExit();
        mRaceGame.OnOutroStateExit();
    }
}
