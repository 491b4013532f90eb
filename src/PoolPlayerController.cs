/*
 * Turns player body activity into swimming speed. Each frame while enabled, it smooths a stored
 * activity level toward MotionSkeleton's global activity, caps it so the computed speed stays at
 * or below maxSpeed, and sends baseSpeed plus activity times the multiplier to the
 * PoolSwimmerMotor. When the activity sequence reports completion, activity input reads as zero
 * for cheatPenaltyDuration seconds while the race game shows a warning; then the sequence is reset
 * and the warning cleared.
 */
using UnityEngine;

public class PoolPlayerController : MonoBehaviour, IRaceController
{
	// Pour la map de Pool
	public MotionSequence activitySequence;
    public float cheatPenaltyDuration = 1.0f;
	public float activitySpeedMultiplier = 50.0f;
	public float baseSpeed = 0.4f;
	public float maxSpeed = 5.0f;

	public float _chargeRate = 0.0045f;
	public float _dischargeRate = 0.03f;

    private float _currentActivity = 0.0f;
	private float _currentActivitySpeedMultiplier;
    private PoolSwimmerMotor    swimmerMotor;

    private float _cheatPenaltyTimer;

	// Use this for initialization
	void Awake () 
	{
		// The handler is subscribed in Awake and removed in OnDestroy, so the sequence keeps no
		// handler after this object is destroyed.
		activitySequence.sequenceDone += OnCheatEnter;
    }

	void Start () 
	{
		_currentActivitySpeedMultiplier = activitySpeedMultiplier;
		swimmerMotor = GetComponent<PoolSwimmerMotor>();
        base.enabled = false;
	}

	void OnDestroy()
	{
		activitySequence.sequenceDone -= OnCheatEnter;
	}
	
    void OnCheatEnter()
    {
        _cheatPenaltyTimer = cheatPenaltyDuration;
        swimmerMotor.RaceGame.ToggleActivityWarning(true);
    }

    void OnCheatExit()
    {
        activitySequence.Reset(true);
        swimmerMotor.RaceGame.ToggleActivityWarning(false);
    }

	// Update is called once per frame
	void Update () 
	{
	    UpdateActivity();

		swimmerMotor.UpdateSpeed(baseSpeed + (_currentActivity * _currentActivitySpeedMultiplier));
	}

	private void UpdateActivity()
	{
        float globalActivity = 0.0f;
        // A nonzero penalty timer means a penalty is running; activity then stays zero, so the
        // stored level discharges toward zero.
        if (_cheatPenaltyTimer == 0.0f)
        {            
            globalActivity = MotionSkeleton.getGlobalActivity();
        }
        else
        {
            _cheatPenaltyTimer -= Time.deltaTime;
            if (_cheatPenaltyTimer < 0.0f)
            {
                _cheatPenaltyTimer = 0.0f;
                OnCheatExit();
            }
        }

		// Rising and falling use different lerp factors. With the defaults, going from 0.3 toward
		// 1.0 moves 0.0045 of the gap per frame (to about 0.30315), while dropping toward 0 moves
		// 0.03 of the gap.
		if (globalActivity > _currentActivity)
		{
			ChargeActivity(globalActivity);
		}
		else
		{
			DischargeActivity(globalActivity);
		}

		// With base 0.4, max 5 and multiplier 50, activity is capped at 4.6/50 = 0.092, so the
		// speed tops out at 5.
		if (_currentActivity * _currentActivitySpeedMultiplier > maxSpeed - baseSpeed)
		{
			_currentActivity = (maxSpeed - baseSpeed) / _currentActivitySpeedMultiplier;
		}
	}

	#region IRaceController implementation

	public void ActivateInput ()
	{
		this.enabled = true;
		// The starting level is capped on the first Update if it exceeds the speed limit.
		_currentActivity = 0.3f;
	}

	
	public void DeactivateInput ()
	{
		this.enabled = false;
		ResetVariables();
	}

	#endregion

	private void ChargeActivity(float a_targetActivity)
	{
		_currentActivity = Mathf.Lerp(_currentActivity, a_targetActivity, _chargeRate);
	}

	private void DischargeActivity(float a_targetActivity)
	{
		_currentActivity = Mathf.Lerp(_currentActivity, a_targetActivity, _dischargeRate);
	}
	
	private void ResetVariables()
	{
		_currentActivity = 0.0f;
	}
}
