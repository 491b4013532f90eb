using UnityEngine;

/// <summary>
/// The outro moves on to the result.
/// </summary>
public class OutroState : GameState
{
    internal override EState StateId { get { return EState.Outro; } }

    internal override int Tick()
    {
        return (int)EState.Result;
    }

    protected override GameObject GetPanel(HUDManager a_hud)
    {
        return a_hud.OutroPanel;
    }
}
