using UnityEngine;

/// <summary>
/// A page of the menu, under MenuRoot. It shows its title when enabled, goes to another page by name,
/// and back on "ClickedBack".
/// </summary>
public class BasePanel : InputFreezer
{
    public string TitleLocKey;

    private MenuRoot mMenuRoot;

    internal MenuRoot MenuRootInstance
    {
        get
        {
            if (!mMenuRoot)
            {
                mMenuRoot = (MenuRoot)FindObjectOfType(typeof(MenuRoot));
            }
            return mMenuRoot;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        MenuRootInstance.MenuTitle.SendMessage("SetTitle", TitleLocKey);
    }

    public void GoToNextPage(string a_nextPage)
    {
        MenuRootInstance.GoToPage(gameObject, a_nextPage);
    }

    private void ClickedBack()
    {
        MenuRootInstance.GoBack(gameObject);
    }
}
