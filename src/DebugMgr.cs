/// <summary>
/// Debug options of the game. The loading screen shortcut skips the loading screen's minimum duration.
/// </summary>
public class DebugMgr
{
    private static DebugMgr sInstance;

    public bool LoadingScreenShortcut;

    public static DebugMgr Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new DebugMgr();
            }
            return sInstance;
        }
    }

    public bool IsLoadingScreenShortcut()
    {
        return LoadingScreenShortcut;
    }
}
