/*
 * Plays a list of clips through the attached AudioSource and moves on to the next track once the
 * current clip's length has passed. SwitchSongAt holds the absolute Time.time at which Update
 * advances, and zero means no switch is scheduled. StopMusic and pausing clear it, while
 * PauseOrResumeMusic saves the remaining time and restores it on resume. PlaySong stores the track
 * index under "LastPlayedSong" in PlayerPrefs for ContinueFromLastSong. Fades run as coroutines
 * that change the volume by 0.4 per second and remember the starting volume so FadeIn can return
 * to it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang.Runtime.DynamicDispatching;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

[Serializable]
public class MusicScript : MonoBehaviour
{

	/// <summary>
	/// AllMusic and AllNames share the same index, and ShowName reads AllNames[LastPlayed], so
	/// AllNames needs an entry for every clip.
	/// </summary>
	public AudioClip[] AllMusic = new AudioClip[2];

	public String[] AllNames = new String[2];

	[HideInInspector]
	public bool Paused;

	[HideInInspector]
	public bool MusicDisabled;

	float TimeLeftWhenPaused;

	int LastPlayed;

	float ShowTime;

	float SwitchSongAt;

	AudioSource audioSource;

	float VolumeBeforeFade = 1;

	public virtual void Awake()
	{
		// Every playback method uses this cached source, so none of them may run before Awake.
		audioSource = (AudioSource)GetComponent(typeof(AudioSource));
	}

	public virtual void Update()
	{
		if ((SwitchSongAt > 0) && Time.time > SwitchSongAt)
		{
			PlayNextOrPrev(1);
		}
	}

	public virtual void StopMusic()
	{
		SwitchSongAt = 0;
		audioSource.Stop();
	}

	public virtual void PauseMusic()
	{
		audioSource.Pause();
	}

	public virtual void ResumeMusic()
	{
		if (MusicDisabled)
		{
			return;
		}
		if (!Paused)
		{
			audioSource.Play();
		}
	}

	public virtual void PauseOrResumeMusic()
	{
		if (!MusicDisabled)
		{
			Paused = !Paused;
			if (Paused)
			{
				// For example, if the clip is due to end at 130 and is paused at 100, 30 seconds
				// are kept; resuming at 200 schedules the switch for 230.
				TimeLeftWhenPaused = SwitchSongAt - Time.time;
				SwitchSongAt = 0;
				audioSource.Pause();
			}
			else
			{
				SwitchSongAt = Time.time + TimeLeftWhenPaused;
				audioSource.Play();
			}
		}
	}

	public virtual void PlayRandom()
	{
		audioSource.Stop();
		int song = UnityEngine.Random.Range(0, AllMusic.Length);
		int tries = 0;
		// Makes at most five retries to avoid repeating the last index; with a single clip no
		// other index exists, and the cap ends the loop.
		while (song == LastPlayed)
		{
			song = UnityEngine.Random.Range(0, AllMusic.Length);
			tries++;
			if (tries >= 5)
			{
				break;
			}
		}
		LastPlayed = song;
		PlaySong(LastPlayed);
	}

	public virtual void ContinueFromLastSong()
	{
		LastPlayed = PlayerPrefs.GetInt("LastPlayedSong", 2);
		PlayNextOrPrev(1);
	}

	public virtual void PlayNextOrPrev(int val)
	{
		// Wraps at both ends: with 4 clips, index 3 plus 1 becomes 0, and 0 minus 1 becomes 3.
		LastPlayed += val;
		if (LastPlayed < 0)
		{
			LastPlayed = AllMusic.Length - 1;
		}
		if (LastPlayed >= AllMusic.Length)
		{
			LastPlayed = 0;
		}
		PlaySong(LastPlayed);
		Paused = false;
	}

	public virtual void PlaySong(int val)
	{
		audioSource.clip = AllMusic[val];
		audioSource.Play();
		// Opens the three-second window in which ShowName returns the track's name.
		ShowTime = Time.time + 3f;
		SwitchSongAt = Time.time + AllMusic[LastPlayed].length;
		PlayerPrefs.SetInt("LastPlayedSong", val);
	}

	public virtual IEnumerator ContinousPlay()
	{
		yield return new WaitForSeconds(AllMusic[LastPlayed].length);
		PlayNextOrPrev(1);
	}

	public virtual void ChangeVolume(float val)
	{
		audioSource.volume = audioSource.volume + val;
	}

	public virtual void SetVolume(float val)
	{
		// Scales the input, so passing 1 gives a volume of 0.6.
		audioSource.volume = val * 0.6f;
	}

	public virtual void FadeOutAndDie()
	{
		if (!Paused)
		{
			StartCoroutine(Die());
		}
	}

	public virtual IEnumerator Die()
	{
		VolumeBeforeFade = audioSource.volume;
		// At 0.4 per second, a volume of 1 reaches zero in about 2.5 seconds.
		while (audioSource.volume > 0)
		{
			audioSource.volume = audioSource.volume - Time.deltaTime * 0.4f;
			yield return null;
		}
		audioSource.volume = 0f;
		audioSource.Pause();
	}

	public virtual void FadeBackIn()
	{
		if (!Paused)
		{
			StartCoroutine(FadeIn());
		}
	}

	public virtual IEnumerator FadeIn()
	{
		audioSource.Play();
		while (audioSource.volume < VolumeBeforeFade)
		{
			audioSource.volume = audioSource.volume + Time.deltaTime * 0.4f;
			yield return null;
		}
		audioSource.volume = VolumeBeforeFade;
	}

	public virtual void ReportSongSkipped()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("SongSkipped", LastPlayed);
		global::UnityEngine.Analytics.Analytics.CustomEvent("SongSkippedEvent", dictionary);
	}

	public virtual String ShowName()
	{
		// Returns the name only within three seconds of a song starting, while timeScale is above
		// zero and music is enabled; otherwise it returns an empty string.
		return ((!(Time.time >= ShowTime) && !(Time.timeScale <= 0)) && !MusicDisabled) ? AllNames[LastPlayed] : string.Empty;
	}

	public virtual void Main()
	{
	}
}
