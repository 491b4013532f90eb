/*
 * Copies fog, ambient light, halo, flare and skybox values set in the inspector into Unity's
 * global RenderSettings, so a scene object can carry its own lighting setup. Awake applies them
 * when the object loads, and Reset repeats the same copy when the component is reset in the
 * editor.
 */
using UnityEngine;

public class CustomRenderSettings : MonoBehaviour
{
    #region Fog
    public bool Fog = false;
    public Color FogColor;
    public FogMode CustomFogMode;
    public float FogDensity;
    /// <summary>
    /// Unity uses the start and end distances only when the fog mode is Linear; FogDensity applies
    /// to the exponential modes.
    /// </summary>
    public float LinearFogStart = 0.0f;
    public float LinearFogEnd;
    #endregion

    #region Ambient
    public Color AmbientLight;
    #endregion

    #region Skybox
    /// <summary>
    /// If this is left null, the scene ends up with no skybox, because Awake assigns it without any
    /// check.
    /// </summary>
    public Material SkyboxMaterial = null;
    #endregion

    #region Halo & Flare
    public float HaloStrength;
    public float FlareStrength;
    #endregion
    void Awake()
    {
        RenderSettings.fog = Fog;
        RenderSettings.fogColor = FogColor;
        RenderSettings.fogMode = CustomFogMode;
        RenderSettings.fogDensity = FogDensity;
        RenderSettings.fogStartDistance = LinearFogStart;
        RenderSettings.fogEndDistance = LinearFogEnd;

        RenderSettings.ambientLight = AmbientLight;
        RenderSettings.haloStrength = HaloStrength;
        RenderSettings.flareStrength = FlareStrength;
        RenderSettings.skybox = SkyboxMaterial;
    }


    void Reset()
    {
        RenderSettings.fog = Fog;
        RenderSettings.fogColor = FogColor;
        RenderSettings.fogMode = CustomFogMode;
        RenderSettings.fogDensity = FogDensity;
        RenderSettings.fogStartDistance = LinearFogStart;
        RenderSettings.fogEndDistance = LinearFogEnd;

        RenderSettings.ambientLight = AmbientLight;
        RenderSettings.haloStrength = HaloStrength;
        RenderSettings.flareStrength = FlareStrength;
        RenderSettings.skybox = SkyboxMaterial;
    }
}
