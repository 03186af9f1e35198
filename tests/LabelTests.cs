using UnityEngine;
using Xunit;

/// <summary>The rider's floating labels (GuiTextScript on the points label prefab): names float up and fade, pop-ups grow then shrink away.</summary>
public class LabelTests : EngineTest
{
	static GameObject NewLabel()
	{
		var rider = Scenes.MenuToMapPrefab().GetComponent<MenuToMap>().PlayerPfb.GetComponent<PlayerScript>();
		var prefab = rider.ptsPrefab;
		return UnityEngine.Object.Instantiate(prefab, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
	}

	[Fact]
	public void NamesFloatAwayAndPopUpsGrowThenShrinkAway()
	{
		var name = NewLabel();
		var popup = NewLabel();
		Frames(1);
		name.GetComponent<GuiTextScript>().StartMoving();
		popup.GetComponent<GuiTextScript>().SizeUp();
		Seconds(0.5f);
		Assert.True(name.transform.position.y > 0.5f);
		Assert.True(popup.GetComponent<GUIText>().fontSize > 50);
		Assert.Equal(0.5f, popup.transform.position.y);
		Seconds(1.5f);
		Assert.False(popup || name);
	}
}
