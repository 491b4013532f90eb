/*
 * A single tab: a click sends DisplaySelection with itself up the hierarchy, and SetSelected
 * switches the label and background between the normal and selected colours and shows or hides the
 * content panel.
 */
using UnityEngine;

class TabSelection : MonoBehaviour
{
    public UIPanel tab;
    public UILabel tabLabel;
    public UISprite tabBg;
    public UIPanel content;

    /// <summary>
    /// Unselected colours default to half-transparent white, and selected ones to opaque white.
    /// </summary>
    public Color tabFontColor = new Color(1, 1, 1, 0.5f);
    public Color tabBgColor = new Color(1, 1, 1, 0.5f);
    public Color tabFontColorSelected = new Color(1, 1, 1, 1f);
    public Color tabBgColorSelected = new Color(1, 1, 1, 1f);

    public void ClickOnTab()
    {
        SendMessageUpwards("DisplaySelection", this);
    }

    public void SetSelected(bool a_isSelected)
    {
        if (a_isSelected == true)
        {
            if(tabLabel != null)
                tabLabel.color = tabFontColorSelected;

            if (tabBg != null)
                tabBg.color = tabBgColorSelected;
        }
        else
        {
            if(tabLabel != null)
                tabLabel.color = tabFontColor;

            if (tabBg != null)
                tabBg.color = tabBgColor;
        }

        // content has no null check, unlike the label and background, so it must be assigned; both
        // its GameObject and its panel component are toggled.
        content.gameObject.SetActive(a_isSelected);
        content.enabled = a_isSelected;
    }
}
