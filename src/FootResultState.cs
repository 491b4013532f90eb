/*
 * Runs the result screen of the foot game. Entry activates the result camera and its animator and
 * notifies FootGameMode. Button handlers set flags that the next Tick consumes: going back queues
 * the menu game mode and returns -1, replaying returns TO_PLAY, and otherwise the base ResultState
 * decides. Exit rewinds the camera animation, hides the other camera and notifies the game mode.
 */
using UnityEngine;
using Common;

public class FootResultState : ResultState
{
    public GameObject cameraMover;

    public Camera cameraToActivate;
    public Camera cameraToDeactivate;

    public Animator resultPanelAnimator;

    private FootGameMode fgm;

    private bool replayGame = false;
    private bool backToMenu = false;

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

        fgm = this.GetComponent<FootGameMode>();
        fgm.OnResultStateEnter();
        }

	internal override int Tick()
    {
        // Each flag is cleared as it is read, so one press causes one transition; backToMenu is
        // checked first and wins if both flags are set.
        if (backToMenu)
        {
            ServiceLocator<GameContext>.Instance.GameModeMgr.QueueGameMode("MenuGameMode");
            backToMenu = false;
            return -1;
        }
        else if (replayGame)
        {
            replayGame = false;
            return (int)GameMode.TRANSITION.TO_PLAY;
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
        fgm.OnResultStateExit();
        }    

    public void OnPlayAgainButtonPressed()
    {
        // Plays the current change sound, then advances fgm.changeSound to the next one for the
        // following press.
        replayGame = true;
        bool played = ServiceLocator<GameContext>.Instance.SoundManager.PlayEvent(fgm.changeSound, true);
        fgm.changeSound = fgm.GetNextChangeSound(true);
    }
    private void OnPlayAgainButtonPressedPrivate()
    {
        replayGame = true;
        bool played = ServiceLocator<GameContext>.Instance.SoundManager.PlayEvent(fgm.changeSound, true);
        fgm.changeSound = fgm.GetNextChangeSound(true);
    }

	internal override void ShowResultPanel()
    {
        // The panel is shown on enter; without a linked animator it has no entrance.
        if (resultPanelAnimator)
        {
            resultPanelAnimator.SetTrigger("Display");
        }
    }
}
