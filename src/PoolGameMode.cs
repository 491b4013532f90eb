/*
 * Runs the swimming race on top of ARaceGame. It plays the dive sound on entering play,
 * deactivates each object in ToUnactiveInResultState on entering results, and forwards speed
 * values to the PoolUIManager's speed indicator.
 */
using UnityEngine;
using Common;

internal class PoolGameMode : ARaceGame
{
    public GameObject[] ToUnactiveInResultState;

    public override void OnPlayStateEnter()
    {
        base.OnPlayStateEnter();

        int sound = ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("SFX_Dive");        
    }

    public override void OnResultStateEnter()
    {
        base.OnResultStateEnter();
        for (int i = 0; i < ToUnactiveInResultState.Length; i++ )
            ToUnactiveInResultState[i].SetActive(false);
    }

    /// <summary>
    /// The cast throws if uiManager is not a PoolUIManager.
    /// </summary>
    internal void SetUiProgress(float a_speed)
    {
        ((PoolUIManager)uiManager).SetSpeedIndicator(a_speed);
    }

	/// <summary>
	/// Identifies this mode to the game mode system as GAMEMODE_SWIMMING.
	/// </summary>
	internal override int GameModeId{get{return (int)GameMode.GAMEMODE.GAMEMODE_SWIMMING;}}

    protected override void Update()
    {
        base.Update();
    }
	internal override void OnExit ()
    {
        base.OnExit();
    }
}
