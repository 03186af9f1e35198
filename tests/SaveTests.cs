using UnityEngine;
using Xunit;

public class SaveTests : EngineTest
{
	static SaveScript NewSaveScript()
	{
		var save = new GameObject("SaveScript").AddComponent<SaveScript>();
		save.TempData = SaveData.Empty();
		return save;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void MissingOrUnreadableFileFallsBackToPlayerPrefs(bool unreadable)
	{
		var save = NewSaveScript();
		save.TempData.AllSavedCharacters[0].Name = "Rider 1";
		save.TempData.AllSavedCharacters[0].Money = -9999;
		save.TempData.AllSavedCharacters[1].Name = "Rider 2";
		save.TempData.AllSavedCharacters[1].Money = 50;
		save.SaveFromTempData(true);
		var file = Path.Combine(Application.persistentDataPath, "PlayerData.dat");
		if (unreadable) File.WriteAllText(file, "not a save"); else File.Delete(file);
		save.TempData = SaveData.Empty();
		save.LoadToTempData();
		Assert.Equal("Rider 2", save.TempData.AllSavedCharacters[1].Name);
		Assert.Equal(-9999, save.TempData.AllSavedCharacters[1].Money);
		Assert.Equal(-9999, save.TempData.AllSavedCharacters[2].Money);
		Assert.True(File.Exists(file));
	}
}
