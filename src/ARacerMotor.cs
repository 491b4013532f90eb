using UnityEngine;

/// <summary>
/// A racer motor.
/// </summary>
abstract class ARacerMotor : MonoBehaviour
{
    //--------------------------------------
    // Public/private
    //--------------------------------------

    //--------------------------------------
    // Protected
    //--------------------------------------

    /// <summary>
    /// The animator.
    /// </summary>
    protected Animator racerAnimator;

    /// <summary>
    /// THe speed.
    /// </summary>
    protected float speed;

    /// <summary>
    /// The is finished bool.
    /// </summary>
    protected bool isFinished;

    /// <summary>
    /// The race controller.
    /// </summary>
    protected IRaceController raceController;

    /// <summary>
    /// The race game mode.
    /// </summary>
    protected ARaceGame raceGame;
	//--------------------------------------
	// Get / Set
	//--------------------------------------
	
	/// <summary>
    /// Gets the animator
	/// </summary>
	/// <value>The animator.</value>
	public Animator animator
	{
		get
		{
			return racerAnimator;
		}
	}

    /// <summary>
    /// Gets the race game mode
    /// </summary>
    /// <value>The race game mode</value>
    internal ARaceGame RaceGame
    {
        set
        {
            raceGame = value;
        }
        get
        {
            return raceGame;
        }
    }

    /// <summary>
    /// Gets the speed
    /// </summary>
    /// <value>The speed</value>
    internal float Speed
    {
        get
        {
            return speed;
        }
    }

    /// <summary>
    /// Called when the racer crosses the finish line.
    /// </summary>
    public abstract void OnFinishLineTrigger();

    /// <summary>
    /// Enables the racer input.
    /// </summary>
    internal abstract void EnableInput();

    /// <summary>
    /// Disables the racer input.
    /// </summary>
    internal abstract void DisableInput();

    /// <summary>
    /// Raises the race start event.
    /// </summary>
    internal abstract void StartRace();

    /// <summary>
    /// Raises the game mode play intro state enter event.
    /// </summary>
    internal abstract void EnterIntro();

    /// <summary>
    /// Raises the game mode play play state enter event.
    /// </summary>
    internal abstract void UpdatePlay();

    /// <summary>
    /// Raises the game mode play outro state enter event.
    /// </summary>
    internal abstract void EnterOutro();

    /// <summary>
    /// Raises the game mode play result state enter event.
    /// </summary>
    internal abstract void EnterResult();

    /// <summary>
    /// Raises the game mode play pause state enter event.
    /// </summary>
    internal abstract void EnterPause();

    /// <summary>
    /// Raises the game mode play intro state exit event.
    /// </summary>
    internal abstract void ExitIntro();

    /// <summary>
    /// Raises the game mode play play state exit event.
    /// </summary>
    internal abstract void ExitPlay();

    /// <summary>
    /// Raises the game mode play outro state exit event.
    /// </summary>
    internal abstract void ExitOutro();

    /// <summary>
    /// Raises the game mode play result state exit event.
    /// </summary>
    internal abstract void ExitResult();

    /// <summary>
    /// Raises the game mode play pause state exit event.
    /// </summary>
    internal abstract void ExitPause();

    /// <summary>
    /// Sets the speed.
    /// </summary>
    /// <param name="newSpeed">The new speed.</param>
    internal virtual void ApplySpeed(float newSpeed)
    {
        if (isFinished == false)
        {
            speed = newSpeed;
            racerAnimator.speed = speed;
        }
    }
}
