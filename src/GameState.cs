using UnityEngine;

/// <summary>
/// A state of the game mode on the same GameObject. It shows its HUD panel on enter; Tick answers the
/// EState to be in: defaultTransition, the state's own id, stays.
/// </summary>
public class GameState : MonoBehaviour
{
    internal bool useInput;

    internal HUDManager HudManager;

    internal virtual EState StateId { get { return EState.None; } }

    internal int defaultTransition { get { return (int)StateId; } }

    internal virtual void OnEnter()
    {
        useInput = false;
        if (!HudManager)
        {
            HudManager = (HUDManager)FindObjectOfType(typeof(HUDManager));
        }
        if (HudManager)
        {
            HudManager.ShowPanel(GetPanel(HudManager));
        }
    }

    internal virtual int Tick()
    {
        return defaultTransition;
    }

    internal virtual void OnExit()
    {
        useInput = false;
    }

    protected virtual GameObject GetPanel(HUDManager a_hud)
    {
        return null;
    }
}
