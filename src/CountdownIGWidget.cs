using Common;
using UnityEngine;

/*
 * Script used for the countdown in-game widget
 * It turns the countdown into dark grey as soon as the game mode has been launched, and back.
 */
class CountdownIGWidget : MonoBehaviour
{

    public UISprite replayMaskBtnResultPanel;
    public UISprite replayMaskBtnPausePanel;
    private GameModeProgress mBuyData;
    private string mDefaultGameMode;

    void Awake()
    {
        mBuyData = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress();

        mDefaultGameMode = ServiceLocator<GameContext>.Instance.GameModeMgr.GetDefaultGameModeName();
    }

    // Update is called once per frame
	void Update ()
    {
	    //As soon as the game has launched, the countdown in-game will turn to dark grey
        if(mBuyData.IsUnlock())
        {
            if (replayMaskBtnPausePanel != null)
            {
                replayMaskBtnPausePanel.color = new Color(1f, 1f, 1f, 0f);
            }

            if (replayMaskBtnResultPanel != null)
            {
                replayMaskBtnResultPanel.color = new Color(1f, 1f, 1f, 0f);
            }
        }else
        {
            if(mBuyData.IsUnlock(mDefaultGameMode))
            {
                if (replayMaskBtnResultPanel != null)
                {
                    replayMaskBtnResultPanel.color = new Color(1f, 1f, 1f, 0f);
                }
            }else
            {
                if (replayMaskBtnResultPanel != null)
                {
                    replayMaskBtnResultPanel.color = new Color(128f / 255f, 128f / 255f, 128f / 255f, 1f);
                }
            }

            if (replayMaskBtnPausePanel != null)
            {
                replayMaskBtnPausePanel.color = new Color(128f / 255f, 128f / 255f, 128f / 255f, 1f);
            }
        }
	}
}
