/*
 * Checks that SaveScript's load still yields character data when the save file is missing, not a
 * save, or holds another serialized type, and that the file exists afterwards.
 */
using UnityEngine;
using Xunit;

public class SaveTests : EngineTest
{
	static SaveScript NewSaveScript()
	{
		var save = new GameObject("SaveScript").AddComponent<SaveScript>();
		// Starting from an empty save makes sure the character slots indexed below exist.
		save.TempData = SaveData.Empty();
		return save;
	}

	/// <summary>A serializable class that is no part of a save.</summary>
	[Serializable]
	public class NotASave { public string Name = "Rider 9"; }

	[Theory]
	[InlineData("missing")]
	[InlineData("unreadable")]
	[InlineData("another type")]
	public void AMissingUnreadableOrForeignFileFallsBackToPlayerPrefs(string kind)
	{
		var save = NewSaveScript();
		save.TempData.AllSavedCharacters[0].Name = "Rider 1";
		save.TempData.AllSavedCharacters[0].Money = -9999;
		save.TempData.AllSavedCharacters[1].Name = "Rider 2";
		save.TempData.AllSavedCharacters[1].Money = 50;
		save.SaveFromTempData(true);
		var file = Path.Combine(Application.persistentDataPath, "PlayerData.dat");
		if (kind == "missing") File.Delete(file);
		if (kind == "unreadable") File.WriteAllText(file, "not a save");
		// A file that holds another type is not read into the game.
		if (kind == "another type") using (var stream = File.Create(file)) new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new NotASave());
		// With TempData cleared, the asserted values can only come from loading.
		save.TempData = SaveData.Empty();
		save.LoadToTempData();
		Assert.Equal("Rider 2", save.TempData.AllSavedCharacters[1].Name);
		// For the second and third characters, the expected money is the first character's -9999,
		// not the 50 saved for the second.
		Assert.Equal(-9999, save.TempData.AllSavedCharacters[1].Money);
		Assert.Equal(-9999, save.TempData.AllSavedCharacters[2].Money);
		Assert.True(File.Exists(file));
	}
}
