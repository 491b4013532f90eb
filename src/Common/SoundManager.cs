using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Plays the game's sound events, each named after its clip under Resources/Sounds, on a pool of
    /// sources kept across levels, and keeps each AudioCategory's volume. Looping events are music:
    /// one plays at a time.
    /// </summary>
    internal class SoundManager
    {
        private readonly float[] mVolumes = { 0.8f, 1f, 1f, 1f };
        private readonly List<AudioSource> mSources = new List<AudioSource>();
        private GameObject mRoot;

        internal float GetVolume(AudioCategory a_category)
        {
            return a_category == AudioCategory.None ? 1f : mVolumes[(int)a_category];
        }

        /// <summary>
        /// Plays the event once, at the given object when there is one; answers the playing source's id, or -1.
        /// </summary>
        internal int PostEvent(string a_eventName, GameObject a_at = null)
        {
            return Play(a_eventName, false, a_at ? a_at.transform.position : Vector3.zero);
        }

        /// <summary>
        /// Plays the event, looping as music or once; a_stopOthers first stops the sounds that are not music.
        /// </summary>
        internal bool PlayEvent(string a_eventName, bool a_loop, bool a_stopOthers = false)
        {
            if (a_stopOthers)
            {
                Stop(false);
            }
            return Play(a_eventName, a_loop, Vector3.zero) >= 0;
        }

        /// <summary>
        /// Stops every sound.
        /// </summary>
        internal void StopAll()
        {
            Stop(true);
            Stop(false);
        }

        private void Stop(bool a_music)
        {
            foreach (AudioSource source in mSources)
            {
                if (source && source.loop == a_music)
                {
                    source.Stop();
                }
            }
        }

        private int Play(string a_eventName, bool a_loop, Vector3 a_position)
        {
            AudioClip clip = Resources.Load("Sounds/" + a_eventName) as AudioClip;
            if (!clip)
            {
                return -1;
            }
            if (!mRoot)
            {
                mRoot = new GameObject("SoundManager");
                Object.DontDestroyOnLoad(mRoot);
                mSources.Clear();
            }
            if (a_loop)
            {
                Stop(true);
            }
            int id = mSources.FindIndex(s => !s.isPlaying);
            if (id < 0)
            {
                GameObject sourceObject = new GameObject("Source" + mSources.Count);
                sourceObject.transform.parent = mRoot.transform;
                mSources.Add(sourceObject.AddComponent<AudioSource>());
                id = mSources.Count - 1;
            }
            AudioSource source = mSources[id];
            source.transform.position = a_position;
            source.clip = clip;
            source.loop = a_loop;
            source.SetCategoryVolume(a_loop ? AudioCategory.Music : AudioCategory.Sfx);
            source.Play();
            return id;
        }
    }
}
