/*
 * A plain class that adds a pool of audio sources to a parent, loads named clips from resources
 * and plays them round robin. Initiliaze must run before PlaySound.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUISoundManager
{
	private AudioSource[] Sources;

	private int Index;

	private Dictionary<string, AudioClip> Sounds = new Dictionary<string, AudioClip>();

	private void OnDestroy()
	{
		for (int i = 0; i < Sources.Length; i++)
		{
			if (Sources[i].isPlaying)
			{
				Sources[i].Stop();
			}
			Sources[i].clip = null;
		}
		foreach (KeyValuePair<string, AudioClip> sound in Sounds)
		{
			Resources.UnloadAsset(sound.Value);
		}
	}

	public void Initiliaze(GameObject Parent, int SourcesCount)
	{
		for (int i = 0; i < SourcesCount; i++)
		{
			Parent.AddComponent<AudioSource>();
		}
		// Reads back every source on the parent, including any it already had.
		Sources = Parent.GetComponents<AudioSource>();
		for (int j = 0; j < Sources.Length; j++)
		{
			if (Sources[j])
			{
				Sources[j].bypassEffects = true;
				Sources[j].loop = false;
				Sources[j].playOnAwake = false;
			}
		}
	}

	public void AddSounds(Dictionary<string, string> SoundsList)
	{
		foreach (KeyValuePair<string, string> sound in SoundsList)
		{
			AudioClip clip = (AudioClip)Resources.Load(sound.Value);
			if (clip != null)
			{
				// Missing resources are skipped; a repeated key makes Dictionary.Add throw.
				Sounds.Add(sound.Key, clip);
			}
		}
	}

	public void PlaySound(string SoundName)
	{
		if (!Sounds.ContainsKey(SoundName))
		{
			return;
		}
		if (Sources[Index].isPlaying)
		{
			Sources[Index].Stop();
		}
		Sources[Index].clip = Sounds[SoundName];
		Sources[Index].SetCategoryVolume(AudioCategory.Gui);
		Sources[Index].Play();
		// Cycles through the pool: with 3 sources, successive plays use 0, 1, 2, then stop and
		// reuse 0.
		Index = (Index + 1) % Sources.Length;
	}
}
