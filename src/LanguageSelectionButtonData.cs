/*
 * A plain holder pairing a language name with the flag sprite name shown for it.
 */
using UnityEngine;

public class LanguageSelectionButtonData
{
    /******************************/
    /*     Attributes             */
    /******************************/

    internal string LanguageName;
    internal string FlagSpriteName;
}
