/*
 * Play state: on entering, GameState.OnEnter shows the HUD's HUDPanel through this GetPanel.
 */
using UnityEngine;

public class GamePlayState : GameState
{
    internal override EState StateId { get { return EState.Play; } }

    protected override GameObject GetPanel(HUDManager a_hud)
    {
        return a_hud.HUDPanel;
    }
}
