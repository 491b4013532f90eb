using UnityEngine;

/// <summary>
/// A game mode. Its states sit on its GameObject and run one at a time: each Tick answers the EState
/// to be in, where the state's own id (its defaultTransition) stays and -1 changes nothing. The mode
/// enters its intro on its first Update after OnEnter.
/// </summary>
public class GameMode : BKMonoBehaviour
{
    public enum TRANSITION
    {
        RUNNING = (int)EState.Play,
        TO_PLAY = (int)EState.Play,
        TERMINATED = (int)EState.Outro
    }

    public enum GAMEMODE
    {
        GAMEMODE_MENU,
        GAMEMODE_SWIMMING,
        GAMEMODE_FOOT
    }

    private GameState mCurrentState;
    private bool mIntroPending;

    internal virtual int GameModeId { get { return (int)GAMEMODE.GAMEMODE_MENU; } }

    internal virtual void OnEnter()
    {
        mIntroPending = true;
    }

    internal virtual void OnExit()
    {
        mIntroPending = false;
        ChangeState(null);
    }

    protected virtual void Update()
    {
        if (mIntroPending)
        {
            mIntroPending = false;
            ChangeState(FindState((int)EState.Intro));
        }
        else if (mCurrentState != null)
        {
            int next = mCurrentState.Tick();
            if (next != -1 && next != mCurrentState.defaultTransition)
            {
                ChangeState(FindState(next));
            }
        }
    }

    internal GameState GetCurrentState()
    {
        return mCurrentState;
    }

    internal void PauseGame()
    {
        Time.timeScale = 0f;
        (this as IStateManager).NullSafe(m => m.OnPauseStateEnter());
        (this as IRaceStateManager).NullSafe(m => m.OnPauseStateEnter());
    }

    internal void ResumeGame()
    {
        Time.timeScale = 1f;
        (this as IStateManager).NullSafe(m => m.OnPauseStateExit());
        (this as IRaceStateManager).NullSafe(m => m.OnPauseStateExit());
    }

    /// <summary>
    /// Before the mode's level goes: time runs again and the mode's coroutines stop.
    /// </summary>
    internal void Unload()
    {
        Time.timeScale = 1f;
        StopAllCoroutines();
    }

    private GameState FindState(int a_stateId)
    {
        foreach (GameState state in GetComponents<GameState>())
        {
            if (state.defaultTransition == a_stateId)
            {
                return state;
            }
        }
        return null;
    }

    private void ChangeState(GameState a_next)
    {
        if (mCurrentState != null)
        {
            mCurrentState.OnExit();
        }
        mCurrentState = a_next;
        if (mCurrentState != null)
        {
            mCurrentState.OnEnter();
        }
    }
}
