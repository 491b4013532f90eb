/// <summary>
/// A carousel button that, when centred and clicked, requests LoadNextGameMode with its first
/// label's text.
/// </summary>
public class GameModeSelectionButton : CarouselButton
{
    protected override void CenterButtonClicked()
    {
        MessageToSend = "LoadNextGameMode";
        VariableToSend = FirstLabel.text;
    }
}
