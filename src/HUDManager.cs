using System.Collections.Generic;
using UnityEngine;
using Common;

/// <summary>
/// Management of the hud <para />
/// </summary>
public class HUDManager : MonoBehaviour
{
    public delegate void OnGameCustomExit();

    //--------------------------------------------------------------
    public GameObject HUDPanel;
    public GameObject TutorialPanel;
    public GameObject CalibrationPanel;
    public GameObject IntroPanel;
    public GameObject PausePanel;
    public GameObject OutroPanel;
    public GameObject ResultPanel;
    public GameObject buyPanel;
    public GameObject buyProcessPanel;
    public GameObject verificationPanel;
    public GameObject OverlayFeedbackPanel;
    public GameObject RatingPanel;
    public GameObject CommonPanel;

    public GameObject MuteButton;

    public GameObject MenuButton;

    public GameObject CameraPreview;

    public UILabel ScoreLabel;

    public UILabel TimerLabel;
    public UISprite[] Hps;

    //-------------------------------------------------

    GameMode m_GameMode;

    bool m_Continue;

    List<GameObject> m_panelsOpened = new List<GameObject>();

    OnGameCustomExit eOnGameCustomExit;

    GameModeProgress unlockMgr;
    string lastLandscape;

    //-------------------------------------------------

    public bool Continue
    {
        get
        {
            if (m_Continue)
            {
                m_Continue = false;
                return true;
            }
            return false;
        }
        protected set { }
    }

    //-------------------------------------------------

    void Awake()
    {
        m_GameMode = (GameMode)FindObjectOfType(typeof(GameMode));

        ShowPanel(null);

        SetOverlaysVisible(true);

        MotionTracker.OnOutOfBoundsHandler += OnOutOfBounds;
    }

    //-------------------------
    void Start()
    {
        unlockMgr = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress();
        lastLandscape = ServiceLocator<GameContext>.Instance.GameModeMgr.GetCurrentGameModeName();
    }

    //-------------------------------------------------
    void OnDestroy()
    {
        MotionTracker.OnOutOfBoundsHandler -= OnOutOfBounds;
    }

    //-------------------------------------------------
    void Update()
    {
#if !UNITY_EDITOR // the editor shall handle keydown itself
        if (Application.platform == RuntimePlatform.Android) // no hw key on ios
            if (!LoadingMgr.IsLoadingInProgress)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    TogglePause();
                }
            }
#endif
    }
    //-------------------------------------------------

    public void TogglePause()
    {
        if (m_GameMode)
        {
            if(m_GameMode.GetCurrentState().useInput)
            {
                if (!PausePanel.activeInHierarchy)
                {
                    Pause();
                }

                else
                {
                    Resume();
                }
            }
        }
    }
    
    //-------------------------------------------------

    void Pause()
    {
        if (m_GameMode)
        {
            if ((m_GameMode.GetCurrentState().useInput))
            {
                ShowPanel(null);

                if (PausePanel != null)
                {
                    PausePanel.SetActive(true);

                }
                m_GameMode.PauseGame();

            }
        }
    }

    void GoToCalibration()
    {
        ShowPanel(CalibrationPanel);
    }
    //-------------------------------------------------
    void Resume()
    {
        if (buyPanel != null)
        {
            if (m_panelsOpened.Contains(buyPanel))
            {
                m_panelsOpened.Remove(buyPanel);
                buyPanel.SetActive(false);

                if (verificationPanel != null)
                {
                    if (m_panelsOpened.Contains(verificationPanel))
                    {
                        bool bRes = m_panelsOpened.Remove(verificationPanel);
                        verificationPanel.SetActive(false);
                    }
                }
            }
        }

        if (m_GameMode)
        {
            ShowPanel(m_panelsOpened[m_panelsOpened.Count - 1]);
            m_GameMode.ResumeGame();
        }
    }

    //-------------------------------------------------
    internal void SetOverlaysVisible(bool a_bHideUseless)
    {
        ShowPanel(null);

        if (MenuButton)
            MenuButton.SetActive(false);

        if (a_bHideUseless)
        {
            if (CameraPreview)
                CameraPreview.SetActive(false);
        }

        if (a_bHideUseless)
        {
            if (OverlayFeedbackPanel)
                OverlayFeedbackPanel.SetActive(false);

        }

        if (a_bHideUseless)
        {
            if (CommonPanel)
                CommonPanel.SetActive(false);
        }

    }

    //-------------------------------------------------
    internal void ShowPanel(GameObject a_panelToDisplay)
    {
        if (a_panelToDisplay != null)
        {
            if (!IsEphemerical(a_panelToDisplay))
            {
                if (m_panelsOpened.Count == 0)
                {
                    m_panelsOpened.Add(a_panelToDisplay);

                }
                else
                {
                    if (m_panelsOpened.Count > 1 && a_panelToDisplay == m_panelsOpened[m_panelsOpened.Count - 2])
                    {
                        m_panelsOpened.RemoveAt(m_panelsOpened.Count - 1);
                    }
                    else if (a_panelToDisplay != m_panelsOpened[m_panelsOpened.Count - 1])
                        m_panelsOpened.Add(a_panelToDisplay);
                }

            }
        }

        if (HUDPanel)
            HUDPanel.SetActive(a_panelToDisplay == HUDPanel);


        if (CalibrationPanel)
            CalibrationPanel.SetActive(a_panelToDisplay == CalibrationPanel);

        if (verificationPanel)
            verificationPanel.SetActive(a_panelToDisplay == verificationPanel);
        if (buyPanel)
            buyPanel.SetActive(a_panelToDisplay == buyPanel);

        if (buyProcessPanel)
            buyProcessPanel.SetActive(a_panelToDisplay == buyProcessPanel);

        if (PausePanel)
            PausePanel.SetActive(a_panelToDisplay == PausePanel);

        if (ResultPanel)
            ResultPanel.SetActive(a_panelToDisplay == ResultPanel);

        if (RatingPanel)
            RatingPanel.SetActive(a_panelToDisplay == RatingPanel);



        if (IntroPanel)
            IntroPanel.SetActive(a_panelToDisplay == IntroPanel);

        if (OutroPanel)
            OutroPanel.SetActive(a_panelToDisplay == OutroPanel);

        if (TutorialPanel)
            TutorialPanel.SetActive(a_panelToDisplay == TutorialPanel);




        bool needMenuButton = false;
        bool needMuteButton = false;
        bool needCameraPreview = false;
        bool needOverlayFeedbacks = false;
        bool needCommonPanel = false;

        if (a_panelToDisplay != null)
        {
            HUDPanel comp = a_panelToDisplay.GetComponent<HUDPanel>();

            if (comp != null)
            {
                needMenuButton = comp.needMenuButton;
                needMuteButton = comp.needMuteButton;
                needCameraPreview = comp.needCameraPreview;
                needOverlayFeedbacks = comp.needOverlayFeedbacks;
                needCommonPanel = comp.needCommonPanel;

                if (!string.IsNullOrEmpty(comp.onEnableSound))
                    PlaySound(comp.onEnableSound);
            }
        }


        if (CameraPreview)
        {
            CameraPreview.SetActive(needCameraPreview);
        }

        if (MenuButton)
            MenuButton.SetActive(needMenuButton);

        if (MuteButton)
            MuteButton.SetActive(needMuteButton);

        if (OverlayFeedbackPanel)
            OverlayFeedbackPanel.SetActive(needOverlayFeedbacks);

        if (CommonPanel)
            CommonPanel.SetActive(needCommonPanel);

    }

    //-------------------------------------------------
    void Quit()
    {
        eOnGameCustomExit += ExitToQuit;
        AskGameExitConfirmation();
    }

    //-------------------------------------------------
    void ExitToQuit()
    {
        if (eOnGameCustomExit != null)
            eOnGameCustomExit -= ExitToQuit;


        ServiceLocator<GameContext>.Instance.SoundManager.StopAll();

        LoadGameMode("MenuGameMode");
    }

    //-------------------------------------------------
    void Restart()
    {
        eOnGameCustomExit += ExitToRestart;
        AskGameExitConfirmation();

    }

    void ExitToRestart()
    {
        if (eOnGameCustomExit != null)
            eOnGameCustomExit -= ExitToRestart;


        LoadGameMode(ServiceLocator<GameContext>.Instance.GameModeMgr.GetCurrentGameModeName());
    }

    //-------------------------------------------------  
    internal void LoadGameMode(string a_GameModeToLoad)
    {
        if (m_GameMode != null)
        {
            m_GameMode.Unload();
        }

        ServiceLocator<GameContext>.Instance.GameModeMgr.QueueGameMode(a_GameModeToLoad);

    }

    public void GoToGameMode(string a_GameModeToLoad)
    {
        LoadGameMode(a_GameModeToLoad);
    }

    //-------------------------------------------------
    void AskGameExitConfirmation()
    {
        BKMessageBox.DisplayMessageBox(new BKMessageBoxData() { Type = BKMessageBoxType.MBT_YesNo, MessageBoxText = "HUD_EXIT_CONFIRMATION" });
        BKMessageBox.OnMessageBoxResult += OnExitResult;
    }

    //-------------------------------------------------
    void OnExitResult(BKMessageBoxResult Result)
    {
        if (Result == BKMessageBoxResult.MBR_Yes)
        {
            if (eOnGameCustomExit != null)
            {
                eOnGameCustomExit();
            }
        }
        else
        {
            eOnGameCustomExit = null;
        }

        BKMessageBox.OnMessageBoxResult -= OnExitResult;
    }

    //-------------------------------------------------
    internal void RequestContinue()
    {
        m_Continue = true;
    }

    //-------------------------------------------------
    void OnOutOfBounds(MotionTracker.EOutOfBoundType type)
    {
        if (type == MotionTracker.EOutOfBoundType.Idle)
        {
            GoToCalibration();
        }
    }

    //-------------------------------------------------
    void OnApplicationPause(bool _Pause)
    {
        MotionSkeleton.OnApplicationPause(_Pause);
        if (_Pause)
        {
            AudioListener.pause = true;
            Pause();
        }
        else
        {
            AudioListener.pause = false;
        }
    }

    //-------------------------------------------------
    void OnLifeChange(int hp)
    {
        if (Hps != null)
        {
            for (int i = 0; i < hp; i++)
            {
                if (Hps[i] != null)
                {
                    Hps[i].enabled = true;
                    TweenScale.Begin(Hps[i].gameObject, 1, Vector3.one);
                }

            }
        }

    }

    public void PlaySound(string SoundName)
    {
        int res = ServiceLocator<GameContext>.Instance.SoundManager.PostEvent(SoundName);
    }

    public void ExecuteOnReplay()
    {
        if (unlockMgr.IsUnlock(lastLandscape))
        {
            ExitToRestart();
        }
        else
        {

            PausePanel.GetComponent<PausePanel>().suppressCameraToggle = true;
            ShowPanel(buyPanel);
            buyPanel.GetComponent<HUDBuyPanel>().SetMessage("result");
        }
    }
    public void OnReplay()
    {
        if (unlockMgr.IsUnlock())
        {
            ExitToRestart();
        }
        else
        {
            PausePanel.GetComponent<PausePanel>().suppressCameraToggle = true;
            Pause();
            ShowPanel(buyPanel);
            buyPanel.GetComponent<HUDBuyPanel>().SetMessage("pause");
        }
    }

    void OnVerification()
    {
        PausePanel.GetComponent<PausePanel>().suppressCameraToggle = true;
        ShowPanel(verificationPanel);
    }

    public void OnBuy()
    {
        PausePanel.GetComponent<PausePanel>().suppressCameraToggle = true;
        ShowPanel(buyProcessPanel);
        ServiceLocator<GameContext>.Instance.BuyFullGame(OnBought, ExecuteOnBackFromEphemerical);
    }

    public void OnBought()
    {
        PausePanel.GetComponent<PausePanel>().suppressCameraToggle = false;
        Resume();
        ExitToRestart();
    }

    public void ExecuteOnBack()
    {
        PausePanel.GetComponent<PausePanel>().suppressCameraToggle = false;
        Resume();
    }

    public void ExecuteOnBackFromEphemerical()
    {
        ShowPanel(m_panelsOpened[m_panelsOpened.Count - 1]);
    }

    private bool IsEphemerical(GameObject a_panelToDisplay)
    {
        bool res = false;

        if (a_panelToDisplay == buyProcessPanel)
        {
            res = true;
        }
        else if (a_panelToDisplay == verificationPanel)
        {
            res = true;
        }


        return res;
    }
}
