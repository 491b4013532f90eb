/*
 * Pause screen that, when enabled, toggles one layer in the HUD camera's culling mask and
 * deactivates a list of cameras, then reverses both when disabled. HUDManager sets
 * suppressCameraToggle during its buy flow so that both steps are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : HUDPanel
{
    //___________________________________________
    public List<Camera> camerasToDeactive;
    public string layerToDeactive;

    public Camera HUDCamera;


    internal bool suppressCameraToggle;

    protected override void Awake()
    {
        base.Awake();
    }

    //-------------------------------------------------
    protected override void OnEnable()
    {
        base.OnEnable();
        if (!suppressCameraToggle)
        {
            // XOR flips the layer bit instead of setting it, so each enable must pair with a
            // disable under the same suppress value. The & 0x1F keeps the shift within 0 to 31.
            HUDCamera.cullingMask ^= 1 << (LayerMask.NameToLayer(layerToDeactive) & 0x1F);
            foreach (Camera cam in camerasToDeactive)
            {
                cam.gameObject.SetActive(false);
            }
        }
    }

    private void OnDisable()
    {
        if (!suppressCameraToggle)
        {
            HUDCamera.cullingMask ^= 1 << (LayerMask.NameToLayer(layerToDeactive) & 0x1F);
            foreach (Camera cam in camerasToDeactive)
            {
                cam.gameObject.SetActive(true);
            }
        }
    }

}
