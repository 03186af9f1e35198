/*
 * A component whose only member is an empty Main method.
 */
using System;

[System.Serializable]
public class EyeScript : UnityEngine.MonoBehaviour
{
	public virtual void Main()
	{
	}
}
