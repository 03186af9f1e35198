// Scene data: SaveScript's TempData as Unity's serializer fills it from the scene (every serializable field made, three empty slots).
public static class SaveData
{
	public static AllSaved Empty()
	{
		var all = new AllSaved();
		for (int i = 0; i < all.AllSavedCharacters.Length; i++)
			all.AllSavedCharacters[i] = new SavedCharacter { CurrentAppearance = new SavedAppearance(), CurrentBike = new SavedBike() };
		return all;
	}
}
