using System;
using UnityEngine;

/// <summary>
/// The rider's sounds, on its child "Sounds": one-shot clips, the looping freewheel click scaled by
/// speed, and the grind loop, which plays only in frames that set its volume. GamePaused pauses them
/// all and resumes only those that were playing.
/// </summary>
[Serializable]
public class SoundScript : MonoBehaviour
{

	public AudioClip[] AllSounds;

	public AudioClip ClickSound;

	public AudioClip SlideSound;

	AudioSource oneSource;

	AudioSource clickSource;

	AudioSource slideSource;

	AudioSource[] sources;

	bool[] wasPlaying = new bool[3];

	bool paused;

	bool slideSet;

	public virtual void Awake()
	{
		oneSource = NewSource(null, false);
		clickSource = NewSource(ClickSound, true);
		slideSource = NewSource(SlideSound, true);
		sources = new AudioSource[] { oneSource, clickSource, slideSource };
	}

	AudioSource NewSource(AudioClip clip, bool loop)
	{
		AudioSource source = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.loop = loop;
		return source;
	}

	public virtual void LateUpdate()
	{
		// The grind sound stops in the first frame the rider no longer sets its volume.
		if (!slideSet && !paused && slideSource.isPlaying)
			slideSource.Stop();
		slideSet = false;
	}

	public virtual void OneSound(int index)
	{
		oneSource.clip = AllSounds[index];
		oneSource.Play();
	}

	public virtual void ClickLoop(bool on)
	{
		if (on && !clickSource.isPlaying)
			clickSource.Play();
		else if (!on && clickSource.isPlaying)
			clickSource.Stop();
	}

	public virtual void ClickSoundVol(float vol)
	{
		clickSource.volume = vol;
	}

	public virtual void SlideSoundVol(float vol)
	{
		slideSource.volume = vol;
		slideSet = true;
		if (!slideSource.isPlaying)
			slideSource.Play();
	}

	public virtual void GamePaused(bool pause)
	{
		if (pause == paused)
			return;
		paused = pause;
		for (int i = 0; i < sources.Length; i++)
		{
			if (pause)
			{
				wasPlaying[i] = sources[i].isPlaying;
				if (wasPlaying[i])
					sources[i].Pause();
			}
			else if (wasPlaying[i])
				sources[i].UnPause();
		}
	}
}
