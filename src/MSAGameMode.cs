/// <summary>
/// A sports game mode: the music of its result, and how long a free mode stays locked after an attempt.
/// </summary>
public class MSAGameMode : GameMode
{
    public string musicEvent = "MUS_Result";

    /// <summary>
    /// Seconds before a free mode can be played again.
    /// </summary>
    public float Cooldown = 900f;
}
