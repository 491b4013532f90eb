/// <summary>
/// Kinds of default game mode: None, Default or Menu, numbered 0 to 2.
/// </summary>
public enum EDefaultGameMode
{
    None,
    Default,
    Menu
}
