using Common;
using UnityEngine;

public static class AudioSourceExtensions
{
    /// <summary>
    /// Sets the source's volume to its category's.
    /// </summary>
    public static void SetCategoryVolume(this AudioSource a_source, AudioCategory a_category)
    {
        a_source.volume = ServiceLocator<GameContext>.Instance.SoundManager.GetVolume(a_category);
    }
}
