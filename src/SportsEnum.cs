/// <summary>
/// EScore runs from 0 to 3, while ESportsGameMode and EState count up from 1000, so Pool and Intro
/// are both 1001.
/// </summary>
public enum EScore
{
    Miss = 0,
    Nice,
    Hot,
    Mellatro
}

/// <summary>
/// Sports game mode
/// </summary>
public enum ESportsGameMode
{
    None = 1000,

    Pool,
    Foot,
    Run,
    Ski
}

public enum EState
{
    None = -1,
    Calibration = 1000,
    Intro,
    Play,
    Pause,
    Outro,
    MainMenu,
    Result,
    Rating,
    Loading,
    Disclaimer,
    Exit,
    Tutorial,
    Transition
}
