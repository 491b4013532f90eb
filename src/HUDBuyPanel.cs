/// <summary>
/// The HUD's buy panel: it tells why the full game is needed, from the pause or from the result.
/// </summary>
public class HUDBuyPanel : HUDPanel
{
    public UILabel messageLabel;

    internal void SetMessage(string a_context)
    {
        messageLabel.text = Localization.instance.Get("HUD_BUY_" + a_context.ToUpper());
    }
}
