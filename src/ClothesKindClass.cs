/*
 * Describes one clothing kind: two-slot arrays of texture transforms, type names and logo flags,
 * plus a single price.
 */
using UnityEngine;
[System.Serializable]
public class ClothesKindClass {
	public string Name;
	public Transform[] TextureTypes;
	public string[] TypeNames;
	public bool[] CanHaveLogo;
	public int Price;
	
	public ClothesKindClass(){
		TextureTypes = new Transform[2];
		TypeNames = new string[2];
		CanHaveLogo = new bool[2];
	}
}
