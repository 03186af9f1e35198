/*
 * When this trigger is entered at a speed above 1, the root's PlayerScript falls, unless the
 * collider's name contains either listed substring.
 */
using System;

[System.Serializable]
public class Headshotscript : UnityEngine.MonoBehaviour
{
	public virtual void OnTriggerEnter(UnityEngine.Collider col)
	{
		if (col.name.Contains("GoHere")) return;
		if (col.name.Contains("Tranny")) return;
		PlayerScript player = (PlayerScript)this.transform.root.GetComponent(typeof(PlayerScript));
		if (!(player.Speed <= 1f))
		{
			StartCoroutine(player.Fall(true));
		}
	}

	public virtual void Main()
	{
	}
}
