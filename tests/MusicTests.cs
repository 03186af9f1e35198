/*
 * Checks that a MusicScript song keeps its elapsed time across a pause, so the next song starts
 * only after the unpaused play time reaches the clip length.
 */
using UnityEngine;
using Xunit;

public class MusicTests : EngineTest
{
	static MusicScript NewMusic(params float[] lengths)
	{
		var go = new GameObject("Music");
		var source = go.AddComponent<AudioSource>();
		var music = go.AddComponent<MusicScript>();
		// The clips are named Song0, Song1 and so on, which are the names the assertions compare.
		music.AllMusic = lengths.Select((l, i) => new AudioClip { name = "Song" + i, length = l }).ToArray();
		music.AllNames = lengths.Select((l, i) => "Song " + i).ToArray();
		return music;
	}

	static string Playing(MusicScript music) { return music.GetComponent<AudioSource>().clip.name; }

	[Fact]
	public void PauseAndResumeKeepTheRemainingTime()
	{
		var music = NewMusic(100, 100);
		Frames(1);
		music.PlayNextOrPrev(0);
		Seconds(40);
		music.PauseOrResumeMusic();
		Assert.False(music.GetComponent<AudioSource>().isPlaying);
		Seconds(30);
		Assert.Equal("Song0", Playing(music));
		music.PauseOrResumeMusic();
		// The 40 s before the pause plus 59 s makes 99 s, short of the 100 s clip. Two more
		// seconds pass 100 s.
		Seconds(59);
		Assert.Equal("Song0", Playing(music));
		Seconds(2);
		Assert.Equal("Song1", Playing(music));
	}
}
