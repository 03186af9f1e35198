// Scene data for the maps (build indexes 1 to 6, 7 the custom map) and the prefabs the map side instantiates (MenuToMapPfb and what it holds, the ragdoll).
// Shapes are plain boxes: solid ones on layer 0 (the rider's GroundMask and LandMask), the rider on its own layer.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	const int PlayerLayer = 8;
	const int GroundMask = 1 << 0;
	/// <summary>The rider's trick wheel (Trick 1..16), then manuals, grinds (Slide 1..16), fakie manuals, a blank slot and wall rides (TrickStates 37..40, landable).</summary>
	static readonly string[] TrickNames =
	{
		"Tabletop", "X-Up", "Superman", "Can Can", "No Hander", "Barspin", "Tailwhip", "Nothing",
		"Turndown", "One Hander", "Seat Grab", "Cliffhanger", "Superman Seat Grab", "Double Barspin", "Double Tailwhip", "Lookback",
		"Manual", "Nose Manual",
		"50/50", "Smith", "Feeble", "Crank Slide", "Smith Slide", "Smith Crank", "Feeble Slide", "Feeble Crank",
		"Ice Pick", "Tooth Pick", "Fakie Feeble", "Fakie Crank Slide", "Fakie Smith Slide", "Fakie Smith Crank", "Fakie Feeble Slide", "Fakie Feeble Crank",
		"Fakie Manual", "Nose Fakie Manual", "",
		"Wallride", "Wallride", "Fakie Wallride", "Fakie Wallride",
	};
	/// <summary>Names of the rider's items (the menu's "EnabledItem" objects, filled by RiderModel); MenuToMap shows the worn ones on the map's rider.</summary>
	public static readonly List<string> RiderItemNames = new List<string>();

	static GameObject menuToMap, ragdoll;

	/// <summary>The object the menu spawns and keeps across the load (built once, an asset).</summary>
	public static GameObject MenuToMapPrefab() { return menuToMap ??= EngineLoop.Asset(BuildMenuToMap); }

	static GameObject BuildMenuToMap()
	{
		var g = new GameObject("MenuToMapPfb");
		g.AddComponent<AudioSource>();
		var music = g.AddComponent<MusicScript>();
		music.AllMusic = new[] { Clip("Song0", 150), Clip("Song1", 180), Clip("Song2", 120) };
		music.AllNames = new[] { "Song One", "Song Two", "Song Three" };
		var m = g.AddComponent<MenuToMap>();
		m.ItemNamesEnabled = Enumerable.Repeat("", 15).ToArray();
		m.ChallengesCompleted = Enumerable.Repeat("", 10).ToArray();
		m.PlayerPfb = BuildPlayer();
		m.MainCamPfb = BuildMainCam();
		m.TrannyPfb = Trigger("TrannyPfb", null, Vector3.zero, new Vector3(4, 2, 2));
		m.TutorialPfb = BuildTutorial();
		m.MenuToMapCanvasPfb = BuildCanvas();
		return g;
	}

	static GameObject Layered(string name, Transform parent, Vector3 position = default)
	{
		var g = Obj(name, parent, position);
		g.layer = PlayerLayer;
		return g;
	}

	static GameObject BuildPlayer()
	{
		var p = Layered("PlayerPfb", null);
		p.AddComponent<Rigidbody>();
		Box(p, new Vector3(0.3f, 0.8f, 0.3f)).center = new Vector3(0, 0.7f, 0);
		var land = Layered("LandAngleObj", p.transform);
		// The model is the menu's rider (its items named and coloured as the menu dresses them), with the map's animator states.
		var model = RiderModel("bmxPlayerModel");
		model.transform.SetParent(Layered("SaltoObj", land.transform).transform, false);
		model.GetComponent<Animator>().runtimeAnimatorController = RiderController();
		foreach (var face in new[] { "Head1", "Head2" }) model.transform.Find(face).localPosition = new Vector3(0, 1.5f, 0);
		var head = Layered("HeadCollider", model.transform, new Vector3(0, 1.5f, 0));
		Box(head, new Vector3(0.3f, 0.3f, 0.3f), true);
		head.AddComponent<Headshotscript>();
		Layered("Eyes", head.transform).AddComponent<EyeScript>();
		Mesh(Layered("ShadowBody", model.transform), Mat("Body")).gameObject.AddComponent<ShadowCasterMode>();
		foreach (var t in model.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = PlayerLayer;
		var sounds = Layered("Sounds", p.transform).AddComponent<SoundScript>();
		sounds.AllSounds = new[] { Clip("Jump", 0.4f), Clip("Land", 0.3f) };
		sounds.ClickSound = Clip("Click", 0.5f);
		sounds.SlideSound = Clip("Slide", 1f);

		var ps = p.AddComponent<PlayerScript>();
		ps.Model = model.transform;
		ps.LandAngleObj = land.transform;
		ps.TopSpeed = 15;
		ps.Handling = 90;
		ps.SaltoSpeed = 400;
		ps.SlideDist = 40;
		ps.AcceptAngle = 90;
		ps.CenterOfMass = new Vector3(0, 0.5f, 0);
		ps.GroundMask = GroundMask;
		ps.LandMask = GroundMask;
		ps.ptsPrefab = BuildPointsLabel();
		ps.TrickCamPfb = BuildTrickCam();
		foreach (var f in typeof(PlayerScript).GetFields().Where(f => f.FieldType == typeof(Texture2D))) f.SetValue(ps, Tex(f.Name));
		ps.TrickStateNames = TrickNames;
		ps.TrickStates = new int[TrickNames.Length];
		ps.ManualNumbers = new[] { 16, 17, 34, 35 };
		ps.SlideNumbers = Enumerable.Range(18, 16).ToArray();
		ps.LastDoneTricks = new int[5];
		ps.ActivePlayerRenderers = new SkinnedMeshRenderer[model.transform.childCount];
		return p;
	}

	/// <summary>The rider's states, most specific first, each with the parameter values PlayerScript sets for it; Stopped and the drops are only played.</summary>
	static AnimatorController RiderController()
	{
		var c = new AnimatorController { name = "RiderController" };
		void State(string name, params (string, float)[] when) { c.states.Add(new AnimatorState("Base Layer." + name, when)); }
		State("Stopped");
		for (int s = 1; s <= 16; s++) State(TrickNames[17 + s], ("Slide", s));
		State(TrickNames[39], ("WallRide", 1), ("Switch", 1));
		State(TrickNames[40], ("WallRide", -1), ("Switch", 1));
		State(TrickNames[37], ("WallRide", 1));
		State(TrickNames[38], ("WallRide", -1));
		for (int t = 1; t <= 16; t++) State(TrickNames[t - 1], ("Fly", 1), ("Trick", t));
		State("Fly", ("Fly", 1));
		State(TrickNames[34], ("Manual", 1), ("Switch", 1));
		State(TrickNames[35], ("Manual", 2), ("Switch", 1));
		State(TrickNames[16], ("Manual", 1));
		State(TrickNames[17], ("Manual", 2));
		State("Regular2", ("Switch", 1));
		State("Regular", ("Fly", 0));
		State("DropLeft");
		State("DropRight");
		return c;
	}

	static GameObject BuildPointsLabel()
	{
		var g = new GameObject("ptsPrefab");
		g.AddComponent<GUIText>();
		g.AddComponent<GuiTextScript>();
		return g;
	}

	static GameObject BuildTrickCam()
	{
		var g = new GameObject("TrickCamPfb");
		g.AddComponent<Camera>();
		var wheel = Obj("BMXWheelChangeableblend", g.transform, new Vector3(0, 0, 2));
		Obj("Selected", wheel.transform); Obj("Page1", wheel.transform); Obj("Page2", wheel.transform);
		return g;
	}

	static GameObject BuildMainCam()
	{
		var g = new GameObject("MainCamPfb") { tag = "MainCamera" };
		g.AddComponent<Camera>();
		g.AddComponent<SmoothFollow>();
		g.AddComponent<FirstPersonCamera>().enabled = false;
		Obj("BalanceFront", Obj("BalanceMeter", g.transform, new Vector3(0, -0.5f, 1)).transform);
		return g;
	}

	static GameObject BuildCanvas()
	{
		var g = new GameObject("MenuToMapCanvasPfb");
		Obj("SongTitle", Obj("MusicNameBG", g.transform).transform).AddComponent<Text>();
		foreach (var b in new[] { "MusicPrevious", "MusicNext", "MusicPause", "MusicPlay", "Exit" }) Obj(b, g.transform).AddComponent<Button>();
		g.transform.Find("MusicPlay").gameObject.SetActive(false);
		Obj("TimeLabel", g.transform).AddComponent<Text>().text = "02:30";
		Obj("ScoreLabel", g.transform).AddComponent<Text>().text = "0";
		return g;
	}

	/// <summary>The tutorial's zones and spawn points, placed on map 1 (it is spawned at the origin): movement in a barricaded lane, flips on the right, grinds on the rail ahead of SpawnPos, ramps at the quarter pipe.</summary>
	static GameObject BuildTutorial()
	{
		var g = new GameObject("TutorialPfb");
		var t = g.AddComponent<TutorialPlayer>();
		foreach (var f in typeof(TutorialPlayer).GetFields().Where(f => f.FieldType == typeof(Texture2D))) f.SetValue(t, Tex(f.Name));
		t.TiltPics = Texs("TiltPic", 3);
		t.SpawnPositions = new[] { new Vector3(-20, 0, -50), new Vector3(20, 0, -55), new Vector3(0, 0, 2), new Vector3(0, 0, 26) }
			.Select((p, i) => Obj("TutorialSpawn" + i, g.transform, p).transform).ToArray();
		Zone("GoHereCirclePfb", g, new Vector3(-20, 0, -38), 0);
		var bars = Obj("Barricades", g.transform);
		Solid("BarricadeLeft", bars.transform, new Vector3(-26, 1, -44), new Vector3(0.5f, 2, 24));
		Solid("BarricadeRight", bars.transform, new Vector3(-14, 1, -44), new Vector3(0.5f, 2, 24));
		Solid("BarricadeBack", bars.transform, new Vector3(-20, 1, -56.5f), new Vector3(12, 2, 0.5f));
		Zone("GoHereThenCrouch", g, new Vector3(20, 0, -50), 1);
		Zone("GoHereThenRelease", g, new Vector3(20, 0, -46), 2);
		Zone("GoHereThenCrouchGrind", g, new Vector3(0, 0, 6), 1);
		Zone("GoHereThenReleaseGrind", g, new Vector3(0, 0, 9.5f), 2);
		return g;
	}

	static void Zone(string name, GameObject tutorial, Vector3 at, int doWhenReached)
	{
		Trigger(name, tutorial.transform, at + new Vector3(0, 1, 0), new Vector3(4, 2, 1)).AddComponent<TutorialHelperScript>().DoWhenReached = doWhenReached;
	}

	static GameObject Solid(string name, Transform parent, Vector3 center, Vector3 size, Quaternion? rotation = null)
	{
		var g = Obj(name, parent, center);
		if (rotation.HasValue) g.transform.localRotation = rotation.Value;
		Box(g, size);
		return g;
	}

	static GameObject Trigger(string name, Transform parent, Vector3 center, Vector3 size)
	{
		var g = Obj(name, parent, center);
		Box(g, size, true);
		return g;
	}

	/// <summary>A box whose top face runs from a to b (the slope of a ramp), thick below it and a little longer at the low end.</summary>
	static GameObject Slab(string name, Transform parent, Vector3 a, Vector3 b, float width, float thickness = 1f)
	{
		var dir = (b - a).normalized;
		var rot = Quaternion.LookRotation(dir, Vector3.up);
		var extra = 0.3f;
		var center = (a + b) * 0.5f - dir * (extra * 0.5f) - rot * Vector3.up * (thickness * 0.5f);
		return Solid(name, parent, center, new Vector3(width, thickness, (b - a).magnitude + extra), rot);
	}

	/// <summary>A quarter pipe of radius r (15 degree slabs) rising from the ground at start, facing yaw; its lip r high, a deck behind the lip a little lower (the coping stands over it).</summary>
	static GameObject QuarterPipe(Vector3 start, float yaw, float r, float width, float deck)
	{
		var q = Obj("QuarterPipe", null, start);
		q.transform.rotation = Quaternion.Euler(0, yaw, 0);
		Vector3 P(float deg) { float a = deg * Mathf.Deg2Rad; return new Vector3(0, r - r * Mathf.Cos(a), r * Mathf.Sin(a)); }
		for (int i = 0; i < 6; i++) Slab("Transition" + i, q.transform, P(15 * i), P(15 * i + 15), width);
		Solid("Deck", q.transform, new Vector3(0, (r - 0.2f) * 0.5f, r + deck * 0.5f), new Vector3(width, r - 0.2f, deck));
		// Riding off the deck into the pipe, the rider is put onto the transition.
		Trigger("Tranny", q.transform, new Vector3(0, r - 0.5f, r - 0.6f), new Vector3(width, 2.5f, 1.6f)).transform.localRotation = Quaternion.Euler(0, 180, 0);
		// The deck's far edge drops into a bank, nose down.
		Trigger("DropIn", q.transform, new Vector3(0, r + 0.2f, r + deck - 0.3f), new Vector3(width, 0.8f, 0.6f)).AddComponent<DropInScript>();
		Slab("Bank", q.transform, new Vector3(0, r - 0.2f, r + deck), new Vector3(0, 0, r + deck + r), width);
		return q;
	}

	/// <summary>A rail: its trigger box runs along its forward axis, the rider grinding on the line through its position.</summary>
	static GameObject Rail(string name, Vector3 position, float length)
	{
		var rail = Obj(name, null, position);
		Box(rail, new Vector3(0.3f, 0.8f, length), true).center = new Vector3(0, 0.1f, 0);
		rail.AddComponent<SlideObjScript>();
		return rail;
	}

	static GameObject Ragdoll()
	{
		return ragdoll ??= EngineLoop.Asset(() =>
		{
			var g = Layered("bmxPlayerRag", null);
			g.AddComponent<Rigidbody>();
			Box(g, new Vector3(0.5f, 0.3f, 1.2f)).center = new Vector3(0, 0.15f, 0);
			Layered("Head", g.transform, new Vector3(0, 0.4f, 0.5f));
			return g;
		});
	}

	static partial void BuildMap(int index)
	{
		EngineLoop.Resources["bmxPlayerRag"] = Ragdoll();
		EngineLoop.Resources.TryAdd("Textures/HowToTrickList", Tex("HowToTrickList"));
		EngineLoop.Resources.TryAdd("Textures/HowToGrindList", Tex("HowToGrindList"));
		if (index == 7) { CustomMap(); return; }
		// From SpawnPos: the rail straight ahead and the quarter pipe behind it, the kicker behind SpawnPos,
		// a wall at 45 degrees to the right, the ground's edge 30 to the left (the fall-out zone under it).
		// The skate spots face the open ground, the rail, the kicker and the quarter pipe.
		Obj("SpawnPos");
		Solid("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 140));
		Trigger("FallOut", null, new Vector3(0, -15, 0), new Vector3(400, 4, 400)).AddComponent<TriggerScript>();
		Rail("Rail", new Vector3(0, 0.6f, 18), 8);
		QuarterPipe(new Vector3(0, 0, 40), 0, 4, 10, 10);
		Slab("Kicker", null, new Vector3(0, 0, -9), new Vector3(0, 1.4f, -12.8f), 4, 2);
		Solid("Wall", null, new Vector3(14, 2, 0), new Vector3(0.5f, 4, 12), Quaternion.Euler(0, 45, 0));
		var skate = Obj("SKATE-Parent");
		var spots = new[] { (new Vector3(-12, 0, 10), 0f), (new Vector3(0, 0, 2), 0f), (new Vector3(0, 0, -4), 180f), (new Vector3(0, 0, 28), 0f) };
		skate.AddComponent<SkateParentScript>().SkateSpots = spots.Select((s, i) =>
		{
			var spot = Obj("SkateSpot" + i, skate.transform, s.Item1);
			spot.transform.rotation = Quaternion.Euler(0, s.Item2, 0);
			spot.AddComponent<SKATEScript>().AllTricks = SkateTricks(i);
			return spot.transform;
		}).ToArray();
	}

	/// <summary>Five tricks a spot, each up to three lines of trick names as the rider shows them.</summary>
	static string[][] SkateTricks(int spot)
	{
		var all = new[]
		{
			new[] { "X-Up" }, new[] { "Tabletop" }, new[] { "Can Can" }, new[] { "No Hander", "Barspin" }, new[] { "Salto" },
			new[] { "Manual" }, new[] { "50/50" }, new[] { "Superman" }, new[] { "Tailwhip" }, new[] { "180" },
			new[] { "Nothing" }, new[] { "Barspin" }, new[] { "X-Up", "Tailwhip" }, new[] { "360" }, new[] { "Superman", "Can Can", "Nothing" },
			new[] { "Salto" }, new[] { "Nose Manual" }, new[] { "Tabletop", "X-Up" }, new[] { "Tailwhip" }, new[] { "Superman" },
		};
		return all.Skip(spot * 5).Take(5).Select(t => t.Concat(Enumerable.Repeat("", 3)).Take(3).ToArray()).ToArray();
	}

	/// <summary>Scene 7: what the custom map editor left: no SpawnPos (the rider starts at "CustomMap"), a ramp, a rail clear of everything (its trigger removes the rail when anything but the rider touches it there), and a test ball with NewMoveScript.</summary>
	static void CustomMap()
	{
		var custom = Obj("CustomMap", null, new Vector3(0, 0, -10));
		custom.AddComponent<CreateCostumMapScript>();
		Solid("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 80));
		Trigger("FallOut", null, new Vector3(0, -15, 0), new Vector3(400, 4, 400)).AddComponent<TriggerScript>();
		Slab("Ramp", null, new Vector3(0, 0, 5), new Vector3(0, 1.4f, 8.8f), 4, 2);
		Rail("Rail", new Vector3(8, 0.6f, 0), 10);
		var ball = Obj("MoveBall", null, new Vector3(-20, 0.5f, 20));
		ball.AddComponent<Rigidbody>();
		Box(ball, Vector3.one);
		Obj("Dir", ball.transform);
		var move = ball.AddComponent<NewMoveScript>();
		move.GroundMask = GroundMask;
		move.MyMaterial = new Material { name = "MoveBall" };
	}
}
