/*
 * Serializable pairing of a face name with a transform.
 */
using UnityEngine;
[System.Serializable]
public class FaceClass {
	public string Name;
	public Transform Obj;
}
