/*
 * Runs the intro phase of the foot game. On entry it switches on the intro camera and its
 * animator, zeroes the timer and notifies the FootGameMode on the same GameObject. Each Tick
 * advances the timer and, once the camera delay has passed, drives a countdown through that game
 * mode. It returns RUNNING after the camera, countdown and start delays have all elapsed. On exit
 * it rewinds the camera animation, hides the other camera and clears the countdown display.
 */
using UnityEngine;

internal class FootIntroState : IntroState
{
    public GameObject cameraMover;
    public Camera cameraToActivate;
    public Camera cameraToDeactivate;
    public float cameraAnimDelay = 3.0f;
    public float startAnimDelay = 1.0f;

    public int countdownDelay = 5;

    private int currentCountdown = 0;
    private float timer = 0.0F;

    private FootGameMode fgm;

    internal override void OnEnter()
        {
        base.OnEnter ();

        if (cameraMover &&
            cameraToActivate &&
            cameraToDeactivate)
        {
            //nothing to do
        }
        else
        {
            enabled = false;
            Debug.LogError("Unlinked properties");
        }
        cameraToActivate.gameObject.SetActive(true);
        cameraMover.GetComponent<Animator>().enabled = true;
        ResetVariables();
        fgm = GetComponent<FootGameMode>();
        fgm.OnIntroStateEnter();
        }

	internal override int Tick()
    {
        timer += UnityEngine.Time.deltaTime;
        if (IsIntroFinished())
        {
            return (int)GameMode.TRANSITION.RUNNING;
        }
        // The countdown value is the delay minus the seconds since the camera delay, plus one,
        // truncated. With delays 3 and 5, timer 3.5 gives (int)(5-0.5+1)=5 and timer 8.2 gives
        // (int)0.8=0, so Countdown receives 5 down to 0 and is called only when the number
        // changes.
        if (IsCountdownActive() && currentCountdown != (int)((countdownDelay) - (timer - cameraAnimDelay) + 1))
        {
            currentCountdown = (int)((countdownDelay) - (timer - cameraAnimDelay) + 1);
            fgm.Countdown(currentCountdown);
        }

        return defaultTransition;
    }

	internal override void OnExit()
        {
        base.OnExit ();

        if (cameraMover != null && cameraToDeactivate != null)
        {
            Animator CameraAnimator = cameraMover.GetComponent<Animator>();
            // Playing the current state hash at normalized time 0 jumps back to the first frame
            // before the animator is disabled.
            CameraAnimator.Play(CameraAnimator.GetCurrentAnimatorStateInfo(0).nameHash, 0, 0); //restore camera start position
            CameraAnimator.enabled = false;
            cameraToDeactivate.gameObject.SetActive(false);
        }
        // A value of -1 makes the UI hide the countdown sprite.
        fgm.Countdown(-1);
        fgm.OnIntroStateExit();
        }

    internal bool IsIntroFinished()
    {
        return (timer > (cameraAnimDelay + countdownDelay + startAnimDelay));
    }

    internal bool IsCountdownActive()
    {
        return (timer > (cameraAnimDelay));
    }

    private void ResetVariables()
    {
        timer = 0.0f;
    }
}
