/// <summary>
/// The result stays until a button asks for another state or mode.
/// </summary>
public class ResultState : GameState
{
    internal override EState StateId { get { return EState.Result; } }

    internal override void OnEnter()
    {
        base.OnEnter();
        ShowResultPanel();
    }

    internal virtual void ShowResultPanel()
    {
        if (HudManager)
        {
            HudManager.ShowPanel(HudManager.ResultPanel);
        }
    }
}
