using UnityEngine;

/// <summary>
/// AI swimmer: it swims at a randomised speed and boosts while the player is ahead by more than its
/// trigger range. Each boost is followed by a recovery before it can boost again. Speed changes go
/// out through SendMessage("UpdateSpeed"), so a component on this object must handle that message.
/// </summary>
public class PoolAIController : MonoBehaviour, IRaceController {
	// Logic of the AI
	///////////////////

	private float mCurrentSpeed, mBoostedSpeed; // Speeds that the AI can have

	// Values entered manually by the designer
	public float maxSpeed = 2.0f;
	public float minSpeed = 1.3f;
	public float maxBoostSpeed = 3.0f;
	public float minBoostSpeed = 2.3f;
	public float maxBoostDuration = 3.0f; // Time (in sec)
	public float minBoostDuration = 1.0f; // Time (in sec)
	public float maxRecoveryTime = 3.0f; // Time (in sec)
	public float minRecoveryTime = 1.0f; // Time (in sec)
	public float maxTriggerRange = 3.0f; // Distance
	public float minTriggerRange = -1.0f; // Distance
	public int 	 maxBoostCount = 1; 
	public int 	 minBoostCount = 5; 
	
	float mBoostDuration, mRecoveryTime, mTriggerRange; // Variables chosen by the AI
	int mBoostCount;
		
	// Tells whether the AI is using a boost or not
	private enum AIState {
		Idle 		= 0,
		Boosting	= 1,
		Recovering 	= 2 // Recovery after a boost
	}
	
	private float mRecoveryTimer; // Tells how long the recovery lasts.
	private float mBoostTimer; // Tells how long the boost lasts
	private AIState mActionState = AIState.Idle;
	private GameObject mPlayer;
			
	void Awake() {
		//nothing to do
	}
	
	// Use this for initialization
	void Start () {

		// Stats are rolled once at Start. The controller then stays off until ActivateInput.
		RandomizeStats();

		base.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		// The cycle runs Idle to Boosting to Recovering and back to Idle.
		if (mActionState == AIState.Boosting) {
					
			mBoostTimer += Time.deltaTime;
				
			// Did the boost end ?
			if ( mBoostTimer >= mBoostDuration) {
				
				StartRecovering();
			}
		}
		else if ( mActionState == AIState.Recovering) {
			mRecoveryTimer += Time.deltaTime;
			
			if (mRecoveryTimer >= mRecoveryTime) {
			
				StopRecovering();
			}
		}
		else {
			if ( ShouldUseBoost() ) {
				StartBoost();
			}
		}
	}
	
	bool ShouldUseBoost(){
		
		// Searches for the Player-tagged object on every idle frame, so one must exist in the
		// scene.
		float playerZ = GameObject.FindGameObjectWithTag("Player").transform.position.z;
		
		// Positive when the player is ahead along z. Player at 12 and AI at 9 gives 3, which
		// boosts only if mTriggerRange is below 3.
		float distanceToPlayer = playerZ - transform.position.z;
		
		if (distanceToPlayer > mTriggerRange && mBoostCount > 0) {
			return true;
		}
		return false;
	}


	#region IRaceController implementation

	public void ActivateInput ()
	{
		this.enabled = true;
		// Activation sets the boost count to maxBoostCount, replacing the value rolled in
		// RandomizeStats.
		mBoostCount = maxBoostCount;
		// Also returns the AI to Idle at its base speed.
		StopRecovering();
	}
	

	public void DeactivateInput ()
	{
		this.enabled = false;
	}

	#endregion
	void StartBoost(){
			
		mActionState = AIState.Boosting;
		
		mBoostCount--;
		
		mBoostTimer = 0.0f;
		
		SendMessage("UpdateSpeed", mBoostedSpeed);
	}

	
	void StartRecovering(){
		
		mActionState = AIState.Recovering;
		
		mRecoveryTimer = 0.0f;
		
		SendMessage("UpdateSpeed", mCurrentSpeed);
		
	}
	
	void StopRecovering() {
				
		mActionState = AIState.Idle;
				
		SendMessage("UpdateSpeed", mCurrentSpeed);
	}
	
	private void RandomizeStats(){
		
		mCurrentSpeed 		= Random.Range(minSpeed, maxSpeed);
		mBoostedSpeed 		= Random.Range(minBoostSpeed , maxBoostSpeed);
		mBoostDuration 		= Random.Range(minBoostDuration , maxBoostDuration);
		mRecoveryTime 		= Random.Range(minRecoveryTime , maxRecoveryTime);
		mTriggerRange 		= Random.Range(minTriggerRange , maxTriggerRange);
		mBoostCount			= Random.Range(minBoostCount , maxBoostCount);
	}
	
	
}
