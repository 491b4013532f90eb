/// <summary>
/// Widget that is handed its parent InputFreezer through SetPanel.
/// </summary>
public interface IInputFreezerWidget
{
    void SetPanel(InputFreezer a_parent);
}
