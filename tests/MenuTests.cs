/*
 * Drives the main menu in scene 0 through the Host's text commands and checks the screen text, the
 * live scene and the saved characters. StartGame nulls the Purchaser's non-public static fields
 * before each boot, so the store is set up again as on a fresh launch. The constructor runs it
 * once per test, and the persistence and options tests run it again to restart mid-test. Purchases
 * go through the store stub, which declines them unless a test sets TestPaysPurchases.
 */
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The menu's jobs played through the host's scene 0 and its typed commands, as a player would.</summary>
public class MenuTests : EngineTest, IDisposable
{
	Host host;

	public MenuTests() { StartGame(); }

	/// <summary>Starts the game on scene 0 as the host program does (the store's statics start afresh, as on a real start).</summary>
	void StartGame()
	{
		foreach (var f in typeof(Purchaser).GetFields(BindingFlags.NonPublic | BindingFlags.Static)) f.SetValue(null, null);
		Scenes.Register();
		EngineLoop.Boot(0);
		Frames(1);
		host = new Host();
	}

	/// <summary>Types the lines into the host and returns the last screen; every click must find its control.</summary>
	string Do(params string[] lines)
	{
		string screen = "";
		// Any occurrence of the phrase in the screen counts as a miss, not only a leading one.
		foreach (var line in lines) Assert.DoesNotContain("nothing to click", screen = host.Do(line));
		return screen;
	}

	/// <summary>
	/// Follows whichever slot CurrentCharSave names, so after a switch it reads the newly chosen
	/// rider.
	/// </summary>
	static SavedCharacter Rider => SaveScript.Singleton.TempData.AllSavedCharacters[PlayerPrefs.GetInt("CurrentCharSave")];

	public void Dispose() { Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Error")); }

	[Fact]
	public void StartShowsTheMenuAndThePricesReachTheShop()
	{
		Rider.Skills[2] = 50;
		var screen = Do("frames 1");
		foreach (var s in new[] { "Label \"Main Menu\"", "Label \"Rider 1\"", "Label \"0\"", "Label \"Jump\"", "Label \"Balance\"", "(513,338 128x14)", "Label \"Score Attack\"", "[MapTexture0]", "Button \"Play\"", "Label \"Music: " })
			Assert.Contains(s, screen);
		screen = Do("click IAPButton");
		// These prices come from the stub's StorePrices, which the host fills, through Initialize
		// into each product's metadata.
		foreach (var price in new[] { "$1.99", "$3.99", "$7.99", "$4.99", "$14.99" }) Assert.Contains("Label \"" + price + "\"", screen);
	}

	[Fact]
	public void SaveSlotsMakeSwitchAndDeleteRiders()
	{
		Assert.Contains("Label \"Rider 2\"", Do("click IconChange", "click New +"));
		Assert.Contains("Label \"Rider 3\"", Do("click IconChange", "click New +"));
		Assert.Contains("Label \"Rider 2\"", Do("click IconChange", "click Rider 2"));
		Assert.Contains("delete the character 'Rider 1'?", Do("click IconChange", "click DeleteIcon"));
		Do("click Cancel");
		// Cancel leaves all three slots in place.
		Assert.Equal(3, SaveScript.Singleton.AmountOfSaves());
		var screen = Do("click DeleteIcon", "click Delete", "click IconChange");
		Assert.Equal(2, SaveScript.Singleton.AmountOfSaves());
		Assert.DoesNotContain("Rider 1", screen);
		// The new rider takes the first name that no other slot holds.
		Assert.Contains("Label \"Rider 1\"", Do("click New +"));
	}

	[Fact]
	public void ClothesAndAccessoriesAreBrowsedBoughtAndWorn()
	{
		Rider.Money = 1300;
		// A hoodie with the third colour and the second logo from the strips, then a plain T-shirt.
		Do("click Upgrade character", "click Character", "click Clothing", "click Shirts", "click Hoodie", "tap 1059 283", "tap 984 470");
		Assert.Contains("this clothing item for <color=#F4ED07FF>600</color>", Do("click Buy"));
		Do("click Yes", "click YellowClose", "click T-Shirt", "click Buy", "click Yes", "click YellowClose");
		Assert.Equal(("1:0:3,2:1;0:0:1:0;", 0), (Rider.BoughtClothing[1], Rider.CurrentAppearance.ShirtKind));
		// The owned hoodie is worn again, a watch is bought and worn.
		Do("click Hoodie", "click Equip", "click Accessories", "click Watch", "click Buy", "click Yes");
		Assert.Equal((1, "2:1:1,2:0;", 1, 0), (Rider.CurrentAppearance.ShirtKind, Rider.BoughtAccessories[2], Rider.CurrentAppearance.AccessoriesEnabled[2], Rider.Money));
		Assert.NotNull(GameObject.Find("Rider/Hoodie1"));
		Assert.NotNull(GameObject.Find("Rider/Watch1"));
		// Without coins the buy is refused, and the box's coin pack goes to the store, which answers unpaid.
		var screen = Do("click YellowClose", "click YellowClose", "click Pants", "click Shorts", "click Buy");
		Assert.Contains("Label \"Not Enough Coins\"", screen);
		Assert.Contains("$1.99", screen);
		// The tap buys the box's coin pack; the stub declines it, so the failure reason is shown.
		Assert.Contains("Label \"PaymentDeclined\"", Do("tap 450 530"));
	}

	[Fact]
	public void HairCutAndColourAreBoughtAndWorn()
	{
		Rider.Money = 1000;
		Do("click Upgrade character", "click Character", "click Hair", "click Hair Cut", "click Buzz");
		Assert.Contains("buy this hair cut for <color=#F4ED07FF>300</color>", Do("click Buy"));
		Do("click Yes", "click YellowClose", "click Hair Color", "tap 1130 380", "click Color", "click Yes");
		// The cut takes 300 and leaves 700, so ending at 500 means the colour cost 200.
		Assert.Equal((1, 3, 500), (Rider.CurrentAppearance.HairCut, Rider.CurrentAppearance.HairColor, Rider.Money));
		Assert.NotNull(GameObject.Find("Rider/Hair2"));
	}

	[Fact]
	public void BikePartsAreBoughtAndTheBikePainted()
	{
		Rider.Money = 2000;
		Do("click Upgrade character", "click Bike", "click Bike Parts", "click Frame", "click Frame 2", "click Buy", "click Yes");
		// Frame 2 costs 400 (2000 down to 1600); the paint then costs 300 (down to 1300).
		Assert.Equal(("2-1;", 1, 1600), (Rider.BoughtBikeParts, Rider.CurrentBike.BikeMainTube, Rider.Money));
		Assert.NotNull(GameObject.Find("Rider/bmx_Frame2"));
		Do("click YellowClose", "click YellowClose", "click Paint Bike", "click Frame", "tap 1133 390");
		Assert.Contains("paint this bike part for <color=#F4ED07FF>300</color>", Do("click Paint"));
		Do("click Yes");
		Assert.Equal((3, 1300), (Rider.CurrentBike.BikeMainTubeColor, Rider.Money));
	}

	[Fact]
	public void SkillLevelsAreBought()
	{
		Rider.Money = 1000;
		// Two taps stage two levels of the first skill, and the label shows their total cost. Buy
		// takes the 400 from 1000, leaving 600.
		Assert.Contains("Label \"-400\"", Do("click Upgrade character", "click Skills", "tap 1088 245", "tap 1088 245"));
		Do("click Buy", "click Yes");
		Assert.Equal((2, 600), (Rider.Skills[0], Rider.Money));
	}

	[Fact]
	public void MapsAndModesAreChosenBoughtAndTheCustomMapOpened()
	{
		// 12000 is the 2,000 for map 1 plus the 10,000 for custom maps.
		Rider.Money = 12000;
		var screen = Do("click YellowBiggerThan");
		Assert.Contains("[MapTexture1]", screen);
		Assert.Contains("Label \"Price: 2,000\"", screen);
		Do("click Buy", "click Yes");
		Assert.True(Rider.BoughtMaps[1]);
		Assert.Contains("custom maps for <color=#F4ED07FF>10,000</color>", Do("click Custom Map"));
		screen = Do("click Yes");
		Assert.True(Rider.BoughtMaps[19]);
		Assert.Contains("Box \"Custom Map\"", screen);
		Assert.Contains("Label \"S.K.A.T.E.\"", Do("click Back", "click WhiteBiggerThan"));
		// The first Play offers the tutorial; without it the bought map starts in the chosen mode.
		Assert.Contains("Label \"Tutorial\"", Do("click Play"));
		Do("click No");
		// The bought map 1 opens as scene 2, in mode 1 after one arrow click.
		Assert.Equal((2, 1), (EngineLoop.ActiveScene, GameObject.Find("MenuToMapPfb(Clone)").GetComponent<MenuToMap>().GameMode));
	}

	[Fact]
	public void ChallengesShowProgressAndRewards()
	{
		Rider.Challenges[0] = 7;
		Rider.Challenges[2] = 6000;
		var screen = Do("click TrophyButton");
		Assert.Contains("Label \"Finish 25 score rounds (7/25)\"", screen);
		Assert.Contains("Label \"300\"", screen);
		// 6000 landed tricks is shown capped at the goal, 5,000/5,000, and marked done with a
		// filled box.
		Assert.Contains("Label \"Land 5,000 tricks (5,000/5,000)\"", screen);
		Assert.Contains("[FilledCheckBox]", screen);
		Assert.Contains("Label \"Ride 5 miles (0.0/5)\"", Do("click WhiteBiggerThan"));
	}

	[Fact]
	public void OptionsAreSetAndTheHudLayoutDragged()
	{
		// On a device whose language writes a decimal comma.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			Do("click SettingsButton", "click Graphics Quality", "click Low", "click On - 30 FPS", "click BlackClose");
			Do("click Controls", "click Joystick", "click Star Button", "click BlackClose");
			// Music volume at three quarters of its slider, music off, then all sound off.
			Do("click Sound Options", "tap 716 610", "tap 700 460", "click Off", "click BlackClose");
			Do("click Camera Options", "click 1st Person", "click Accept");
			Do("click Custom GUI", "drag 100 450 400 450", "click Accept");
			Assert.Equal((2, 1, 1, 1, 1, 1, 1), (PlayerPrefs.GetInt("Quality"), PlayerPrefs.GetInt("BatterySaver"), PlayerPrefs.GetInt("ControlWith"), PlayerPrefs.GetInt("ToChangeTrickPage"), PlayerPrefs.GetInt("IsMusicOff"), PlayerPrefs.GetInt("Mute"), PlayerPrefs.GetInt("FirstPersonCameraEnabled")));
			Assert.Equal(30, Application.targetFrameRate);
			Assert.Equal(0.75f, PlayerPrefs.GetFloat("MusicVolume"), 0.01f);
			Assert.False(GameObject.Find("MenuMusic").GetComponent<AudioSource>().enabled);
			// Under the decimal-comma culture, the layout must still be stored with a point.
			Assert.StartsWith("0.25", PlayerPrefs.GetString("GUIPositions"));
			StartGame();
			// After the restart, the custom GUI screen must draw the dragged layout.
			Assert.Contains("Texture [PlayGUITexture0] (326,324 384x384)", Do("click SettingsButton", "click Custom GUI"));
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void TheFirstShopProductAnswersUnpaidAndTheMenuSaysSo()
	{
		// The tap lands on the first product, the 10,000 coin pack.
		var screen = Do("click IAPButton", "tap 230 377");
		Assert.Contains("Label \"Purchase Failed\"", screen);
		Assert.Contains("Label \"PaymentDeclined\"", screen);
		Assert.Equal(0, Rider.Money);
	}

	[Fact]
	public void APaidCoinPackAddsItsCoinsAndTheMenuSaysSo()
	{
		// Only this test pays: the store stand-in is switched to paid here and back when done.
		UnityPurchasing.TestPaysPurchases = true;
		try
		{
			var screen = Do("click IAPButton", "tap 230 377");
			Assert.Contains("Label \"Purchase successful\"", screen);
			Assert.Contains("Successfully bought 10,000 coins! Enjoy!", screen);
			Assert.Equal(10000, Rider.Money);
		}
		finally { UnityPurchasing.TestPaysPurchases = false; }
	}

	[Fact]
	public void RewardAdsGiveARandomRewardThatIsApplied()
	{
		// Only the last of the five skills can still go up.
		for (int k = 0; k < 4; k++) Rider.Skills[k] = 100;
		var kinds = new HashSet<string>();
		for (int i = 0; i < 20; i++)
		{
			// Values before this ad, for comparing against the reward it gives.
			int money = Rider.Money, skills = Rider.Skills.Sum(), clothes = string.Concat(Rider.BoughtClothing).Length;
			Assert.Contains("Label \"Rewarded Ad\"", Do("click RewAdButton"));
			var screen = Do("click Yes");
			var coins = System.Text.RegularExpressions.Regex.Match(screen, "won <color=#F4ED07FF>(\\d+)</color> coins");
			if (coins.Success) Assert.Equal(money + int.Parse(coins.Groups[1].Value), Rider.Money);
			// The skill point must land on the fifth skill, because the first four stay at 400.
			if (screen.Contains("skill point")) Assert.Equal((skills + 1, 400), (Rider.Skills.Sum(), Rider.Skills.Take(4).Sum()));
			// The free item is taken after a colour change (the worn kind is shown as worn, with its button greyed).
			if (screen.Contains("free customizable")) Do("click Yes", "tap 1059 283", "click Free");
			// Clothing must grow exactly when the free item was offered.
			Assert.Equal(screen.Contains("free customizable"), string.Concat(Rider.BoughtClothing).Length > clothes);
			kinds.Add(coins.Success ? "coins" : screen.Contains("skill point") ? "skill" : screen.Contains("next map") ? "map" : "clothing");
			// Each reward closes its own way: No declines the next map, the free item was already
			// taken with Free, and the rest close with Accept.
			if (screen.Contains("next map")) Do("click No");
			else if (!screen.Contains("free customizable")) Do("click Accept");
		}
		// Twenty rounds must show at least two different kinds of reward.
		Assert.True(kinds.Count > 1);
	}

	[Fact]
	public void HowToPagesAndTheExitBox()
	{
		Assert.Contains("[HowTo1]", Do("click QuestionButton"));
		Assert.Contains("[HowToGrindList]", Do("click WhiteBiggerThan", "click WhiteBiggerThan", "click WhiteBiggerThan"));
		Assert.Contains("Label \"Tutorial\"", Do("click Play Tutorial"));
		Assert.DoesNotContain("HowTo", Do("click No", "click BlackClose"));
		Assert.Contains("Button \"Exit Game\"", Do("click ExitButton"));
		Do("tap 640 400");
		// The host records OpenURL calls in the engine log.
		Assert.Contains("Log: OpenURL: https://example.com/new-game-android", EngineLoop.Log);
		Do("click Exit Game");
		Assert.True(EngineLoop.QuitRequested);
	}

	[Fact]
	public void TheSavePersistsAndAnOlderSaveIsUpgraded()
	{
		Rider.Money = 1000;
		Do("click Upgrade character", "click Character", "click Clothing", "click Shirts", "click Hoodie", "click Buy", "click Yes");
		StartGame();
		var screen = Do("screen");
		Assert.Contains("Label \"Rider 1\"", screen);
		// 1000 minus the 600 hoodie leaves 400, which must survive the restart.
		Assert.Contains("Label \"400\"", screen);
		Assert.NotNull(GameObject.Find("Rider/Hoodie1"));
		// Rewrites the save as version 1.1. The next start must raise it to 1.16 and change the
		// map 1 high score from 1000 to 833.
		SaveScript.Singleton.TempData.SaveVersion = 1.1f;
		SaveScript.Singleton.SaveFromTempData(true);
		PlayerPrefs.SetInt("HighScoreMap1", 1000);
		StartGame();
		Frames(1);
		Assert.Equal((1.16f, 833), (SaveScript.Singleton.TempData.SaveVersion, PlayerPrefs.GetInt("HighScoreMap1")));
		// Reloading from storage shows the upgraded version was written back, not only held in
		// memory.
		SaveScript.Singleton.LoadToTempData();
		Assert.Equal(1.16f, SaveScript.Singleton.TempData.SaveVersion);
	}

	// Save slots.

	[Fact]
	public void DeletingSlotZeroMovesSlotOneDown()
	{
		Do("click IconChange", "click New +");
		Rider.Money = 77;
		Do("click IconChange", "click DeleteIcon", "click Delete");
		var slots = SaveScript.Singleton.TempData.AllSavedCharacters;
		// Slot 0 now holds the former slot 1 with its 77 coins, slot 1 has an empty name, and the
		// current slot is 0.
		Assert.Equal(("Rider 2", 77, "", 0), (slots[0].Name, slots[0].Money, slots[1].Name, PlayerPrefs.GetInt("CurrentCharSave")));
		Assert.Contains("Label \"Rider 2\"", Do("screen"));
	}
}
