/*
 * Runs the timed play session of the foot game and keeps its score. Entry enables input and the
 * play camera, then zeroes score, combo and timer and pushes them to the UI. Each Tick counts
 * toward playSessionTime, shows the remaining time and returns TERMINATED once that time is
 * reached. Collision callbacks change the score: a scored ball adds ballScore times a combo
 * multiplier that grows up to maxCombo, a junk hit subtracts a penalty clamped at zero and resets
 * the combo, and a goal by a Ball resets the combo.
 */
using UnityEngine;
using Common;

internal class FootPlayState : GamePlayState
{
    public Camera cameraToActivate;
    public Camera cameraToDeactivate;

    public float playSessionTime = 30.0f;

    public int ballScore = 10;
    public int maxCombo = 5;
    public int junkScorePenalty = 50;

    public UIRoot UIroot;

    private FootGameMode fgm;

    private int comboMultiplier = 1;
    private float timer = 0.0f;
    private int score = 0;

        internal override void OnEnter()
        {
        base.OnEnter ();

        useInput = true;

        if (cameraToActivate &&
            cameraToDeactivate)
        {
            //nothing to do
        }
        else
        {
            enabled = false;
            Debug.LogError("Unlinked properties");
        }

        fgm = this.GetComponent<FootGameMode>();
        cameraToActivate.gameObject.SetActive(true);
        // fgm must be fetched first because ResetState writes through fgm.uiManager.
        ResetState();
        fgm.OnPlayStateEnter();
        }

	internal override int Tick()
    {
        timer += UnityEngine.Time.deltaTime;

        if (timer >= playSessionTime)
        {
            // Shows exactly zero instead of a negative remainder on the final frame.
            fgm.uiManager.UpdateTimer(0.0f);
            return (int)GameMode.TRANSITION.TERMINATED;
        }
        else
        {
            fgm.uiManager.UpdateTimer(playSessionTime - timer);
            return (int)GameMode.TRANSITION.RUNNING;
        }
    }

	internal override void OnExit()
        {
        base.OnExit ();

        fgm.OnPlayStateExit();

        if (cameraToDeactivate != null)
        {
            cameraToDeactivate.gameObject.SetActive(false);
        }

        // If the state is left before the timer expires, no score is handed to the game mode.
        if (timer >= playSessionTime)   //SessionFinished
        {
            fgm.SetScore(score);
        }
        }

    public void OnGoal(GameObject _other)
    {
        if (_other.tag.Equals("Ball"))
        {
            comboMultiplier = 1;
            fgm.uiManager.UpdateComboLabel(comboMultiplier);
        }
    }

    internal void OnBallScored(GameObject _other)
    {
        // Points use the multiplier before it is raised. With ballScore 10 and maxCombo 5,
        // successive balls give 10, 20, 30, 40, 50, 50.
        score += ballScore * comboMultiplier;
        Vector3 vec = cameraToActivate.WorldToViewportPoint(fgm.goalKeeper.transform.position + Vector3.up);
        // Converts the viewport point one unit above the keeper into UI coordinates scaled by the
        // root's manual height, raised 100 units, for the floating text.
        Vector3 gotoPos = new Vector3(vec.x * cameraToActivate.aspect * UIroot.manualHeight, vec.y * UIroot.manualHeight + 100, 0);
        fgm.uiManager.DisplayFloatingText(ballScore * comboMultiplier, gotoPos);

        if (comboMultiplier < maxCombo)
        {
            comboMultiplier += 1;
        }

        fgm.uiManager.UpdateScore(score);
        fgm.uiManager.UpdateComboLabel(comboMultiplier);
        int sound = ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("SFX_Stop");
    }

    internal void OnJunkHit(GameObject _other)
    {
        score -= junkScorePenalty;
        // The score never goes below zero; for example, 30 minus a penalty of 50 becomes 0.
        if (score < 0)
        {
            score = 0;
        }

        comboMultiplier = 1;

        if (cameraToActivate != null)
        {
            cameraToActivate.GetComponent<CameraShaker>().DoShake(0.1f, 0.2f);
        }

        fgm.uiManager.UpdateScore(score);
        fgm.uiManager.UpdateComboLabel(comboMultiplier);

        int sound = ServiceLocator<GameContext>.Instance.SoundManager.PostEvent("SFX_Impact", fgm.goalKeeper);
        Vector3 vec = cameraToActivate.WorldToViewportPoint(fgm.goalKeeper.transform.position + Vector3.up);
        Vector3 gotoPos = new Vector3(vec.x * cameraToActivate.aspect * UIroot.manualHeight, vec.y * UIroot.manualHeight + 100, 0);
        fgm.uiManager.DisplayFloatingText(-junkScorePenalty, gotoPos);
    }

    internal void ResetState()
    {
        score = 0;
        comboMultiplier = 1;
        timer = 0.0f;
        fgm.uiManager.UpdateScore(score);
        fgm.uiManager.UpdateComboLabel(comboMultiplier);
    }

    public void OnReplayButtonPressed()
    {
        ServiceLocator<GameContext>.Instance.GameModeMgr.QueueGameMode("FootGameMode");
    }
}
