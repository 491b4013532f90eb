/*
 * A carousel of the localization languages with the current one placed first.
 * InitializeElementList builds the entries, and SetButton binds them to buttons and previews the
 * language in the centre slot. SelectLanguage applies and saves the choice, then leaves through
 * the default game mode. The exit button is hidden while the player chooses and is shown again
 * only after a selection.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class LanguageSelectionPanel : CarouselBase
{
    private List<LanguageSelectionButtonData> mElementList = new List<LanguageSelectionButtonData>();

    protected override void InitializeElementList()
    {
        // Disable exit button because we don't want to exit app before seletion of language(could have no effect)
        MenuRootInstance.ExitButtonObject.SetActive(false);

        // Get Language
        string lcurrentLanguage = Localization.instance.currentLanguage;

        LanguageSelectionButtonData lLanguageSelectionButtonData = null;

        // Find the device Language
        int lcurrentLanguageIndex = -1;
        // Finds the index of the current language. If none matches, the index stays -1 and no
        // entry is moved to the front.
        for( int i = 0; i < Localization.instance.languages.Length; i++ )
        {
            if( Localization.instance.languages[i].name == lcurrentLanguage )
            {
                lcurrentLanguageIndex = i;
                break;
            }
        }

        if( lcurrentLanguageIndex >= 0 )
        {
            lLanguageSelectionButtonData = new LanguageSelectionButtonData();

            // Set Default label
            Localization.instance.currentLanguage = Localization.instance.languages[lcurrentLanguageIndex].name;
            lLanguageSelectionButtonData.LanguageName = Localization.instance.languages[lcurrentLanguageIndex].name;
            lLanguageSelectionButtonData.FlagSpriteName = Localization.instance.Get("Flag");

            // Set List
            mElementList.Add(lLanguageSelectionButtonData);
        }

        for( int i = 0; i < Localization.instance.languages.Length; i++ )
        {
            if( i != lcurrentLanguageIndex )
            {
                lLanguageSelectionButtonData = new LanguageSelectionButtonData();

                Localization.instance.currentLanguage = Localization.instance.languages[i].name;
                lLanguageSelectionButtonData.LanguageName = Localization.instance.languages[i].name;
                lLanguageSelectionButtonData.FlagSpriteName = Localization.instance.Get("Flag");

                // Set List
                mElementList.Add(lLanguageSelectionButtonData);
            }
        }

        // Restores the language that was active before, since the loop leaves the last language in
        // the list set as current.
        Localization.instance.currentLanguage = lcurrentLanguage;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    /******************************/
    /*     Carousel Virtual Methods       */
    /******************************/

    protected override int GetElementCount()
    {
        return mElementList.Count;
    }

    protected override void SetButton(int ButtonIndex, int CurrentElement)
    {
        // Slots beyond the end of the list are left unbound.
        if( CurrentElement < mElementList.Count )
        {
            ((LanguageSelectionButton)Buttons[ButtonIndex]).BindData(mElementList[CurrentElement]);

            // in the case of the Slot the the first language in the list
            if( ButtonIndex == 2 )
            {
                // Button slot 2 counts as the selected one: its language becomes current as a
                // preview and the title is sent again. This happens only when a language store
                // exists, and nothing is saved here.
                LanguageStore lSaveDataMain = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetLanguageStore();

                if( null != lSaveDataMain )
                {
                    Localization.instance.currentLanguage = mElementList[CurrentElement].LanguageName;

                    if(MenuRootInstance.MenuTitle != null)
                    {
                        MenuRootInstance.MenuTitle.SendMessage("SetTitle", TitleLocKey);
                    }
                }
            }
        }
    }

    /******************************/
    /*     Internal methods       */
    /******************************/
    internal void SelectLanguage(string a_selectedLanguage)
    {
        Localization.instance.currentLanguage = a_selectedLanguage;

        LanguageStore lSaveDataMain = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetLanguageStore();
        if( lSaveDataMain != null )
        {
            // Unlike the preview in SetButton, this saves the choice and synchronizes the save
            // data when a store exists.
            lSaveDataMain.SetData( a_selectedLanguage );
            ServiceLocator<GameContext>.Instance.GlobalDataMgr.SynchronizeSaveData();
        }

        // The exit button hidden during initialization becomes available again only here, after a
        // choice.
        MenuRootInstance.ExitButtonObject.SetActive(true);

        ServiceLocator<GameContext>.Instance.GameModeMgr.QueueGameMode( ServiceLocator<GameContext>.Instance.GameModeMgr.GetDefaultGameModeName() );
    }
}
