/*
 * A carousel button for one language: BindData sets its flag sprite and keeps the language name,
 * and a centred click sends that name with SelectLanguage.
 */
using UnityEngine;

public class LanguageSelectionButton : CarouselButton
{
    private string mLanguageName;
    private UISprite mSprite;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void CenterButtonClicked()
    {
        MessageToSend = "SelectLanguage";
        // The name stays null until BindData runs.
        VariableToSend = mLanguageName;
    }

    /******************************/
    /*     Internal methods       */
    /******************************/

    internal void BindData(LanguageSelectionButtonData a_lData)
    {
        SetSprite(a_lData.FlagSpriteName);
        mLanguageName = a_lData.LanguageName;
    }
}
