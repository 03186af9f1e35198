/*
 * Keeps a single ChallengeClass table through scene loads: the first instance to wake becomes
 * Singleton, and any later duplicate destroys its GameObject.
 */
using UnityEngine;

[System.Serializable]
public class ChallengesScript : MonoBehaviour
{
	/// <summary>
	/// Indexed like SavedCharacter.Challenges.
	/// </summary>
	public ChallengeClass[] AllDifferentChallenges;
	[System.NonSerialized]
	public static ChallengesScript Singleton;

	public virtual void Awake()
	{
		if (Singleton == null)
		{
			DontDestroyOnLoad(gameObject);
			Singleton = this;
		}
		else if (Singleton != this)
		{
			Destroy(gameObject);
		}
	}
}
