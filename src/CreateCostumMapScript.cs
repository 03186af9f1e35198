using System.Collections;
using UnityEngine;

/// <summary>
/// In the menu MenuScript.ChangeToCustom enables this in its own place once the custom map is
/// unlocked: it offers to ride the custom map or to go back. In the custom map scene (build index
/// 7) it sits on the "CustomMap" object, and MenuToMap asks it to make the map playable.
/// </summary>
[System.Serializable]
public class CreateCostumMapScript : MonoBehaviour
{
	public virtual void OnGUI()
	{
		float w = Screen.width;
		float h = Screen.height;
		GUI.skin = GUIScript.Singleton.MyGUISkin;
		GUI.Box(new Rect(w * 0.3f, h * 0.3f, w * 0.4f, h * 0.4f), "Custom Map");
		// A build index past the map textures makes LoadMap pick free mode.
		if (GUI.Button(new Rect(w * 0.35f, h * 0.42f, w * 0.3f, h * 0.08f), "Play"))
			((MenuScript)GetComponent(typeof(MenuScript))).LoadMap(7, 0);
		if (GUI.Button(new Rect(w * 0.35f, h * 0.54f, w * 0.3f, h * 0.08f), "Back"))
		{
			((MenuScript)GetComponent(typeof(MenuScript))).enabled = true;
			enabled = false;
		}
	}

	/// <summary>
	/// Runs up to its yield before MenuToMap looks for SpawnPos: the choice screen is closed and,
	/// when the map has no spawn point, the rider starts at this object.
	/// </summary>
	public virtual IEnumerator Playable()
	{
		enabled = false;
		if (!GameObject.Find("SpawnPos"))
		{
			GameObject spawn = new GameObject();
			spawn.name = "SpawnPos";
			spawn.transform.position = transform.position;
			spawn.transform.rotation = transform.rotation;
		}
		yield return null;
	}
}
