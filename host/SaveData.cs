// Scene data: SaveScript's TempData as Unity's serializer fills it from the scene: every serializable
// field made (Unity leaves no string null), three empty slots.
using System.Reflection;

public static class SaveData
{
	public static AllSaved Empty()
	{
		var all = new AllSaved();
		for (int i = 0; i < all.AllSavedCharacters.Length; i++)
			all.AllSavedCharacters[i] = Filled(new SavedCharacter { CurrentAppearance = Filled(new SavedAppearance()), CurrentBike = new SavedBike() });
		return all;
	}

	static T Filled<T>(T o)
	{
		foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == typeof(string)) f.SetValue(o, "");
			if (f.GetValue(o) is string[] a) Array.Fill(a, "");
		}
		return o;
	}
}
