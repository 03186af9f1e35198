// Scene data: what the Unity scenes and prefabs hold, built as plain objects for each build index.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
	}
}
