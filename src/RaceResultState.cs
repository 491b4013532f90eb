/// <summary>
/// Race result: the podium, the medal and the voices, until a button replays or quits.
/// </summary>
class RaceResultState : ResultState
{
    //--------------------------------------
    // Private
    //--------------------------------------

    /// <summary>
    /// The race game mode.
    /// </summary>
    private ARaceGame raceGameMode;

    //--------------------------------------
    // Override
    //--------------------------------------

    internal override void OnEnter()
    {
        base.OnEnter();
        raceGameMode = GetComponent<ARaceGame>();
        raceGameMode.OnResultStateEnter();
    }

    internal override void OnExit()
    {
        base.OnExit();
        raceGameMode.OnResultStateExit();
    }
}
