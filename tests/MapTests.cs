/*
 * Plays whole rides from scene 0 through the Host's text commands. The constructor sets the
 * control mode before booting. Play walks the menu into a map and records where the jump circle is
 * drawn, and the touch helpers aim at the centres of HUD textures found in the GUI draw records.
 * Assertions read live objects between runs of frames: the rider, labels on the map canvas and the
 * saved character. Do fails on any click that found nothing, and Dispose fails if an engine log
 * line starts with Error.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The map jobs and the rider's, played from the menu through the host's typed commands:
/// the menu's Buttons controls, fingers on the HUD textures as they are drawn.</summary>
public class MapTests : EngineTest, IDisposable
{
	readonly Host host;
	/// <summary>
	/// Centre of the jump circle in GUI coordinates. Play sets it, and the tutorial and custom map
	/// tests set it by hand; Jump and Trick aim from it.
	/// </summary>
	Vector2 wheel;

	public MapTests()
	{
		// Written before Boot, so the setting is already stored when scene 0 starts.
		PlayerPrefs.SetInt("ControlWith", 2);
		Scenes.Register();
		EngineLoop.Boot(0);
		Frames(1);
		host = new Host();
	}

	public void Dispose() { Assert.DoesNotContain(EngineLoop.Log, l => l.StartsWith("Error")); }

	/// <summary>
	/// Runs the lines in order and returns only the last screen; a missed click fails with the line
	/// and its screen as the message.
	/// </summary>
	string Do(params string[] lines)
	{
		string screen = "";
		foreach (var line in lines) Assert.False((screen = host.Do(line)).StartsWith("nothing to click"), line + "\n" + screen);
		return screen;
	}

	/// <summary>
	/// Looked up on each use, since the clone only exists once a map has loaded.
	/// </summary>
	static PlayerScript Rider => GameObject.Find("PlayerPfb(Clone)").GetComponent<PlayerScript>();
	static SavedCharacter Saved => SaveScript.Singleton.TempData.AllSavedCharacters[0];
	static string Label(string name) => GameObject.Find("MenuToMapCanvasPfb(Clone)/" + name).GetComponent<Text>().text;

	/// <summary>From the menu: the game mode arrow clicked `mode` times, Play (the first time without the tutorial); the jump circle is the trick wheel.</summary>
	void Play(int mode = 0, params string[] before)
	{
		// The before lines run first, so menu settings such as the camera choice are made before
		// the map starts.
		Do(before);
		// Each arrow click steps the game mode; below, 1 gives the skate mode and 2 the free mode.
		for (int i = 0; i < mode; i++) Do("click WhiteBiggerThan");
		if (Do("click Play").Contains("Button \"No\"")) Do("click No");
		// Sixty frames let the map come up, so the jump circle has a draw record before its
		// rectangle is read.
		Do("frames 60");
		wheel = Middle("JumpCircle1Text");
	}

	/// <summary>
	/// Uses the texture's last draw record, that is, where it was drawn most recently; Last throws
	/// if it was never drawn. Example: a rect at x 100, y 200, 80 by 60 gives (140, 230).
	/// </summary>
	static Vector2 Middle(string texture)
	{
		var r = GUI.Records.Last(d => d.Texture == texture).Rect;
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	/// <summary>
	/// Invariant formatting keeps the output free of culture-dependent separators, and the 0 format
	/// rounds to whole pixels, so 140.6 is sent as 141.
	/// </summary>
	string Touch(Vector2 at, int frames) { return Do(FormattableString.Invariant($"touch {at.x:0} {at.y:0} {frames}")); }
	/// <summary>
	/// dy moves the point down in GUI coordinates; the manual button is pressed 40 pixels below its
	/// texture's centre.
	/// </summary>
	string Touch(string texture, int frames, float dy = 0) { return Touch(Middle(texture) + new Vector2(0, dy), frames); }

	/// <summary>Trick k of the wheel: 5 at the bottom, 4, 3, 2 up the left side, 6, 7, 8 up the right, 1 at the top.</summary>
	string Trick(int k, int frames) { return Touch(TrickPoint(k), frames); }

	/// <summary>
	/// Worked points, with r = 0.11 of the screen width. For k = 5, a = 0, giving (0, +r), straight
	/// below the centre, since GUI y grows downward. For k = 2, a = 3π/4, giving (-0.71r, -0.71r),
	/// up and left. For k = 1, a = π, giving (0, -r), the top. For k = 8, a = 3π/4 with x mirrored,
	/// giving (+0.71r, -0.71r).
	/// </summary>
	Vector2 TrickPoint(int k)
	{
		float a = (k <= 5 ? 5 - k : k - 5) * Mathf.PI / 4;
		return wheel + new Vector2((k <= 5 ? -1 : 1) * Mathf.Sin(a), Mathf.Cos(a)) * Screen.width * 0.11f;
	}

	/// <summary>Crouches on the jump circle and lets go; the rider is in the air after.</summary>
	void Jump(int crouch = 45) { Touch(wheel, crouch); Do("frames 2"); }

	/// <summary>
	/// int.Parse throws unless the score label holds a plain integer.
	/// </summary>
	static int Score => int.Parse(Label("ScoreLabel"));

	[Fact]
	public void RidingSpeedsUpSteersBrakesAndJumpsATrickThatScores()
	{
		Play();
		Touch("ForwText", 60);
		Assert.InRange(Rider.Speed, 3f, 5f);
		Touch("RightText", 30);
		Assert.InRange(Rider.transform.eulerAngles.y, 35f, 55f);
		Touch("LeftText", 30);
		Touch("BackText", 15);
		Assert.InRange(Rider.Speed, 0.5f, 2.5f);
		Jump();
		var screen = Trick(2, 30);
		Assert.False(Rider.Grounded);
		Assert.Contains("GUIText \"X-Up\"", screen);
		Do("frames 60");
		Assert.True(Rider.Grounded);
		Assert.InRange(Score, 100, 300);
		// NewChalVals[2] counts the landed trick; index 2 is the trick challenge in the menu's
		// list.
		Assert.Equal(1, GameObject.Find("MenuToMapPfb(Clone)").GetComponent<MenuToMap>().NewChalVals[2]);
	}

	[Fact]
	public void FlipsSpinsAndManualsScoreWhenLanded()
	{
		Play();
		Jump();
		Touch("FlipForwTexture", 5);
		Do("frames 90");
		// The landed front flip alone gives 250.
		Assert.Equal(250, Score);
		Jump();
		Assert.Contains("GUIText \"360\"", Touch("RightText", 60));
		Do("frames 40");
		// The landed 360 adds 200, taking the score from 250 to 450.
		Assert.Equal(450, Score);
		Touch("ForwText", 60);
		Assert.Contains("Manual\" on ptsPrefab", Touch("ManualTexture", 5, 40));
		Touch("ForwText", 40);
		Assert.True(Score > 450);
		// A finger held on the manual button does not keep the trick wheel's finger from being read.
		Jump();
		var fingers = new List<Vector2> { Middle("ManualTexture") + new Vector2(0, 40) };
		// Sends every held finger on each call, with fingerId equal to the list index and y
		// flipped from GUI (top-down) to screen (bottom-up) coordinates. The touches stay set
		// until replaced.
		void Hold(int frames) { Input.SetTouches(fingers.Select((p, i) => new UnityEngine.Touch { fingerId = i, position = new Vector2(p.x, Screen.height - p.y) })); Frames(frames); }
		Hold(5);
		fingers.Add(TrickPoint(2));
		Hold(30);
		Assert.Contains("GUIText \"X-Up\"", Do("frames 1"));
		// Clears the touches, so no finger carries into later frames.
		Input.SetTouches(new UnityEngine.Touch[0]);
	}

	[Fact]
	public void GrindsTheRailLeavesItAndGoesUpTheQuarterPipe()
	{
		Play();
		Touch("ForwText", 100);
		Jump(20);
		var screen = Do("frames 80");
		Assert.Contains("GUIText \"50/50\"", screen);
		// The grind puts the rider at height 0.6 on the rail, to two decimals.
		Assert.Equal(0.6f, Rider.transform.position.y, 2);
		Do("frames 160");
		Assert.True(Rider.Grounded);
		Assert.True(Score > 150);
		float top = 0;
		Touch("ForwText", 100);
		// Keeps the highest y seen over 120 single frames.
		for (int i = 0; i < 120; i++) { Do("frames 1"); top = Mathf.Max(top, Rider.transform.position.y); }
		Assert.True(top > 4.1f, "up the quarter pipe and over its 4 m lip: " + top);
		// Off the deck's far edge, away from the middle, the rider drops in nose down with its top ahead.
		Rider.transform.position = new Vector3(3, 4, 49);
		Rider.transform.rotation = Quaternion.identity;
		var forward = Middle("ForwText");
		Input.SetTouches(new[] { new UnityEngine.Touch { position = new Vector2(forward.x, Screen.height - forward.y) } });
		// Holds forward until the log reports a collision, for at most 150 frames.
		for (int i = 0; i < 150 && !EngineLoop.Log.Contains("Log: Collided"); i++) Frames(1);
		Input.SetTouches(new UnityEngine.Touch[0]);
		Assert.True(Mathf.Abs(Rider.transform.up.x) < 0.01f && Rider.transform.up.z > 0.99f, "top ahead: " + Rider.transform.up.x + ", " + Rider.transform.up.z);
	}

	[Fact]
	public void TheFallOutRespawnsAWallRideScoresAndABadLandingFalls()
	{
		Play();
		Touch("LeftText", 60);
		Touch("ForwText", 240);
		float low = 0;
		// The rider must fall below -5 and then be put back at the origin, within the comparer's
		// 0.5 tolerance.
		for (int i = 0; i < 120; i++) { Do("frames 1"); low = Mathf.Min(low, Rider.transform.position.y); }
		Assert.True(low < -5);
		Assert.Equal(Vector3.zero, Rider.transform.position, new Vector3Comparer());
		Touch("RightText", 60);
		Touch("ForwText", 125);
		Jump(10);
		Assert.Contains("GUIText \"Wallride\"", Do("frames 30"));
		Do("frames 60");
		Assert.True(Score > 100);
		// A flip begun just before landing lands half way round.
		Jump();
		Do("frames 60");
		Touch("FlipForwTexture", 3);
		Do("frames 15");
		// The ragdoll clone shows the fall, and it must be gone again 120 frames later.
		Assert.NotNull(GameObject.Find("bmxPlayerRag(Clone)"));
		Do("frames 120");
		Assert.Null(GameObject.Find("bmxPlayerRag(Clone)"));
		// A trick held through a bad landing: letting go does not make the fallen rider jump.
		Jump();
		Trick(5, 100);
		Assert.DoesNotContain("FlipForwTexture", Do("frames 1"));
	}

	/// <summary>
	/// Treats points less than 0.5 apart as equal. GetHashCode returns 0 for every vector, so
	/// hashing never separates two points that Equals joins.
	/// </summary>
	class Vector3Comparer : IEqualityComparer<Vector3>
	{
		public bool Equals(Vector3 a, Vector3 b) => (a - b).magnitude < 0.5f;
		public int GetHashCode(Vector3 v) => 0;
	}

	[Fact]
	public void SkillsRaiseTheRidersValues()
	{
		// Written into the save before Play, so the spawned rider starts with the raised values.
		Saved.Skills[3] = 100;
		Saved.Skills[2] = 100;
		Play();
		Assert.True(Rider.TopSpeed > 15f && Rider.SaltoSpeed > 400f);
		Touch("ForwText", 250);
		Assert.True(Rider.Speed > 15.5f);
	}

	[Fact]
	public void TimedModeCountsDownToGameOverWithScoreCoinsAndDoubleCoinsBackInTheMenu()
	{
		Play();
		Assert.Equal("02:29", Label("TimeLabel"));
		// A round restarted on the same map counts down again from the start.
		Do("frames 120");
		GameObject.Find("MenuToMapPfb(Clone)").GetComponent<MenuToMap>().InitializeThis();
		Do("frames 60");
		Assert.Equal("02:29", Label("TimeLabel"));
		Jump();
		Trick(2, 30);
		Do("frames 9100");
		int points = PlayerPrefs.GetInt("HighScoreMap1");
		Assert.InRange(points, 100, 300);
		var screen = Do("frames 250");
		// Coins are 50 + points / 60 in integer division. For example, 180 points give 53 coins,
		// and the doubled reward is 106.
		foreach (var s in new[] { "Label \"Times Up\"", "Label \"" + points + "\"", "New Highscore!", "Label \"" + (50 + points / 60) + "\"", " <b>2x Coins</b>" }) Assert.Contains(s, screen);
		Assert.Equal(50 + points / 60, Saved.Money);
		Assert.Contains("disabled", Do("tap 448 641", "frames 5").Split('\n').Single(l => l.Contains("2x Coins")));
		Do("tap 448 641", "frames 300");
		Assert.Equal(0, EngineLoop.ActiveScene);
		Assert.Equal(2 * (50 + points / 60), Saved.Money);
		// Indexes 0 and 2 count finished score rounds and landed tricks, each 1 after this round;
		// index 1 stays 0.
		Assert.Equal(new float[] { 1, 0, 1 }, Saved.Challenges.Take(3));
		// Slot 8 of the challenges keeps the round's points.
		Assert.Equal(points, Saved.Challenges[8]);
		Assert.Contains("Label \"" + 2 * (50 + points / 60) + "\"", Do("frames 5"));
	}

	[Fact]
	public void SkateModeGivesTricksAtSpotsLettersOnMissesAndAnEndScreen()
	{
		Play(1);
		Assert.Equal(new Vector3(-12, 0, 10), Rider.transform.position, new Vector3Comparer());
		Assert.Contains("Trick To Do: \r\nX-Up", Do("frames 1"));
		Jump();
		Trick(2, 30);
		var screen = Do("frames 80");
		foreach (var s in new[] { "Trick Landed!", "Spot  (1/4)\r\nTrick (2/5)", "Label \"Tabletop\"" }) Assert.Contains(s, screen);
		// The first miss follows Next after the landed spot and the rest follow Retry. The fifth
		// ends the game, so its Bailed label is not checked.
		for (int miss = 1; miss <= 5; miss++)
		{
			Do("click " + (miss == 1 ? "Next" : "Retry"), "frames 20");
			Jump();
			screen = Trick(5, 100) + Do("frames 30");
			if (miss < 5) Assert.Contains("Label \"Bailed..\"", screen);
		}
		screen = Do("frames 250");
		foreach (var s in new[] { "Label \"Game Over\"", "Label \"Bailed Tricks\"", "Tabletop", "Label \"1/20\"", "Label \"20\"" }) Assert.Contains(s, screen);
	}

	[Fact]
	public void FreeModeBreaksForAnAdAfterAFallAndPausesAndQuitsToTheMenu()
	{
		Play(2);
		Assert.False(GameObject.Find("MenuToMapCanvasPfb(Clone)/TimeLabel"));
		Do("frames 9100");
		Jump();
		Trick(5, 100);
		Assert.Contains("Label \"Ad Break\"", Do("frames 50"));
		// The rider is disabled during the break and enabled again once the stub's ad has finished
		// on a later frame.
		Assert.False(Rider.enabled);
		Assert.DoesNotContain("Ad Break", Do("frames 120"));
		Assert.True(Rider.enabled);
		var screen = Do("click Exit");
		foreach (var s in new[] { "Label \"Paused\"", "Button \"Trick List\"", "Button \"Music Options\"", "Button \"Set Marker\"", "Button \"Go to Marker\"" }) Assert.Contains(s, screen);
		// Pausing stops time, and leaving for the menu must set timeScale back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("exit to the <color=#F4ED07FF>Main Menu</color>?", Do("click Main Menu"));
		Assert.Contains("Label \"Main Menu\"", Do("click Yes", "frames 5"));
		Assert.Equal((0, 1f), (EngineLoop.ActiveScene, Time.timeScale));
	}

	[Fact]
	public void TheCanvasMusicButtonsChangeAndPauseTheSong()
	{
		Play();
		var music = GameObject.Find("MenuToMapPfb(Clone)").GetComponent<AudioSource>();
		Assert.Equal(("Song0", "Song One"), (music.clip.name, Label("MusicNameBG/SongTitle")));
		Do("click MusicNext");
		Assert.Equal(("Song1", "Song Two"), (music.clip.name, Label("MusicNameBG/SongTitle")));
		// Two steps back from Song1 pass Song0 and wrap to Song2, and one step forward from Song2
		// wraps to Song0, so the three songs form a cycle.
		Do("click MusicPrevious", "click MusicPrevious");
		Assert.Equal("Song2", music.clip.name);
		Do("click MusicNext");
		Assert.Equal("Song0", music.clip.name);
		var screen = Do("click MusicPause");
		Assert.Contains("UIButton MusicPlay", screen);
		Assert.DoesNotContain("UIButton MusicPause", screen);
		Assert.False(music.isPlaying);
		Assert.Contains("UIButton MusicPause", Do("click MusicPlay"));
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void MusicTurnedOnInAMapThatStartedWithoutItGetsWorkingButtons()
	{
		PlayerPrefs.SetInt("IsMusicOff", 1);
		Play();
		Assert.DoesNotContain("UIButton MusicNext", Do("frames 1"));
		// Turns the music on from the pause menu, then closes both boxes.
		Do("click Exit", "click Music Options", "click On", "click BlackClose", "click BlackClose");
		var music = GameObject.Find("MenuToMapPfb(Clone)").GetComponent<AudioSource>();
		var song = music.clip.name;
		Do("click MusicNext");
		// A changed clip shows that the next button works after the music was turned on mid-map.
		Assert.NotEqual(song, music.clip.name);
	}

	[Fact]
	public void TheCameraFollowsBehindOrRidesAtTheHeadWhenChosenInTheMenu()
	{
		Play();
		var screen = Touch("ForwText", 120);
		var cam = Camera.main.transform;
		Assert.True(Camera.main.GetComponent<SmoothFollow>().enabled);
		// SmoothFollow keeps the camera 2.9 behind the rider on z, to one decimal, after riding
		// straight ahead.
		Assert.Equal(Rider.transform.position.z - 2.9f, cam.position.z, 1);
		// The host prints where the camera stands and looks, and where the rider is.
		foreach (var (printed, real) in new[] { (Printed(screen, "Camera", 1), cam.position), (Printed(screen, "Camera", 3), cam.forward), (Printed(screen, "Rider", 1), Rider.transform.position) })
			Assert.True((printed - real).magnitude < 0.01f, printed + " " + real);
		Do("click Exit", "click Main Menu", "click Yes", "frames 5");
		Play(0, "click SettingsButton", "click Camera Options", "click 1st Person", "click Accept", "click BlackClose");
		Touch("ForwText", 120);
		Assert.True(Camera.main.GetComponent<FirstPersonCamera>().enabled);
		Assert.False(Camera.main.GetComponent<SmoothFollow>().enabled);
		// The first-person camera must sit within 0.5 of a point 1.5 above the rider's position.
		Assert.True((Camera.main.transform.position - Rider.transform.position - new Vector3(0, 1.5f, 0)).magnitude < 0.5f);
	}

	/// <summary>
	/// Finds the one line that starts with the name and " (", then splits it at both parentheses,
	/// so part 1 is the first bracketed triple and part 3 the second. For a line such as "Camera
	/// (1.00, 2.00, 3.00) looks (0.00, 0.00, 1.00)", part 1 gives (1, 2, 3) and part 3 gives (0, 0,
	/// 1). Single throws when no line or more than one line matches.
	/// </summary>
	static Vector3 Printed(string screen, string what, int part)
	{
		var n = screen.Split('\n').Single(l => l.StartsWith(what + " (")).Split('(', ')')[part].Split(", ").Select(f => float.Parse(f, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(n[0], n[1], n[2]);
	}

	[Fact]
	public void TheTutorialFromTheFirstPlayGoesStepByStepToItsEnd()
	{
		// The menu saved the Buttons layout; Gyroscope is chosen there, then Buttons in the tutorial's picker.
		var buttons = PlayerPrefs.GetString("GUIPositions");
		Do("click SettingsButton", "click Controls", "click Gyroscope", "click BlackClose", "click BlackClose");
		Do("click Play", "click Yes", "frames 10");
		Assert.Contains("Label \"Welcome to the tutorial\"", Do("frames 1"));
		Do("click Continue", "tap 1050 400", "frames 5");
		Assert.Equal(buttons, PlayerPrefs.GetString("GUIPositions"));
		Assert.Contains("Label \"Movement (1/8)\"", Do("frames 1"));
		// Waits 300 frames, checks the step's title, then clicks Continue and returns that screen.
		string Next(string title) { var s = Do("frames 300"); Assert.Contains("Label \"" + title + "\"", s); return Do("click Continue"); }
		Next("Movement (1/8)");
		Touch("ForwText", 200);
		// Built from the rider's GUI layout rather than from draw records. x is the width times
		// (position + half the size). y is the height times the position, plus half the size
		// scaled by the width, so the circle stays round. Example on 1280 by 720 with position
		// (0.1, 0.5) and size (0.2, 0.2): x = 1280 × 0.2 = 256, y = 360 + 128 = 488.
		wheel = new Vector2(Screen.width * (Rider.GUIPositions[0].x + Rider.GUISizes[0].x / 2), Screen.height * Rider.GUIPositions[0].y + Screen.width * Rider.GUISizes[0].y / 2);
		Next("Jumping (2/8)");
		Jump(30);
		Next("Tricks (3/8)");
		Jump(30);
		Do("frames 10");
		Trick(3, 20);
		Next("Flips (4/8)");
		Do("frames 60");
		Jump(40);
		Do("frames 15");
		Touch("FlipForwTexture", 20);
		Next("Manuals (5/8)");
		Touch("ManualTexture", 5, 40);
		Do("frames 30");
		Touch("ForwText", 90);
		Next("Grinding (6/8)");
		Do("frames 60");
		Jump(40);
		Next("Advanced Grinds (7/8)");
		Do("frames 60");
		Jump(40);
		Do("frames 15");
		Touch("ManualTexture", 5, 40);
		Next("Ramps (8/8)");
		Do("frames 150");
		Trick(3, 20);
		Next("Thats it!");
		Assert.Null(GameObject.Find("TutorialPfb(Clone)"));
		Assert.False(Rider.DoingTutorial);
		Assert.Contains("UIButton Exit", Do("frames 5"));
	}

	[Fact]
	public void TheCustomMapOnceUnlockedIsRiddenInFreeMode()
	{
		// Slot 19 of BoughtMaps is the custom map, the one the menu's custom map purchase sets.
		Saved.BoughtMaps[19] = true;
		Assert.Contains("Box \"Custom Map\"", Do("click Custom Map", "frames 2"));
		Do("click Play", "frames 60");
		Assert.Equal(7, EngineLoop.ActiveScene);
		Assert.Equal(new Vector3(0, 0, -10), Rider.transform.position, new Vector3Comparer());
		wheel = Middle("JumpCircle1Text");
		Touch("ForwText", 60);
		Jump();
		Trick(2, 30);
		Do("frames 60");
		Assert.True(Score > 100);
		Assert.False(GameObject.Find("MenuToMapCanvasPfb(Clone)/TimeLabel"));
		Assert.Contains("Box \"Custom Map\"", Do("click Exit", "click Main Menu", "click Yes", "frames 5"));
	}
}
