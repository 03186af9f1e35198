using UnityEngine;
using Xunit;

public class MusicTests : EngineTest
{
	static MusicScript NewMusic(params float[] lengths)
	{
		var go = new GameObject("Music");
		var source = go.AddComponent<AudioSource>();
		var music = go.AddComponent<MusicScript>();
		music.AllMusic = lengths.Select((l, i) => new AudioClip { name = "Song" + i, length = l }).ToArray();
		music.AllNames = lengths.Select((l, i) => "Song " + i).ToArray();
		return music;
	}

	static string Playing(MusicScript music) { return music.GetComponent<AudioSource>().clip.name; }

	[Fact]
	public void NextAndPreviousWrapAround()
	{
		var music = NewMusic(100, 100, 100);
		music.PlaySong(0);
		music.PlayNextOrPrev(-1);
		Assert.Equal("Song2", Playing(music));
		music.PlayNextOrPrev(1);
		Assert.Equal("Song0", Playing(music));
		Assert.Equal("Song 0", music.ShowName());
	}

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
		Seconds(59);
		Assert.Equal("Song0", Playing(music));
		Seconds(2);
		Assert.Equal("Song1", Playing(music));
	}
}
