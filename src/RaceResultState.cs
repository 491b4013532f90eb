/// <summary>
/// Race result: the podium, the medal and the voices, until a button replays or quits.
/// </summary>
class RaceResultState : ResultState
{
    private ARaceGame mRaceGame;

    internal override void OnEnter()
    {
        base.OnEnter();
        mRaceGame = GetComponent<ARaceGame>();
        mRaceGame.OnResultStateEnter();
    }

    internal override void OnExit()
    {
        base.OnExit();
        mRaceGame.OnResultStateExit();
    }
}
