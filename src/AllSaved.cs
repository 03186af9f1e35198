/*
 * Serializable data classes hold the game's save state. AllSaved is the root: a version number,
 * two purchase flags and an array of per-character records. Each character record refers to one
 * appearance record and one bike record. The constructors create every array at a fixed length
 * filled with default values, so a fresh object can be indexed before anything is loaded into it.
 * They never create the nested appearance or bike records, so those fields stay null until
 * assigned.
 */
using System;
using UnityEngine;

/// <summary>
/// All information that needs to be saved should go here as a public variable holding its own class
/// </summary>
[Serializable]
public class AllSaved
{
	public float SaveVersion;
	public bool AlwaysDoubleBought;
	public bool OwnsInfinite;
	public SavedCharacter[] AllSavedCharacters;

	public AllSaved()
    {
		// A new save starts at version 1.
		SaveVersion = 1f;
		// This creates three character slots, but each slot holds null until a SavedCharacter is
		// put there.
		AllSavedCharacters = new SavedCharacter[3];
	}
}

[Serializable]
public class SavedCharacter
{
	public string Name;
	public int Money;
	public int AccumulatedMoney;
	public float[] Challenges;
	public int[] Skills;
	public SavedAppearance CurrentAppearance;
	public SavedBike CurrentBike;
	public string[] BoughtClothing;
	public string[] BoughtAccessories;
	public string BoughtBikeParts;
	public bool[] BoughtMaps;

	/// <summary>
	/// The arrays are created at fixed lengths: 10 challenges, 5 skills, 4 clothing entries, 5
	/// accessory entries and 20 map flags. BoughtBikeParts is a single string, and it, Name,
	/// CurrentAppearance and CurrentBike stay null.
	/// </summary>
	public SavedCharacter()
    {
		Challenges = new float[10];
		Skills = new int[5];
		BoughtClothing = new string[4];
		BoughtAccessories = new string[5];
		BoughtMaps = new bool[20];
	}
}

[Serializable]
public class SavedAppearance
{
	public int Gender;
	public int Face;
	public int SkinColor;
	public int HairCut;
	public int HairColor;
	public int HatKind;
	public int Hat;
	public string HatColors;
	public int HatLogo;
	public int ShirtKind;
	public int Shirt;
	public string ShirtColors;
	public int ShirtLogo;
	public int PantsKind;
	public int Pants;
	public string PantsColors;
	public int PantsLogo;
	public int ShoesKind;
	public int Shoes;
	public string ShoesColors;
	public int ShoesLogo;
	public int[] AccessoriesEnabled;
	public string[] AccessoriesColors;

	/// <summary>
	/// Both accessory arrays get five entries each.
	/// </summary>
	public SavedAppearance()
    {
		AccessoriesEnabled = new int[5];
		AccessoriesColors = new string[5];
	}
}

[Serializable]
public class SavedBike
{
	public int BikeSteer;
	public int BikeSteerColor;
	public int BikeFrontTube;
	public int BikeFrontTubeColor;
	public int BikeMainTube;
	public int BikeMainTubeColor;
	public int[] BikeMainMatsColors;

	/// <summary>
	/// The bike's material colors start as eight zero entries.
	/// </summary>
	public SavedBike() => BikeMainMatsColors = new int[8];
}
