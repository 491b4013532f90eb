/*
 * Controls the swimmer's water particle effects. SetState, applied at Start with the inspector
 * value, switches emission between the main and quiet particle groups and moves the object to a
 * stored local position. SetSpeed sets the emission rate of the speed-driven group, and
 * PlayDiveSplash starts the dive effect.
 */
using UnityEngine;

public class PoolSwimmerFXManager : MonoBehaviour 
{
    public enum State
    {
		Disabled,
		Enable,
        Quiet,
    }

    public State mState;

    public ParticleSystem[] speedModifiedSystems;
    public ParticleSystem[] mainSystems;
    public ParticleSystem[] quietSystems;
    public ParticleSystem diveSFX;

    public bool isAdditive;

    Vector3 m_partSyst1Pos = new Vector3(0, 0, 0);
    Vector3 m_partSyst2Pos = new Vector3(0, 0, 0);

	// Use this for initialization
	void Start () {
        SetState(mState);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetSpeed(float newSpeed)
    {
        foreach( ParticleSystem a in speedModifiedSystems)
        {
            // The emission rate is in particles per second, so newSpeed is used directly as that
            // rate.
            a.emissionRate = newSpeed;
        }
    }

    public void SetState(State newState)
	{		
        mState = newState;

        switch (mState)
        {
            case State.Enable:
                
                // In additive mode, Enable keeps the quiet systems emitting alongside the main
                // ones; otherwise quiet emission is switched off first.
                if (isAdditive)
                {
                    EnableMainSystems();
                    EnableQuietSystems();
                }
                else
                {
                    DisableQuietSystems();
                    EnableMainSystems();
                }
                // Both stored positions are the zero vector, so Enable and Quiet move the object
                // to its parent's origin.
                this.gameObject.transform.localPosition = m_partSyst1Pos;
                break;

            case State.Quiet:
                DisableMainSystems();

                EnableQuietSystems();

                this.gameObject.transform.localPosition = m_partSyst2Pos;

				break;

            // Disabled only stops the main systems; the quiet systems keep their previous emission
            // setting.
            case State.Disabled:
                DisableMainSystems();
				break;
						
		}
	}

    private void DisableQuietSystems()
    {
        foreach (ParticleSystem par in quietSystems)
        {
            par.enableEmission = false;
        }
       
    }

    private void EnableQuietSystems()
    {
        foreach (ParticleSystem par in quietSystems)
        {
            par.enableEmission = true;
        }
    }

    private void DisableMainSystems()
    {
        foreach (ParticleSystem par in mainSystems)
        {
            par.enableEmission = false;
        }
    }

    private void EnableMainSystems()
    {
        foreach (ParticleSystem par in mainSystems)
        {
            par.enableEmission = true;
        }
    }

    internal void PlayDiveSplash()
    {
        diveSFX.Play();
    }

}
