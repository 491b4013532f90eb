/*
 * Per-panel settings that HUDManager.ShowPanel reads when the panel is shown: which shared
 * overlays to enable, and an optional sound.
 */
using UnityEngine;

public class HUDPanel : InputFreezer
{
    //--------------------------------------------------------------
    public bool needMenuButton = true;
    public bool needMuteButton = true;
    public bool needCameraPreview = true;
    public bool needOverlayFeedbacks = true;
    public bool needCommonPanel = true;

    //--------------------------------------------------------------
    public string onEnableSound = string.Empty;
}
