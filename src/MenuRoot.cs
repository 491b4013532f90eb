using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu: its pages (the BasePanels under it) shown one at a time with the way back, its title and
/// exit button, and the GUI sounds that buttons ask for with "PlaySound".
/// </summary>
public class MenuRoot : MonoBehaviour
{
    public static bool CanNavigate = true;

    public GameObject ExitButtonObject;
    public GameObject MenuTitle;
    public string[] GuiSounds = { "SFX_Go", "SFX_Back" };
    public int SoundSourcesCount = 2;

    private readonly Stack<GameObject> mHistory = new Stack<GameObject>();
    private GUISoundManager mGuiSounds;

    private void Awake()
    {
        mGuiSounds = new GUISoundManager();
        mGuiSounds.Initiliaze(gameObject, SoundSourcesCount);
        Dictionary<string, string> sounds = new Dictionary<string, string>();
        foreach (string sound in GuiSounds)
        {
            sounds[sound] = "Sounds/" + sound;
        }
        mGuiSounds.AddSounds(sounds);
    }

    internal void GoToPage(GameObject a_from, string a_page)
    {
        foreach (BasePanel page in GetComponentsInChildren<BasePanel>(true))
        {
            if (page.name == a_page)
            {
                mHistory.Push(a_from);
                a_from.SetActive(false);
                page.gameObject.SetActive(true);
                return;
            }
        }
        Debug.LogError("No menu page " + a_page);
    }

    internal void GoBack(GameObject a_from)
    {
        if (mHistory.Count > 0)
        {
            a_from.SetActive(false);
            mHistory.Pop().SetActive(true);
        }
    }

    private void PlaySound(string a_soundName)
    {
        mGuiSounds.PlaySound(a_soundName);
    }
}
