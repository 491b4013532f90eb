using UnityEngine;

/// <summary>
/// The result shows its panel and stays until a button asks for another state or mode.
/// </summary>
public class ResultState : GameState
{
    internal override EState StateId { get { return EState.Result; } }

    internal override void OnEnter()
    {
        base.OnEnter();
        ShowResultPanel();
    }

    /// <summary>
    /// The panel is shown on enter; a result state may play its entrance here.
    /// </summary>
    internal virtual void ShowResultPanel()
    {
    }

    protected override GameObject GetPanel(HUDManager a_hud)
    {
        return a_hud.ResultPanel;
    }
}
