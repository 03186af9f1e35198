/*
 * Plays menu music, starting from a randomly chosen clip and fading the volume up to 0.4. After
 * PlaySongFor seconds it fades out and moves on to the next clip. Start, Update and FadeOut share
 * state through PlayUntill, FadeOutDone and Playing: Update starts FadeOut when the time passes
 * PlayUntill, FadeOut sets FadeOutDone, and the next Update picks the next index and fades it in.
 * ShowName returns a caption for four seconds after each song starts.
 */
using System;
using Boo.Lang;

[System.Serializable]
public class MenuMusicScript : UnityEngine.MonoBehaviour
{
	private UnityEngine.AudioSource audioSource;

	public UnityEngine.AudioClip[] AllSongs;

	public string[] AllNames;

	[UnityEngine.HideInInspector]
	public float ShowNameUntill;

	private int Playing;

	private bool SkinSet;

	private float PlayUntill;

	private bool FadeOutDone;

	private float PlaySongFor;

	public MenuMusicScript()
	{
		this.AllSongs = new UnityEngine.AudioClip[2];
		this.AllNames = new string[2];
		this.PlaySongFor = 180f;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		// Start waits one frame before reading the AudioSource.
		yield return null;
		this.audioSource = (UnityEngine.AudioSource)this.GetComponent(typeof(UnityEngine.AudioSource));
		this.audioSource.volume = 0f;
		Playing = UnityEngine.Random.Range(0, this.AllSongs.Length);
		this.audioSource.clip = this.AllSongs[Playing];
		this.audioSource.Play();
		this.StartCoroutine(FadeIn());
		PlayUntill = (UnityEngine.Time.time + PlaySongFor);
		ShowNameUntill = (UnityEngine.Time.time + 4f);
	}

	public virtual void Update()
	{
		if (!(PlayUntill <= 0))
		{
			if (UnityEngine.Time.time > PlayUntill)
			{
				// Zeroing PlayUntill keeps FadeOut from being started again on every frame while
				// the fade runs.
				PlayUntill = 0;
				this.StartCoroutine(FadeOut());
			}
		}
		if (FadeOutDone)
		{
			FadeOutDone = false;
			// Indexes cycle from 0 to 1 to 2 and back to 0; any other value stays unchanged.
			if (Playing == 0)
			{
				Playing = 1;
			}
			else
			{
				if (Playing == 1)
				{
					Playing = 2;
				}
				else
				{
					if (Playing == 2)
					{
						Playing = 0;
					}
				}
			}
			this.audioSource.clip = this.AllSongs[Playing];
			this.audioSource.Play();
			this.StartCoroutine(FadeIn());
			PlayUntill = (UnityEngine.Time.time + PlaySongFor);
			ShowNameUntill = (UnityEngine.Time.time + 4f);
		}
	}

	public virtual System.Collections.IEnumerator FadeIn()
	{
		while (this.audioSource.volume < 0.4f)
		{
			// At 0.2 per second, fading in from 0 takes about 2 seconds; fading out from 0.4 at
			// 0.1 per second takes about 4.
			this.audioSource.volume = (this.audioSource.volume + (UnityEngine.Time.deltaTime * 0.2f));
			yield return null;
		}
		this.audioSource.volume = 0.4f;
	}

	public virtual System.Collections.IEnumerator FadeOut()
	{
		while (this.audioSource.volume > 0f)
		{
			this.audioSource.volume = (this.audioSource.volume - (UnityEngine.Time.deltaTime * 0.1f));
			yield return null;
		}
		this.audioSource.volume = 0f;
		FadeOutDone = true;
	}

	public virtual string ShowName()
	{
		// Returns an empty string when no caption time is set or that time has passed.
		return (((ShowNameUntill <= 0)) || (UnityEngine.Time.time >= ShowNameUntill) ? string.Empty : Boo.Lang.Runtime.RuntimeServices.op_Addition("Music: ", AllNames[Playing]));
	}

	public virtual void Main()
	{
	}
}
