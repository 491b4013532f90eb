/// <summary>
/// Audio categories, with None at -1 and Count equal to the four real categories.
/// </summary>
public enum AudioCategory
{
    None = -1,

    Music,
    Sfx,
    Menu,
    Gui,

    Count
}
