/*
 * Shows one tab's content at a time. DisplaySelection, which TabSelection also reaches through an
 * upward message, marks the given tab selected and every other tab in allTab unselected. Awake
 * selects the first tab.
 */
using UnityEngine;

class TabManager : MonoBehaviour
{
    public UIPanel container;
    public TabSelection[] allTab;
    public TabSelection moreGamesTab;

    private void Awake()
    {
        if (allTab == null || allTab.Length < 1)
            return ;

        DisplaySelection(allTab[0]);
    }


    public void DisplaySelection(TabSelection a_tabSelector)
    {
        if (allTab == null)
            return;

        for(int i = 0 ; i < allTab.Length ; ++i)
        {
            TabSelection current = allTab [i];
            // The comparison is by reference, so a tab missing from allTab leaves every listed tab
            // unselected.
            if (current == a_tabSelector) {
                SetStateTabSelector (current, true);
            } else {
                SetStateTabSelector (current, false);
            }
        }
    }

    void SetStateTabSelector(TabSelection a_tabSelector, bool a_show)
    {
        a_tabSelector.SetSelected (a_show);
    }

    /******************************/
    /*     Internal methods       */
    /******************************/

    internal void ShowMoreGamesTab()
    {
        DisplaySelection(moreGamesTab);
    }

    internal void ShowFirstTab()
    {
        // Unlike Awake, this does not check allTab, so a null or empty array throws.
        DisplaySelection(allTab[0]);
    }
}
