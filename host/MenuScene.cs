// Scene data for build index 0, the menu: the objects the menu's scripts find by name or tag, their inspector
// values, the challenge definitions, the store's prices, the help pages, and the rider model the menu dresses.
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;

public static partial class Scenes
{
	/// <summary>A wearable: its object under the rider model, its style name, whether it takes a logo, its materials
	/// ("Logo" and "Body" materials take no colour, nor do "stitch" ones but on hats and shoes).</summary>
	public record Item(string Obj, string Type, bool Logo, params string[] Mats);
	record Kind(string Name, int Price, params Item[] Types);

	// Clothes places 0 hat, 1 shirt, 2 pants, 3 shoes; hat kind 0 is no hat (its one type has no object).
	static readonly (string Place, Kind[] Kinds)[] Clothes =
	{
		("Hats", new[] {
			new Kind("No Hat", 0, (Item)null),
			new Kind("Cap", 300, new Item("Cap1", "Plain", false, "Main", "stitch"), new Item("Cap2", "Two-Tone", false, "Main", "Visor", "stitch")),
			new Kind("Beanie", 250, new Item("Beanie1", "Plain", false, "Main"), new Item("Beanie2", "Striped", false, "Main", "Stripes")) }),
		("Shirts", new[] {
			new Kind("T-Shirt", 400, new Item("TShirt1", "Plain", true, "Main", "Logo"), new Item("TShirt2", "Ringer", true, "Main", "Sleeves", "Logo", "stitch")),
			new Kind("Hoodie", 600, new Item("Hoodie1", "Plain", true, "Main", "Hood", "Logo"), new Item("Hoodie2", "Zip", true, "Main", "Hood", "Zip", "Logo")) }),
		("Pants", new[] {
			new Kind("Jeans", 350, new Item("Jeans1", "Straight", false, "Main", "stitch"), new Item("Jeans2", "Patched", false, "Main", "Patches", "stitch")),
			new Kind("Shorts", 300, new Item("Shorts1", "Plain", false, "Main"), new Item("Shorts2", "Striped", false, "Main", "Stripes")) }),
		("Shoes", new[] {
			new Kind("Sneakers", 300, new Item("ShoeSneakers1", "Low", false, "Main", "Sole"), new Item("ShoeSneakers2", "Mid", false, "Main", "Sole", "stitch")),
			new Kind("High Tops", 450, new Item("ShoeHighTops1", "Plain", false, "Main", "Sole"), new Item("ShoeHighTops2", "Laced", false, "Main", "Sole", "Laces")) }),
	};
	// Accessory kinds (0, 1 and 3 are worn on the head, 2 and 4 on the wrist); type 0 is none.
	static readonly Kind[] Accessories =
	{
		new Kind("Glasses", 200, null, new Item("Glasses1", "Round", false, "Frame"), new Item("Glasses2", "Shades", false, "Frame", "Lens")),
		new Kind("Earrings", 150, null, new Item("Earring1", "Stud", false, "Metal"), new Item("Earring2", "Ring", false, "Metal")),
		new Kind("Watch", 300, null, new Item("Watch1", "Digital", false, "Strap", "Face"), new Item("Watch2", "Sport", false, "Strap")),
		new Kind("Bandana", 200, null, new Item("Bandana1", "Plain", false, "Cloth"), new Item("Bandana2", "Paisley", false, "Cloth", "Pattern")),
		new Kind("Wristband", 100, null, new Item("Wristband1", "Plain", false, "Cloth"), new Item("Wristband2", "Striped", false, "Cloth", "Stripes")),
	};
	static readonly (string Name, int Price)[] HairCuts = { ("Short", 0), ("Buzz", 300), ("Spiky", 400), ("Long", 500), ("Mohawk", 600), ("Curly", 700) };
	// Bike part types 0 handlebar, 1 forks, 2 frame, six of each; part 0 comes with the bike.
	static readonly string[] BikePartTypes = { "Handlebar", "Forks", "Frame" };
	static readonly int[] BikePartPrices = { 0, 400, 700, 1000, 1500, 2000 };
	// SavedBike.BikeMainMatsColors order, as the paint menu lists them.
	static readonly string[] BikeMainMats = { "Pegs", "Seat & Grips", "Spokes & Chain", "Pedals", "Crank & Hubs", "Stem", "Tires", "Rims" };

	static readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();
	/// <summary>One material asset per name, shared by every scene that uses it as Unity's material assets are, so a
	/// rider built from the same names wears the colours the menu set.</summary>
	public static Material Mat(string name)
	{
		if (!materials.TryGetValue(name, out var m)) materials[name] = m = new Material { name = name };
		return m;
	}

	static SkinnedMeshRenderer Mesh(GameObject g, params Material[] mats)
	{
		var r = g.AddComponent<SkinnedMeshRenderer>();
		r.sharedMaterials = mats;
		return r;
	}

	/// <summary>The rider model: an Animator (Sit, Stand, Idle), "CamPos", the hidden "Hands", the "bmx" with the
	/// bike's main materials, and every face, haircut, clothing item, accessory and bike part as a direct child
	/// tagged "EnabledItem", hidden until worn; their names go to RiderItemNames, the map's rider's items, under
	/// which MenuToMap shows the worn ones by name.</summary>
	public static GameObject RiderModel(string name)
	{
		var model = Obj(name);
		model.AddComponent<Animator>().runtimeAnimatorController = new AnimatorController { states = { new AnimatorState("Base Layer.Sit"), new AnimatorState("Base Layer.Stand"), new AnimatorState("Base Layer.Idle") } };
		Obj("CamPos", model.transform, new Vector3(0, 0.853f, 0));
		Mesh(Obj("Hands", model.transform, new Vector3(0, 1.1f, 0.3f)), Mat("Hands Skin"), Mat("Hands Nails")).gameObject.SetActive(false);
		Mesh(Obj("bmx", model.transform), BikeMainMats.Select(Mat).ToArray());
		void Item(string obj, params Material[] mats)
		{
			var g = Obj(obj, model.transform, default, "EnabledItem");
			Mesh(g, mats);
			g.SetActive(false);
			if (!RiderItemNames.Contains(obj)) RiderItemNames.Add(obj);
		}
		for (int i = 1; i <= 2; i++) Item("Head" + i, Mat("Body"), Mat("Face" + i));
		for (int i = 1; i <= HairCuts.Length; i++) { Item("Hair" + i, Mat("Hair")); Item("HatHair" + i, Mat("Hair")); }
		foreach (var it in Clothes.SelectMany(p => p.Kinds).Concat(Accessories).SelectMany(k => k.Types).Where(t => t != null))
			Item(it.Obj, it.Mats.Select(m => Mat(it.Obj + " " + m)).ToArray());
		foreach (var type in BikePartTypes)
			for (int i = 1; i <= BikePartPrices.Length; i++) Item("bmx_" + type + i, Mat("bmx_" + type + i + " Paint"));
		return model;
	}

	static ClothesKindClass KindData(Kind k, Transform model) => new ClothesKindClass
	{
		Name = k.Name, Price = k.Price,
		TextureTypes = k.Types.Select(t => t == null ? null : model.Find(t.Obj)).ToArray(),
		TypeNames = k.Types.Select(t => t == null ? "None" : t.Type).ToArray(),
		CanHaveLogo = k.Types.Select(t => t != null && t.Logo).ToArray(),
	};

	static Transform Pos(Transform parent, string name, Vector3 position, float yaw)
	{
		var t = Obj(name, parent, position).transform;
		t.localRotation = Quaternion.Euler(0, yaw, 0);
		return t;
	}

	static void SetTextures(object script)
	{
		foreach (var f in script.GetType().GetFields())
			if (f.FieldType == typeof(GUISkin)) f.SetValue(script, Skin(f.Name));
			else if (f.FieldType == typeof(Texture2D)) f.SetValue(script, Tex(f.Name));
	}

	static partial void BuildMenu()
	{
		UnityPurchasing.StorePrices[Purchaser.GoldSmall] = "$1.99";
		UnityPurchasing.StorePrices[Purchaser.GoldMedium] = "$3.99";
		UnityPurchasing.StorePrices[Purchaser.GoldBig] = "$7.99";
		UnityPurchasing.StorePrices[Purchaser.GoldUnlimited] = "$14.99";
		UnityPurchasing.StorePrices[Purchaser.AlwaysDouble] = "$4.99";
		foreach (var page in new[] { "HowTo1", "HowTo2", "HowToTrickList", "HowToGrindList" }) EngineLoop.Resources["Textures/" + page] = Tex(page);

		Obj("SaveScript").AddComponent<SaveScript>().TempData = SaveData.Empty();
		SetTextures(Obj("GUIScript").AddComponent<GUIScript>());
		// Each challenge counts one of MenuToMap's NewChalVals; 3 to 7 are minutes and miles, shown with a decimal.
		Obj("ChallengesScript").AddComponent<ChallengesScript>().AllDifferentChallenges = new[]
		{
			new ChallengeClass { Text = "Finish xxx score rounds", Numbers = new[] { 5, 25, 100 }, Price = new[] { 100, 300, 1000 } },
			new ChallengeClass { Text = "Win xxx S.K.A.T.E. games", Numbers = new[] { 3, 10, 50 }, Price = new[] { 200, 600, 2000 } },
			new ChallengeClass { Text = "Land xxx tricks", Numbers = new[] { 50, 500, 5000 }, Price = new[] { 100, 500, 2000 } },
			new ChallengeClass { Text = "Grab for xxx minutes", Numbers = new[] { 2, 10, 60 }, Price = new[] { 150, 500, 2000 } },
			new ChallengeClass { Text = "Spend xxx minutes in the air", Numbers = new[] { 5, 30, 120 }, Price = new[] { 150, 500, 2000 } },
			new ChallengeClass { Text = "Grind for xxx minutes", Numbers = new[] { 2, 10, 60 }, Price = new[] { 150, 500, 2000 } },
			new ChallengeClass { Text = "Manual for xxx minutes", Numbers = new[] { 2, 10, 60 }, Price = new[] { 150, 500, 2000 } },
			new ChallengeClass { Text = "Ride xxx miles", Numbers = new[] { 5, 50, 250 }, Price = new[] { 150, 500, 2000 } },
			new ChallengeClass { Text = "Score xxx points", Numbers = new[] { 10000, 250000, 1000000 }, Price = new[] { 200, 1000, 3000 } },
			new ChallengeClass { Text = "Earn xxx coins", Numbers = new[] { 1000, 10000, 100000 }, Price = new[] { 200, 1000, 3000 } },
		};
		var ads = Obj("NJAdscript2").AddComponent<NJAdscript2>();
		ads.UnityAppIDAndroid = "1000001";
		ads.UnityAppIDIOS = "1000002";

		var positions = Obj("Positions").transform;
		var menuPos = Pos(positions, "MenuPosition", new Vector3(-0.8f, 0, 0), 180);
		var bikePos = Pos(positions, "BikePosition", new Vector3(-0.5f, 0, 0.5f), 90);
		Pos(positions, "GUIChangePosition", new Vector3(0, 0, -10), 180);
		var model = RiderModel("Rider").transform;
		model.position = menuPos.position;
		model.rotation = menuPos.rotation;
		var background = Obj("Background");
		var circle = Obj("Circle");
		circle.SetActive(false);
		var overlay = Obj("BlackOverlay");
		overlay.SetActive(false);
		var store = Obj("IAP").AddComponent<Purchaser>();

		var cam = Obj("Main Camera", null, new Vector3(0, 1, -3), "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		var menu = cam.AddComponent<MenuScript>();
		menu.MenuToMapPfb = MenuToMapPrefab();
		store.MenuObj = cam;
		SetTextures(menu);
		menu.MapTextures = Texs("MapTexture", 6);
		menu.GameModeTitles = new[] { "Score Attack", "S.K.A.T.E.", "Free Ride" };
		// HUD slots 0 to 10 are textures (the joystick, arrows, jump, pages, menu, cancel, power), 11 to 16 labels.
		menu.PlayGUITextures = Texs("PlayGUITexture", 11);
		menu.OtherGameTextures = Texs("OtherGameTexture", 3);
		menu.OtherGameNames = new[] { "This game", "Other game 1", "Other game 2" };
		menu.OtherGameColors = new[] { "#F4ED07FF", "#F4ED07FF", "#F4ED07FF" };
		menu.OtherGameLinkAnd = new[] { "https://example.com/rate-android", "https://example.com/other1-android", "https://example.com/other2-android" };
		menu.OtherGameLinkIOS = new[] { "https://example.com/rate-ios", "https://example.com/other1-ios", "https://example.com/other2-ios" };
		menu.StreetLinesLinkAndroid = "https://example.com/new-game-android";
		menu.StreetLinesLinkIOS = "https://example.com/new-game-ios";
		menu.CircleTrans = circle.transform;
		menu.BackgroundTrans = background.transform;
		menu.BlackOverlay = overlay;
		menu.Hands = model.Find("Hands").gameObject;
		menu.MenuPosition = menuPos;
		menu.CustBikePosition = bikePos;
		menu.CustCharacterPosition = Pos(positions, "CustCharacterPosition", new Vector3(-0.6f, 0, 0), 160);
		menu.CustFacePosition = Pos(positions, "CustFacePosition", new Vector3(-0.3f, -0.9f, 1.5f), 180);
		menu.HairPosition = Pos(positions, "HairPosition", new Vector3(-0.3f, -0.9f, 1.5f), 180);
		menu.ShirtPosition = Pos(positions, "ShirtPosition", new Vector3(-0.4f, -0.4f, 1), 180);
		menu.PantsPosition = Pos(positions, "PantsPosition", new Vector3(-0.4f, 0.3f, 1), 180);
		menu.ShoesPosition = Pos(positions, "ShoesPosition", new Vector3(-0.4f, 0.7f, 1.2f), 180);
		menu.WatchPosition = Pos(positions, "WatchPosition", new Vector3(-0.3f, -0.3f, 1.5f), 120);

		var look = cam.AddComponent<CustomizationScript>();
		look.AllAppearanceGender = new[] { new AppeareanceGenderClass
		{
			Gender = "Male",
			Face = new[] { new FaceClass { Name = "Face 1", Obj = model.Find("Head1") }, new FaceClass { Name = "Face 2", Obj = model.Find("Head2") } },
			HairCut = HairCuts.Select((h, i) => new HairCutClass { Name = h.Name, Price = h.Price, Obj = model.Find("Hair" + (i + 1)), ObjWithHat = model.Find("HatHair" + (i + 1)) }).ToArray(),
			ClothesPlaces = Clothes.Select(p => new ClothesPlaceClass { Name = p.Place, ClothesKinds = p.Kinds.Select(k => KindData(k, model)).ToArray() }).ToArray(),
			AccessoriesPlaces = Accessories.Select(k => KindData(k, model)).ToArray(),
		} };
		look.AllBikeParts = new BikeClass { BikeParts = BikePartTypes.Select(t => new BikePartClass { TypeName = t, Prices = BikePartPrices, BikeObj = BikePartPrices.Select((p, i) => model.Find("bmx_" + t + (i + 1))).ToArray() }).ToArray() };
		look.BikeMainMats = BikeMainMats.Select(Mat).ToArray();
		look.AllColorTextures = Swatches("Color", 10);
		look.AllColorPrices = new[] { 0, 150, 150, 150, 200, 200, 200, 250, 250, 300 };
		look.AllHairColorTextures = Swatches("HairColor", 8);
		look.HairColorPrices = new[] { 0, 200, 200, 200, 300, 300, 300, 400 };
		look.ShirtLogoMiniatures = Texs("ShirtLogo", 6);
		cam.AddComponent<SmoothFollow>().enabled = false;
		cam.AddComponent<FirstPersonCamera>().enabled = false;
		cam.AddComponent<CreateCostumMapScript>().enabled = false;

		var music = Obj("MenuMusic");
		music.AddComponent<AudioSource>();
		var songs = music.AddComponent<MenuMusicScript>();
		songs.AllSongs = new[] { Clip("MenuSong0", 150), Clip("MenuSong1", 170), Clip("MenuSong2", 190) };
		songs.AllNames = new[] { "First Drop", "Night Session", "Last Run" };
	}
}
