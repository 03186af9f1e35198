// Scene data: what the Unity scenes and prefabs hold, built as plain objects for each build index.
// Art is blank placeholders: textures, clips and skins named after the field that holds them.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		EngineLoop.SceneNames[0] = "Menu";
		EngineLoop.SceneBuilders[0] = Menu;
		for (int i = 1; i <= 7; i++) { int map = i; EngineLoop.SceneNames[i] = i == 7 ? "CustomMap" : "Map" + i; EngineLoop.SceneBuilders[i] = () => Map(map); }
	}

	static partial void BuildMenu();
	static partial void BuildMap(int index);
	static void Menu() { BuildMenu(); }
	static void Map(int index) { BuildMap(index); }

	public static Texture2D Tex(string name) { return new Texture2D(4, 4) { name = name }; }
	public static Texture2D[] Texs(string name, int count) { return Enumerable.Range(0, count).Select(i => Tex(name + i)).ToArray(); }
	/// <summary>Colour swatches: placeholder textures each of one colour of its own.</summary>
	public static Texture2D[] Swatches(string name, int count)
	{
		var texs = Texs(name, count);
		for (int i = 0; i < count; i++)
			for (int p = 0; p < 16; p++) texs[i].SetPixel(p % 4, p / 4, new Color((i + 1f) / count, 1f - (float)i / count, i % 2, 1f));
		return texs;
	}
	public static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
	public static GUISkin Skin(string name) { return new GUISkin { name = name }; }

	/// <summary>An object with a name, under a parent, at a local position.</summary>
	public static GameObject Obj(string name, Transform parent = null, Vector3 position = default, string tag = null)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.SetParent(parent, false);
		g.transform.localPosition = position;
		return g;
	}

	/// <summary>A solid or trigger box of the given size.</summary>
	public static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false)
	{
		var b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}
}
