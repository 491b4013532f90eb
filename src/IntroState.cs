/*
 * Intro state: GameMode enters it first after OnEnter, and it shows the IntroPanel.
 */
using UnityEngine;

public class IntroState : GameState
{
    internal override EState StateId { get { return EState.Intro; } }

    protected override GameObject GetPanel(HUDManager a_hud)
    {
        return a_hud.IntroPanel;
    }
}
