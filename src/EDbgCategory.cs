/// <summary>
/// Categories for debug output, from GENERAL through ERROR, numbered from zero.
/// </summary>
public enum EDbgCategory
{
    GENERAL,
    GAMESTATE,
    DATA,
    PROFILE,
    ANNOTATION,
    MOTION,
    INAPP,
    GUI,
    SHARE,
    TRACK,
    ADS,
    ERROR
}
