using UnityEngine;

/// <summary>
/// Dresses the menu's model and its bike. Clothes places are 0 hat, 1 shirt, 2 pants, 3 shoes and
/// 4 accessories, where each accessory kind is a slot of its own and item 0 wears none; hat kind 0
/// is no hat. Bike parts are 0 handlebar, 1 forks, 2 frame; bike paint slots are 0 handlebar and
/// forks, 1 frame and 2-9 the BikeMainMats. Colours are set on shared materials, so the map's rider,
/// made from the same materials, wears them too; which objects it wears it takes from the active
/// objects tagged "EnabledItem".
/// </summary>
[System.Serializable]
public class CustomizationScript : MonoBehaviour
{
	public AppeareanceGenderClass[] AllAppearanceGender;
	public BikeClass AllBikeParts;
	/// <summary>
	/// Each colour texture is one colour, read at its centre; AllColorPrices pairs by index.
	/// </summary>
	public Texture2D[] AllColorTextures;
	public int[] AllColorPrices;
	public Texture2D[] AllHairColorTextures;
	public int[] HairColorPrices;
	public Texture2D[] ShirtLogoMiniatures;
	/// <summary>
	/// The eight bike materials of SavedBike.BikeMainMatsColors, in the paint menu's order: pegs,
	/// seat and grips, spokes and chain, pedals, crank and hubs, stem, tires, rims.
	/// </summary>
	public Material[] BikeMainMats = new Material[8];

	// What the model shows, in the save's terms.
	private int Gender;
	private int[] Kinds = new int[4];
	private int[] Items = new int[4];
	private string[] Colors = new string[4];
	private int[] Logos = new int[4];
	private int[] AccessoryItems = new int[5];
	private string[] AccessoryColors = new string[5];
	private int HairCut;
	private int HairColor;
	private int[] BikeParts = new int[3];
	private int[] BikeColors = new int[10];

	/// <summary>
	/// Shows the current save slot's appearance and bike.
	/// </summary>
	public virtual void Start()
	{
		SavedCharacter character = SaveScript.Singleton.TempData.AllSavedCharacters[PlayerPrefs.GetInt("CurrentCharSave", 0)];
		SavedAppearance a = character.CurrentAppearance;
		Gender = a.Gender;
		for (int i = 0; i < AllAppearanceGender[Gender].Face.Length; i++)
			Show(AllAppearanceGender[Gender].Face[i].Obj, i == a.Face);
		Wear(0, a.HatKind, a.Hat, a.HatColors, a.HatLogo);
		Wear(1, a.ShirtKind, a.Shirt, a.ShirtColors, a.ShirtLogo);
		Wear(2, a.PantsKind, a.Pants, a.PantsColors, a.PantsLogo);
		Wear(3, a.ShoesKind, a.Shoes, a.ShoesColors, a.ShoesLogo);
		for (int i = 0; i < AllAppearanceGender[Gender].AccessoriesPlaces.Length; i++)
		{
			AccessoryColors[i] = a.AccessoriesColors[i];
			ChangeItem(4, i, a.AccessoriesEnabled[i]);
			if (a.AccessoriesEnabled[i] != 0)
				ChangeItemColor(4, i, a.AccessoriesEnabled[i], a.AccessoriesColors[i]);
		}
		ChangeHairCut(a.HairCut);
		ChangeHairColor(a.HairColor);
		SavedBike b = character.CurrentBike;
		ChangeBikePart(0, b.BikeSteer);
		ChangeBikePart(1, b.BikeFrontTube);
		ChangeBikePart(2, b.BikeMainTube);
		ChangeBikeColor(0, b.BikeSteerColor);
		ChangeBikeColor(1, b.BikeMainTubeColor);
		for (int i = 0; i < BikeMainMats.Length; i++)
			ChangeBikeColor(i + 2, b.BikeMainMatsColors[i]);
	}

	private void Wear(int place, int kind, int item, string colors, int logo)
	{
		ChangeItem(place, kind, item);
		ChangeItemColor(place, kind, item, colors);
		ChangeLogo(place, logo);
	}

	/// <summary>
	/// Shows the item and hides the other items of its place (of its kind for accessories).
	/// </summary>
	public virtual void ChangeItem(int place, int kind, int item)
	{
		if (place == 4)
		{
			Transform[] types = AllAppearanceGender[Gender].AccessoriesPlaces[kind].TextureTypes;
			for (int i = 0; i < types.Length; i++)
				Show(types[i], i == item && item != 0);
			AccessoryItems[kind] = item;
			return;
		}
		ClothesKindClass[] kinds = AllAppearanceGender[Gender].ClothesPlaces[place].ClothesKinds;
		for (int k = 0; k < kinds.Length; k++)
			for (int i = 0; i < kinds[k].TextureTypes.Length; i++)
				Show(kinds[k].TextureTypes[i], k == kind && i == item);
		Kinds[place] = kind;
		Items[place] = item;
		// Putting a hat on or off swaps the haircut for its hat version.
		if (place == 0)
			ChangeHairCut(HairCut);
	}

	/// <summary>
	/// colors lists AllColorTextures indices, one for each material that takes a colour, counted as
	/// MenuScript.GetAmountOfMaterials counts them. A missing entry takes the standard colour of its
	/// spot (1, 2, 3...), as MenuScript.GetStandardColors gives.
	/// </summary>
	public virtual void ChangeItemColor(int place, int kind, int item, string colors)
	{
		if (place == 4)
			AccessoryColors[kind] = colors;
		else
			Colors[place] = colors;
		string[] entries = colors.Split(","[0]);
		int spot = 0;
		foreach (Material m in Materials(Item(place, kind, item)))
		{
			if (m.name.Contains("Logo") || m.name.Contains("Body") || (place != 0 && place != 3 && m.name.Contains("stitch")))
				continue;
			int color = spot + 1;
			if (spot < entries.Length && entries[spot] != string.Empty)
				color = int.Parse(entries[spot]);
			m.color = ColorOf(AllColorTextures[color]);
			spot++;
		}
	}

	/// <summary>
	/// Puts the logo on the "Logo" material of the item worn at place. Accessories keep no logo.
	/// </summary>
	public virtual void ChangeLogo(int place, int logo)
	{
		if (place == 4)
			return;
		Logos[place] = logo;
		foreach (Material m in Materials(Item(place, Kinds[place], Items[place])))
			if (m.name.Contains("Logo"))
				m.mainTexture = ShirtLogoMiniatures[logo];
	}

	public virtual void ChangeHairCut(int item)
	{
		HairCut = item;
		bool hat = Kinds[0] != 0;
		HairCutClass[] cuts = AllAppearanceGender[Gender].HairCut;
		for (int i = 0; i < cuts.Length; i++)
		{
			Show(cuts[i].Obj, i == item && !hat);
			Show(cuts[i].ObjWithHat, i == item && hat);
		}
	}

	/// <summary>
	/// Colours every haircut, with and without hat, so a later change of cut keeps the colour.
	/// </summary>
	public virtual void ChangeHairColor(int item)
	{
		HairColor = item;
		Color color = ColorOf(AllHairColorTextures[item]);
		foreach (HairCutClass cut in AllAppearanceGender[Gender].HairCut)
		{
			Paint(cut.Obj, color, null);
			Paint(cut.ObjWithHat, color, null);
		}
	}

	public virtual void ChangeBikePart(int place, int item)
	{
		Transform[] objects = AllBikeParts.BikeParts[place].BikeObj;
		for (int i = 0; i < objects.Length; i++)
			Show(objects[i], i == item);
		BikeParts[place] = item;
		// The new part takes the paint of its slot: frame for part 2, handlebar and forks otherwise.
		ChangeBikeColor(place / 2, BikeColors[place / 2]);
	}

	public virtual void ChangeBikeColor(int place, int color)
	{
		BikeColors[place] = color;
		Color c = ColorOf(AllColorTextures[color]);
		if (place >= 2)
			BikeMainMats[place - 2].color = c;
		else if (place == 1)
			Paint(Part(2), c, BikeMainMats);
		else
		{
			Paint(Part(0), c, BikeMainMats);
			Paint(Part(1), c, BikeMainMats);
		}
	}

	/// <summary>
	/// Writes what the model shows into the current save slot and saves. Bike paint is written by
	/// the paint menu itself.
	/// </summary>
	public virtual void SaveAppearance()
	{
		SavedCharacter character = SaveScript.Singleton.TempData.AllSavedCharacters[PlayerPrefs.GetInt("CurrentCharSave", 0)];
		SavedAppearance a = character.CurrentAppearance;
		a.HairCut = HairCut;
		a.HairColor = HairColor;
		a.HatKind = Kinds[0]; a.Hat = Items[0]; a.HatColors = Colors[0]; a.HatLogo = Logos[0];
		a.ShirtKind = Kinds[1]; a.Shirt = Items[1]; a.ShirtColors = Colors[1]; a.ShirtLogo = Logos[1];
		a.PantsKind = Kinds[2]; a.Pants = Items[2]; a.PantsColors = Colors[2]; a.PantsLogo = Logos[2];
		a.ShoesKind = Kinds[3]; a.Shoes = Items[3]; a.ShoesColors = Colors[3]; a.ShoesLogo = Logos[3];
		for (int i = 0; i < a.AccessoriesEnabled.Length; i++)
		{
			a.AccessoriesEnabled[i] = AccessoryItems[i];
			a.AccessoriesColors[i] = AccessoryColors[i];
		}
		character.CurrentBike.BikeSteer = BikeParts[0];
		character.CurrentBike.BikeFrontTube = BikeParts[1];
		character.CurrentBike.BikeMainTube = BikeParts[2];
		SaveScript.Singleton.SaveFromTempData(true);
	}

	private Transform Item(int place, int kind, int item)
	{
		if (place == 4)
			return AllAppearanceGender[Gender].AccessoriesPlaces[kind].TextureTypes[item];
		return AllAppearanceGender[Gender].ClothesPlaces[place].ClothesKinds[kind].TextureTypes[item];
	}

	private Transform Part(int place)
	{
		return AllBikeParts.BikeParts[place].BikeObj[BikeParts[place]];
	}

	// An empty entry (no hat, no accessory) has no object and so no materials.
	private static Material[] Materials(Transform t)
	{
		if (!t)
			return new Material[0];
		return t.GetComponent<Renderer>().sharedMaterials;
	}

	private static void Show(Transform t, bool on)
	{
		if (t)
			t.gameObject.SetActive(on);
	}

	// Colours the object's materials but bodies, logos and the ones in keep.
	private static void Paint(Transform t, Color color, Material[] keep)
	{
		foreach (Material m in Materials(t))
			if (!m.name.Contains("Body") && !m.name.Contains("Logo") && (keep == null || System.Array.IndexOf(keep, m) < 0))
				m.color = color;
	}

	private static Color ColorOf(Texture2D texture)
	{
		return texture.GetPixel(texture.width / 2, texture.height / 2);
	}
}
