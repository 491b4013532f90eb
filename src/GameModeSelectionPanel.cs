/*
 * A carousel of the launchable game modes, leaving out the default mode, with a buy button and
 * per-mode lock, high score or countdown display. InitializeElementList builds the list from the
 * mode manager. SetButton fills each button from that list and from the game mode progress data.
 * OnEnable and FixedUpdate keep the buy button and the menu refreshed. LoadNextGameMode sends the
 * chosen mode to the next menu page, and SelectLanguage clears the stored language before moving
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

public class GameModeSelectionPanel : CarouselBase
{
    /// <summary>
    /// Holds the mode names in launch order, without the default mode; SetButton indexes it by
    /// CurrentElement.
    /// </summary>
    private List<string> elementList = new List<string>();
    private string mDefaultGameMode = string.Empty;
    public string LocKey_Cooldown = "COOLDOWN";

    public GameObject BuyButton;

    protected override void Awake()
    {
        base.Awake();

        mDefaultGameMode = ServiceLocator<GameContext>.Instance.GameModeMgr.GetDefaultGameModeName();
    }

    protected override void OnEnable()
    {

        base.OnEnable();

        // The buy button is shown exactly when the overall progress is not unlocked, and SetActive
        // is called only when the current state differs.
        if (BuyButton.activeInHierarchy != !ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().IsUnlock())
        {
            BuyButton.SetActive(!ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().IsUnlock());
        }

        UpdateMenu(SelectedElementIndex);

        // trigger the camera permission if it is first time playing the game
        if (ServiceLocator<GameContext>.Instance.GameModeMgr.bFirstTimeLaunchGame)
        {
            MotionSkeleton.TriggerCameraPermission();
            ServiceLocator<GameContext>.Instance.GameModeMgr.bFirstTimeLaunchGame = false;
        }
    }

    /// <summary>
    /// This runs on every physics step while the panel is active, so the buy button and the
    /// countdown text written by SetButton keep up with unlock changes and passing time.
    /// </summary>
    void FixedUpdate()
    {
        if (BuyButton.activeInHierarchy != !ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().IsUnlock())
        {
            BuyButton.SetActive(!ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().IsUnlock());
        }

        UpdateMenu(SelectedElementIndex);
    }

    public void SelectLanguage(string nextMenu)
    {
        LanguageStore lSaveDataMain = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetLanguageStore();
        if( lSaveDataMain != null )
        {
            // Stores an empty language and saves it at once, so the saved choice is cleared. If
            // there is no language store, nothing is saved, but the page still changes to
            // nextMenu.
            lSaveDataMain.SetData("");
            ServiceLocator<GameContext>.Instance.GlobalDataMgr.SynchronizeSaveData();
        }

        GoToNextPage(nextMenu);
    }

    protected override void InitializeElementList()
    {
        // The list is cleared first so that running initialization again does not add duplicate
        // entries.
        elementList.Clear();

        string[] tLaunchableGameModes = ServiceLocator<GameContext>.Instance.GameModeMgr.GetLaunchableGameMode();

        for(int i = 0; i < tLaunchableGameModes.Length; ++i)
        {
            // The default mode is skipped. For example, launchable modes A, B and C with default A
            // give the list B, C.
            if(tLaunchableGameModes[i] != mDefaultGameMode)
            {
                elementList.Add(tLaunchableGameModes[i]);
            }
        }
    }

    protected override int GetElementCount()
    {
        if (elementList != null)
            return elementList.Count;

        return 0;
    }

    protected override void SetButton(int ButtonIndex, int CurrentElement)
    {
        // The cast assumes every carousel button is an MSMenuGameSelectionButton; any other button
        // type throws InvalidCastException.
        MSMenuGameSelectionButton SelectedButton = (MSMenuGameSelectionButton)Buttons[ButtonIndex];

        // Only these four mode names get unlock, score and countdown handling; any other name gets
        // the generic locked look.
        if (elementList[CurrentElement] == "PoolGameMode" || elementList[CurrentElement] == "FootGameMode" || elementList[CurrentElement] == "SkiGameMode" || elementList[CurrentElement] == "RunGameMode")
        {
            bool isGameModeUnlocked = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().IsUnlock(elementList[CurrentElement]);
            bool isUnlockTimeReached = ServiceLocator<GameContext>.Instance.GameModeMgr.GetLaunchableGameMode().Contains<string>(elementList[CurrentElement]);
            // A mode is playable when all modes are unlocked, or when it is itself unlocked and
            // still in the launchable list. Otherwise a mode that is not unlocked shows the lock,
            // and an unlocked mode missing from the launchable list shows a countdown.
            if (ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().IsUnlock() || (isUnlockTimeReached && isGameModeUnlocked))
            {
                // Indexing BuyDataMap throws KeyNotFoundException if the mode has no record.
                GameModeRecord lBuyData = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().BuyDataMap[elementList[CurrentElement]].lBuyData;
                SelectedButton.logoSprite.spriteName = "Menu_" + elementList[CurrentElement] + "_Logo";

                // An empty score collection means the mode was never played: the medal shrinks to
                // 0 by 0 and the label shows the localized no-highscore text.
                if (lBuyData.ScoreDatas.Count != 0)
                {
                    SelectedButton.highscoreMedal.spriteName = lBuyData.GetHighAchievementSpriteName();
					
					SelectedButton.highscoreMedal.width = 100;
					SelectedButton.highscoreMedal.height = 100;
					
					// Foot and Ski show the raw score stored under the MSMenuGameMode key, while
					// Pool and Run show the achievement text.
					if( elementList[CurrentElement] == "FootGameMode" || elementList[CurrentElement] == "SkiGameMode")
						SelectedButton.highscoreLabel.text = lBuyData.ScoreDatas["MSMenuGameMode"].ToString();
					else
						SelectedButton.highscoreLabel.text = lBuyData.GetHighAchievementText();
                }
                else
                {
					SelectedButton.highscoreMedal.width = 0;
					SelectedButton.highscoreMedal.height = 0;
					
                    SelectedButton.highscoreMedal.spriteName = "";
                    SelectedButton.highscoreLabel.text = Localization.instance.Get("MENU_NO_HIGHSCORE");
                }

                SelectedButton.CountdownGo.SetActive(false);
            }
            else if (!isGameModeUnlocked)
            {
                SelectedButton.highscoreMedal.spriteName = "";
                SelectedButton.highscoreLabel.text = Localization.instance.Get("MENU_LOCKED");
                SelectedButton.logoSprite.spriteName = "Menu_LockLogo" + elementList[CurrentElement];

                SelectedButton.CountdownGo.SetActive(false);
            }
            else
            {
                SelectedButton.logoSprite.spriteName = "Menu_LockLogo" + elementList[CurrentElement];
                SelectedButton.highscoreMedal.spriteName = "";

                // Only Hours, Minutes and Seconds are formatted, so whole days are dropped. For
                // example, 1 day 2 h 5 min 9 s shows as 2:05:09.
                TimeSpan lTimeLeft = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress().GetTimeUntilUnlockGameMode(elementList[CurrentElement]);

                SelectedButton.highscoreLabel.text = " ";

                SelectedButton.TimeLeftLabel.text = string.Format("{0:0}:{1:00}:{2:00}", lTimeLeft.Hours, lTimeLeft.Minutes, lTimeLeft.Seconds);
                SelectedButton.CountdownGo.SetActive(true);
            }
        }
        else
        {
            SelectedButton.titleLabel.text = "Others";
            SelectedButton.highscoreMedal.spriteName = "";
            SelectedButton.highscoreLabel.text = Localization.instance.Get("MENU_LOCKED");
            SelectedButton.logoSprite.spriteName = "MotionSport_titre";

        }

        // This runs for every branch. SetLabel receives the raw mode name, and the title uses a
        // localization key built from it; for example, PoolGameMode gives MENU_POOLGAMEMODE_NAME.
        SelectedButton.SetLabel(elementList[CurrentElement]);
        SelectedButton.titleLabel.text = Localization.instance.Get("MENU_" + elementList[CurrentElement].ToUpper() + "_NAME");
    }

    /******************************/
    /*     Internal methods       */
    /******************************/

    internal void LoadNextGameMode(string a_modeToLoad)
    {
        // Equals is called on the argument, so a null name throws. FaceCapture opens the face
        // capture page, the four sport modes open character customization, and any other name does
        // nothing.
        if (a_modeToLoad.Equals("FaceCapture"))
        {
            GoToNextPage("MenuFaceCapture");
        }
        else if (a_modeToLoad.Equals("PoolGameMode"))
        {
            GoToNextPage("MenuCharacterCustomization");
        }
        else if (a_modeToLoad.Equals("FootGameMode"))
        {
            GoToNextPage("MenuCharacterCustomization");
        }
        else if (a_modeToLoad.Equals("RunGameMode"))
        {
            GoToNextPage("MenuCharacterCustomization");
        }
        else if (a_modeToLoad.Equals("SkiGameMode"))
        {
            GoToNextPage("MenuCharacterCustomization");
        }
    }
}
