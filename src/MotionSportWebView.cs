/*
 * A web view that loads Url and fits itself between four optional UI sprites. It uses the menu UI
 * root's camera to turn their world positions into screen-pixel margins. Until a load succeeds,
 * each enable registers the callbacks, finds the camera and sets the margins. Each enable reloads
 * when nothing has loaded yet or Url has changed, then shows the view, and disabling hides it. The
 * load callbacks record success, so later enables skip the reload.
 */
using Common;
using Kogarasi.WebView;
using UnityEngine;

public class MotionSportWebView : WebViewBehavior, IWebViewCallback
{
    public string Url;

    public UISprite objOnLeft;
    public UISprite objOnTop;
    public UISprite objOnRight;
    public UISprite objOnBottom;

    public float margeLeft = 0f;
    public float margeTop = 0f;
    public float margeRight = 0f;
    public float margeBottom = 0f;

    /// <summary>
    /// The left margin is the screen x of the sprite's centre plus half its width plus margeLeft;
    /// with no sprite or camera it is margeLeft alone. For example, a centre at x 100, width 40 and
    /// marge 10 give 130.
    /// </summary>
    private int iMarginLeft { get {
            if(objOnLeft != null) {
                if (mRaycastFinderDummyPosCam != null) {
                    return (int)( mRaycastFinderDummyPosCam.WorldToScreenPoint(objOnLeft.gameObject.transform.position).x + objOnLeft.width / 2f + margeLeft);
                }
            }

            return (int)(margeLeft);
        } 
    }

    /// <summary>
    /// Top and right are measured from the far screen edge. For example, Screen.height 800, centre
    /// y 750, height 40 and marge 0 give 800 - 750 + 20 = 70.
    /// </summary>
    private int iMarginTop { get {
            if (objOnTop != null) {
                if (mRaycastFinderDummyPosCam != null) {
                    return (int)(Screen.height - mRaycastFinderDummyPosCam.WorldToScreenPoint(objOnTop.gameObject.transform.position).y + objOnTop.height / 2f + margeTop);
                }
            }

            return (int)(margeTop);
        } 
    }

    private int iMarginRight { get {
            if (objOnRight != null) {
                if (mRaycastFinderDummyPosCam != null) {
                    return (int)(Screen.width - mRaycastFinderDummyPosCam.WorldToScreenPoint(objOnRight.gameObject.transform.position).x + objOnRight.width / 2f + margeRight);
                }
            }

            return (int)(margeRight);
        } 
    }

    /// <summary>
    /// The bottom margin works like the left one, measured up from the screen's bottom edge.
    /// </summary>
    private int iMarginBottom { get {
            if (objOnBottom != null) {
                if (mRaycastFinderDummyPosCam != null) {
                    return (int)(mRaycastFinderDummyPosCam.WorldToScreenPoint(objOnBottom.gameObject.transform.position).y + objOnBottom.height / 2f + margeBottom);
                }
            }

            return (int)(margeBottom);
        } 
    }

    Camera mRaycastFinderDummyPosCam;
	
    bool mIsLoaded = false;

    string mLoadedURL = "";
    void OnEnable() {

        if (!mIsLoaded) {
            setCallback(this);

            // The camera is taken only when an MSMenuGameMode UI root is active; otherwise the
            // margins fall back to the marge values.
            if( ServiceLocator<GameContext>.Instance.GameModeMgr.ActiveUIRoot<MSMenuGameMode>() ) {
                mRaycastFinderDummyPosCam = ServiceLocator<GameContext>.Instance.GameModeMgr.ActiveUIRoot<MSMenuGameMode>().cam;
            }


            SetMargins(iMarginLeft, 
                       iMarginTop, 
                       iMarginRight, 
                       iMarginBottom);
        }

        if(mLoadedURL != Url || !mIsLoaded)
            LoadURL(Url);

        SetVisibility(true);
    }

    void OnDisable() {
        SetVisibility(false);
    }


    public void OnLoadStart(string url)
    {
    }

    public void OnLoadFinish(string url)
    {
        // The field Url, not the url argument, is recorded as the loaded address.
        mIsLoaded = true;
        mLoadedURL = Url;

    }

    public void OnLoadFail(string url)
    {
        // After a failed load, the next enable retries and also repeats the callback setup and the
        // margin calculation.
        mIsLoaded = false;
    }
}
