/*
 * Checks the character menu's model and the rider's sounds by booting scene 0 on a chosen save
 * slot and reading live scene objects. StartMenu writes the slot before Boot, waits two frames,
 * and returns the CustomizationScript on the main camera. The helpers find parts under the Rider
 * object by name and compare their material colours with pixels of the menu's colour swatch
 * textures.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the menu's model and the rider's sounds carry, on the host's scenes.</summary>
public class CustomizationTests : EngineTest
{
	static CustomizationScript StartMenu(int slot)
	{
		// The slot is written before Boot; the colour test uses slot 1 and then checks that slot
		// 0's shirt was left alone.
		PlayerPrefs.SetInt("CurrentCharSave", slot);
		Scenes.Register();
		EngineLoop.Boot(0);
		Frames(2);
		return GameObject.Find("Main Camera").GetComponent<CustomizationScript>();
	}

	static bool Shown(string item) { return GameObject.Find("Rider/" + item) != null; }
	/// <summary>
	/// Pixel (2, 2) of swatch texture i is the colour a part is expected to wear for colour index
	/// i.
	/// </summary>
	static Color Swatch(CustomizationScript c, int i) { return c.AllColorTextures[i].GetPixel(2, 2); }
	/// <summary>
	/// Matches materials by the end of their name; First throws if no shared material's name ends
	/// with the given part.
	/// </summary>
	static Color Colour(string item, string material) { return GameObject.Find("Rider/" + item).GetComponent<Renderer>().sharedMaterials.First(m => m.name.EndsWith(material)).color; }

	[Fact]
	public void ChangeItemShowsOneItemOfItsPlaceAndHidesTheRest()
	{
		var c = StartMenu(0);
		c.ChangeItem(0, 1, 0);
		Assert.True(Shown("Cap1") && Shown("HatHair1"));
		Assert.False(Shown("Hair1"));
	}

	[Fact]
	public void AColourStringIsWornAndSavedIntoTheCurrentSlot()
	{
		var c = StartMenu(1);
		c.ChangeItem(1, 1, 1);
		// The missing third colour takes its spot's default, the colour after the first.
		c.ChangeItemColor(1, 1, 1, "6,5");
		Assert.Equal(Swatch(c, 6), Colour("Hoodie2", "Main"));
		Assert.Equal(Swatch(c, 5), Colour("Hoodie2", "Hood"));
		Assert.Equal(Swatch(c, 3), Colour("Hoodie2", "Zip"));
		c.SaveAppearance();
		var saved = SaveScript.Singleton.TempData.AllSavedCharacters;
		Assert.Equal((1, 1, "6,5"), (saved[1].CurrentAppearance.ShirtKind, saved[1].CurrentAppearance.Shirt, saved[1].CurrentAppearance.ShirtColors));
		Assert.Equal(0, saved[0].CurrentAppearance.ShirtKind);
	}

	[Fact]
	public void TheRidersSoundsPauseAndResumeTheOnesThatWerePlaying()
	{
		StartMenu(0);
		GUI.ClickText("Play"); Frames(2);
		// The tutorial offer is declined only when a No button was drawn.
		if (GUI.Records.Any(d => d.Text == "No")) { GUI.ClickText("No"); Frames(2); }
		Frames(30);
		var sounds = GameObject.Find("PlayerPfb(Clone)/Sounds").GetComponent<SoundScript>();
		var sources = sounds.GetComponents<AudioSource>();
		// After ClickLoop(true), pausing must stop every source, and resuming must restart only
		// the click clip.
		sounds.ClickLoop(true);
		sounds.GamePaused(true);
		Assert.DoesNotContain(sources, s => s.isPlaying);
		sounds.GamePaused(false);
		Assert.Equal(new[] { sounds.ClickSound.name }, sources.Where(s => s.isPlaying).Select(s => s.clip.name));
	}
}
