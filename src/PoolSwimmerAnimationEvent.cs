/*
 * Receives animation events from the swimmer. An arm-splash event is forwarded to a subscribed
 * OnArmSplashing handler if there is one, and a dive event posts the dive sound and plays the dive
 * particle effect.
 */
using UnityEngine;
using Common;

public class PoolSwimmerAnimationEvent : MonoBehaviour 
{
    public PoolSwimmerFXManager fxManager;

    public delegate void onArmSplashing();
    public onArmSplashing OnArmSplashing;

    void ArmSplashing() 
	{
        if (OnArmSplashing != null)
        {
            OnArmSplashing();
        }
	}

    void OnDivingSplash()
    {        
        int i = ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("SFX_Dive");
        fxManager.PlayDiveSplash();
    }
}
