using UnityEngine;

/// <summary>
/// The menu's title: "SetTitle" shows the localized text of a page's title key.
/// </summary>
public class MenuTitleLabel : MonoBehaviour
{
    private void SetTitle(string a_locKey)
    {
        GetComponent<UILabel>().text = Localization.instance.Get(a_locKey);
    }
}
