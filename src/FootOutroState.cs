/*
 * Runs the outro phase of the foot game. On entry it activates the outro camera and its animator,
 * shows the intro panel and then the outro panel when a HUD manager exists, and notifies
 * FootGameMode. Tick returns the default transition until waitBeforResultTimer seconds have
 * accumulated, then defers to the base OutroState. Exit rewinds and stops the camera animation,
 * hides the other camera and notifies the game mode.
 */
using UnityEngine;

internal class FootOutroState : OutroState
{
    public GameObject cameraMover;

    public Camera cameraToActivate;
    public Camera cameraToDeactivate;

    public float waitBeforResultTimer = 1.0f;
    private float currentTimer = 0.0f;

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
        
        if (HudManager != null) {
            HudManager.ShowPanel(HudManager.IntroPanel);
        }
        
        cameraToActivate.gameObject.SetActive(true);
        cameraMover.GetComponent<Animator>().enabled = true;

        if (HudManager != null)
        {
            HudManager.ShowPanel(HudManager.OutroPanel);
        }

        fgm = this.GetComponent<FootGameMode>();
        fgm.OnOutroStateEnter();
        }

	internal override int Tick()
    {
        // Time is only added while it is below the wait, so once the wait is reached the base Tick
        // decides on every frame.
        if (currentTimer < waitBeforResultTimer)
        {
            currentTimer += UnityEngine.Time.deltaTime;
            return defaultTransition;
        }
        else
        {
            return base.Tick();
        }
    }

	internal override void OnExit()
        {
        base.OnExit ();

        if (cameraMover != null && cameraToDeactivate != null)
        {
            Animator CameraAnimator = cameraMover.GetComponent<Animator>();
            CameraAnimator.Play(CameraAnimator.GetCurrentAnimatorStateInfo(0).nameHash, 0, 0); //restore camera start position
            CameraAnimator.enabled = false;
            cameraToDeactivate.gameObject.SetActive(false);
        }
        fgm.OnOutroStateExit();
        }

    /// <summary>
    /// Only this method zeroes currentTimer; Unity invokes a method named Reset when the component
    /// is reset in the editor, and OnEnter does not call it.
    /// </summary>
    private void Reset()
    {
        currentTimer = 0.0f;
    }
}
