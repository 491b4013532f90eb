/*
 * Moves one swimmer along its local z axis at the speed its race controller sets, plays its swim,
 * finish and placement animations, and keeps its splash effects in step with that speed. A
 * finish-line crossing calls OnFinishLineTrigger, which freezes the swimmer and reports to the
 * race game. The count the race game returns becomes the placement shown when the outro ends. For
 * the player-tagged swimmer, each frame also sends a normalized speed to the pool game mode.
 */
using Common;
using UnityEngine;

/// <summary>
/// PoolSwimmerMotor
/// </summary>
class PoolSwimmerMotor : ARacerMotor
{
    //--------------------------------------
    // Public/private
    //--------------------------------------

    //--------------------------------------
    // Inspector
    //--------------------------------------

    private int position;

    [SerializeField]
    public PoolSwimmerFXManager fxManager;

    private PoolPlayerController playerController;
    //--------------------------------------
    // GET / SET
    //--------------------------------------

    //--------------------------------------
    // MonoBehaviour
    //--------------------------------------

    void Start()
    {
        raceController = (IRaceController)GetComponent(typeof(IRaceController));
        if (raceController == null)
        {
            enabled = false;
            Debug.LogError("No IRaceController component found");
        }
        if (!fxManager)
        {
            enabled = false;
            Debug.LogError("No FX manager linked.");
        }
        PoolSwimmerAnimationEvent animEvent = GetComponentInChildren<PoolSwimmerAnimationEvent>();
        if (animEvent != null)
        {
            // Each arm splash from the animation plays the swimming sound at this swimmer.
            animEvent.OnArmSplashing += OnArmSplashing;
        }
        SeekAnimator ();
    }
	// Update is called once per frame
	void Update () {
        if (isFinished != true)
        {
		    // Translate uses local space, so the swimmer moves along its own forward axis.
		    // Finished swimmers stay put.
		    transform.Translate(new Vector3(0, 0, speed  * Time.deltaTime));

		    if(gameObject.tag.Equals("Player"))
		    {
			    // The controller is fetched on the first frame, so the speed display starts one
			    // frame later.
			    if (playerController == null)
			    {
				    playerController = GetComponent<PoolPlayerController>();
			    }
			    else if (playerController.enabled)
			    {
				    // Maps speed between the controller's base and max speeds to 0..1. With base
				    // 2, max 6 and speed 4, this gives 0.5.
				    float normalizedSpeed = (speed - playerController.baseSpeed) / (playerController.maxSpeed - playerController.baseSpeed);
				    ((PoolGameMode)raceGame).SetUiProgress(normalizedSpeed);
			    }
		    }
	    }
    }

    //--------------------------------------
	// Override
	//--------------------------------------
    internal override void EnableInput()
    {
        fxManager.SetState(PoolSwimmerFXManager.State.Enable);
        raceController.ActivateInput();
    }

    internal override void DisableInput()
    {
        raceController.DeactivateInput();
    }

	//--------------------------------------
    // Public
    //--------------------------------------

	/// <summary>
    /// Apply speed
	/// </summary>
	/// <param name="newSpeed">The new speed.</param>
	public void UpdateSpeed(float newSpeed)
	{
        // Ignored once finished, so a later speed update cannot move a swimmer who has crossed the
        // line.
        if (isFinished == false)
        {
            speed = newSpeed;
            racerAnimator.speed = speed;
            fxManager.SetSpeed(newSpeed);
        }
    }

    //--------------------------------------
    // Private
    //--------------------------------------
    private void SeekAnimator()
    {

        racerAnimator = GetComponentInChildren<Animator>();
        if (!racerAnimator)
        {
            Debug.LogError("No Animator found");
        }
    }

    internal void ResetSwimmer()
    {
        UpdateSpeed(0f);
        isFinished = false;
        // The animator speed follows swim speed, so it is set back to 1 after zeroing to let
        // non-swim animations play.
        racerAnimator.speed = 1f;
        fxManager.SetState(PoolSwimmerFXManager.State.Disabled);
        fxManager.SetSpeed(1f);
        DisableInput();
    }

    void OnArmSplashing()
    {
        int SFX_SPLASH = ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("SFX_Swimming", gameObject);
    }

    //--------------------------------------
    // Override
    //--------------------------------------

    public override void OnFinishLineTrigger()
    {
        // Speed must be zeroed before isFinished is set, because UpdateSpeed does nothing
        // afterwards. The animator then goes back to 1 so the finish animation plays at normal
        // rate.
        UpdateSpeed(0f);
        isFinished = true;
        racerAnimator.SetTrigger("Finished");
        racerAnimator.speed = 1f;
        fxManager.SetState(PoolSwimmerFXManager.State.Quiet);
        fxManager.SetSpeed(1f);
        // The returned count of finished racers is this swimmer's place; the first to touch gets
        // 1.
        position = raceGame.NotifyFinishLineTriggered(gameObject);
        DisableInput();
    }
    
    internal override void StartRace()
    {
        racerAnimator.SetTrigger("Diving");
    }

    internal override void EnterIntro()
    {
    }

    internal override void UpdatePlay()
    {
        EnableInput();
        racerAnimator.SetTrigger("Swimming");
    }
    internal override void EnterOutro()
    {
        DisableInput();
    }

    internal override void EnterResult()
    {
    }

    internal override void EnterPause()
    {
    }

    internal override void ExitIntro()
    {
    }

    internal override void ExitPlay()
    {
    }

    internal override void ExitOutro()
    {
        racerAnimator.enabled = false;
        racerAnimator.enabled = true;
        // Places 1 to 3 get their own triggers. A swimmer that never finished keeps 0 and, like
        // any higher number, plays Fourth.
        switch (position)
        {
            case 1:
                racerAnimator.SetTrigger("First");
                break;
            case 2:
                racerAnimator.SetTrigger("Second");
                break;
            case 3:
                racerAnimator.SetTrigger("Third");
                break;
            default:
                racerAnimator.SetTrigger("Fourth");
                break;
        }
        fxManager.SetState(PoolSwimmerFXManager.State.Disabled);
    }

    internal override void ExitResult()
    {
        // The swimmer resets only while the game mode still has a current state.
        if (raceGame.GetCurrentState() != null)
        {
            ResetSwimmer();
            racerAnimator.SetTrigger("Reset");
        }
    }

    internal override void ExitPause()
    {
    }
}
